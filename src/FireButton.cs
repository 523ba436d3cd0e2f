/*
 * Handles the fire button. A press plays the gun sound, spawns a bullet at the Fireside transform
 * and flashes two images for a tenth of a second; a release clears the fire flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireButton : MonoBehaviour {
    public Button FiringButton;
    public GameObject Fireside;
    public GameObject BulletPrefeb;
    public GameObject img1;
    public GameObject img2;
    public AudioClip gunsound;
    public AudioSource gun;

    /// <summary>
    /// Static, so it is shared by every FireButton; it stays true between press and release.
    /// </summary>
    public static bool fire;
    // Use this for initialization
    void Start ()
    {
        fire = false;
	}

    public void BulletFireDown()
    {

        gun.PlayOneShot(gunsound);
        img1.SetActive(true);
        img2.SetActive(true);
       
        fire = true;
        Instantiate(BulletPrefeb, Fireside.transform.position, Fireside.transform.rotation);
        Invoke("imgfalse", 0.1f);
    }
    public void BulletFireUp()
    {
        fire = false;
       
    }
    void imgfalse()
    {
        img1.SetActive(false);
        img2.SetActive(false);
    }
}
