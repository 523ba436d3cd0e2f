/*
 * Keeps a static counter that Start resets to zero, and on completion shows CompletePanel and
 * raises the saved UnlockedLevels to Level + 1 without ever lowering it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManagers : MonoBehaviour {
    public static LevelManagers ls;
    public static int Count;
    public Text[] CountTexts;
    public GameObject CompletePanel;
    public int Level;

    // Use this for initialization
    void Start () {
        ls = this;
        Count = 0;
    }

    public void onComplete()
    {
        CompletePanel.SetActive(true);
        // For example, at Level 3 a saved 2 becomes 4, while a saved 5 is left as it is.
        if (PlayerPrefs.GetInt("UnlockedLevels", 1) <= Level)
        {
            PlayerPrefs.SetInt("UnlockedLevels", Level + 1);
        }
    }
}
