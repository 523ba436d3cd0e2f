// Stand-in for the car controller asset's mobile buttons: it only holds the controller mode that it is given.
using UnityEngine;

public class RCC_MobileButtons : MonoBehaviour {
    public int mode;

    public void ChangeController(int index)
    {
        mode = index;
    }
}
