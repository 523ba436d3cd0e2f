/*
 * Drives a fired bullet. On start it flies along its local up axis at 150 units per second and is
 * set to be destroyed after two seconds. Trigger contacts decide the outcome. Roads and traffic
 * spawn an impact effect loaded from Resources and remove the bullet at once. A Flesh collider
 * disables the object two levels above it and advances the shared LevelManagers count for the
 * level whose counter text is tagged Count. A BulletCollide contact spawns the flare prefab. When
 * the count reaches the level's target, LevelManagers.ls.onComplete is called.
 */
using UnityEngine;

public class bullet : MonoBehaviour {

    public GameObject flare;


    /// <summary>
    /// The object tagged Count; its name tells which level is running.
    /// </summary>
    GameObject countText;
    public GameObject point;
    // Use this for initialization
    void Start () {
        
        countText = GameObject.FindGameObjectWithTag("Count");
         float msgRotation = GameObject.Find("Car_Texture").transform.eulerAngles.y;
        // The spawn rotation's up axis sets the flight direction. Over the 2 s lifetime, 150
        // units/s covers up to 300 units.
        GetComponent<Rigidbody>().velocity = transform.up * 150.0f;
        Destroy(gameObject, 2.0f);
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Roads" || col.gameObject.tag == "traffic")
        {
            // Resources.Load finds the prefab by its path under a Resources folder; the effect
            // lasts one second.
            GameObject effect = (GameObject)Instantiate(Resources.Load("456", typeof(GameObject)));
            effect.transform.position = this.gameObject.transform.position;

            Destroy(effect, 1f);
            Destroy(this.gameObject);
            
        }
        // Looked up again on every contact, so this does not rely on the value found in Start.
        countText = GameObject.FindGameObjectWithTag("Count");
        if (col.gameObject.tag == "Flesh")
        {
           
           
            // Disables the hit collider's grandparent, so the Flesh collider is expected to have
            // both a parent and a grandparent.
            col.gameObject.transform.parent.parent.gameObject.SetActive(false);
            Destroy(col.gameObject);

            // Each level branch follows the same pattern: increment the static Count, write
            // "Count/N" into CountTexts[N-1], and call onComplete when Count equals N. Example:
            // Level-3Text with Count 2 gives Count 3 and the text "3/3", and the level completes.
            if (countText.name == "Level-2Text")
            {
                LevelManagers.Count++;
                LevelManagers.ls.CountTexts[1].text =LevelManagers.Count.ToString()+"/2";

                Destroy(col.gameObject);
                // The bullet is not removed right away; it keeps flying for up to two more seconds
                // and can still trigger further contacts.
                Destroy(this.gameObject, 2.0f);
               if (LevelManagers.Count == 2)
                {
                    LevelManagers.ls.onComplete();
                }
                
            }

            if (countText.name == "Level-3Text")
            {
                LevelManagers.Count++;
                LevelManagers.ls.CountTexts[2].text = LevelManagers.Count.ToString() + "/3";

                Destroy(col.gameObject);
                Destroy(this.gameObject, 2.0f);
                if (LevelManagers.Count == 3)
                {
                    LevelManagers.ls.onComplete();
                }

            }

            if (countText.name == "Level-4Text")
            {
                LevelManagers.Count++;
                LevelManagers.ls.CountTexts[3].text = LevelManagers.Count.ToString() + "/4";

                Destroy(col.gameObject);
                Destroy(this.gameObject, 2.0f);
                if (LevelManagers.Count == 4)
                {
                    LevelManagers.ls.onComplete();
                }

            }

            if (countText.name == "Level-5Text")
            {
                LevelManagers.Count++;
                LevelManagers.ls.CountTexts[4].text = LevelManagers.Count.ToString() + "/5";

                Destroy(col.gameObject);
                Destroy(this.gameObject, 2.0f);
                if (LevelManagers.Count == 5)
                {
                    LevelManagers.ls.onComplete();
                }

            }

            if (countText.name == "Level-6Text")
            {
                LevelManagers.Count++;
                LevelManagers.ls.CountTexts[5].text = LevelManagers.Count.ToString() + "/6";

                Destroy(col.gameObject);
                Destroy(this.gameObject, 2.0f);
                if (LevelManagers.Count == 6)
                {
                    LevelManagers.ls.onComplete();
                }

            }

            if (countText.name == "Level-7Text")
            {
                LevelManagers.Count++;
                LevelManagers.ls.CountTexts[6].text = LevelManagers.Count.ToString() + "/7";

                Destroy(col.gameObject);
                Destroy(this.gameObject, 2.0f);
                if (LevelManagers.Count == 7)
                {
                    LevelManagers.ls.onComplete();
                }

            }

            if (countText.name == "Level-8Text")
            {
                LevelManagers.Count++;
                LevelManagers.ls.CountTexts[7].text = LevelManagers.Count.ToString() + "/8";

                Destroy(col.gameObject);
                Destroy(this.gameObject, 2.0f);
                if (LevelManagers.Count == 8)
                {
                    LevelManagers.ls.onComplete();
                }

            }

            if (countText.name == "Level-9Text")
            {
                LevelManagers.Count++;
                LevelManagers.ls.CountTexts[8].text = LevelManagers.Count.ToString() + "/9";

                Destroy(col.gameObject);
                Destroy(this.gameObject, 2.0f);
                if (LevelManagers.Count == 9)
                {
                    LevelManagers.ls.onComplete();
                }

            }

            // Level-10Text is the last name checked. A Count object whose name matches no branch
            // still has its target disabled, but no counter changes.
            if (countText.name == "Level-10Text")
            {
                LevelManagers.Count++;
                LevelManagers.ls.CountTexts[9].text = LevelManagers.Count.ToString() + "/10";

                Destroy(col.gameObject);
                Destroy(this.gameObject, 2.0f);
                if (LevelManagers.Count == 10)
                {
                    LevelManagers.ls.onComplete();
                }

            }

        }
        // The flare appears at the struck collider's position, not the bullet's, and is removed
        // after half a second.
        if(col.gameObject.tag=="BulletCollide")
        {
            GameObject b = Instantiate(flare, col.transform.position, Quaternion.identity);
            Destroy(b, 0.5f);
            Destroy(this.gameObject, 2.0f);
        }
        
    }
}
