/*
 * Cycles the vehicle input mode among three controller indices each time the button is pressed.
 * Each index goes to the scene's RCC_MobileButtons, and the matching on-screen control buttons are
 * shown or hidden.
 */
using UnityEngine;

public class ControlChangebtn : MonoBehaviour {
    public GameObject SteeringButton;

    public GameObject LeftRightButton;

    public GameObject MobileTiltButton;
    public GameObject SteeringWheel;
    public GameObject LeftMove;
    public GameObject RightMove;
    RCC_MobileButtons rcc;
   /// <summary>
   /// Current controller index. Start sets it to 0, and ChangeControl moves it through 1, 2, then
   /// back to 0.
   /// </summary>
   int index;
    // Use this for initialization
    void Start () {
        rcc = FindObjectOfType(typeof(RCC_MobileButtons)) as RCC_MobileButtons;
        index = 0;
        rcc.ChangeController(index);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ChangeControl()
    {
        if (index <0 || index > 2)
            index = 0;
        // The old value is passed before the increment, so the checks below see 1, 2 or 3. Each
        // press therefore calls ChangeController twice: once with the old index and once with the
        // new one.
        rcc.ChangeController(index++);

        if (index == 0)
        {
         
            SteeringButton.SetActive(false);
            LeftRightButton.SetActive(true);
            MobileTiltButton.SetActive(false);
            rcc.ChangeController(index);
        }
        if (index == 1)
        {
            SteeringButton.SetActive(true);
            LeftRightButton.SetActive(false);
            MobileTiltButton.SetActive(false);
            LeftMove.SetActive(false);
            RightMove.SetActive(false);
            rcc.ChangeController(index);
        }
        if (index == 2)
        {
            SteeringButton.SetActive(false);
            LeftRightButton.SetActive(true);
            MobileTiltButton.SetActive(false);
            rcc.ChangeController(index);
        }
        // Index 3 wraps to 0. Example: starting from 2, a press calls ChangeController(2), then
        // shows the tilt and left/right move buttons and applies controller 0.
        if (index == 3)
        {
            index = 0;
           
            LeftMove.SetActive(true);
            RightMove.SetActive(true);
            LeftRightButton.SetActive(false);
            MobileTiltButton.SetActive(true);
            rcc.ChangeController(index);


        }


    }


}
