/*
 * Casts a ray from this object along its forward axis every frame, and turns the crosshair image
 * red when the first thing hit is tagged Flesh.
 */
using UnityEngine;
using UnityEngine.UI;

public class HitMarkColor : MonoBehaviour {

    public Image crossair;

    public Transform origin;
    public Transform target;
    
    Ray ray;
    float range;
    RaycastHit hit;
    // Update is called once per frame

    private void Update()
    {

        ray = new Ray(gameObject.transform.position,  transform.forward);

        if (Physics.Raycast(ray, out hit))

        {
            if (hit.transform.tag == "Flesh")
            {
                crossair.color = Color.red;
            }
        }
    }
}
