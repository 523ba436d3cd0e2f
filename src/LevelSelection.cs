/*
 * Adds one to the saved UnlockedLevels, counting from 1 when nothing is saved.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {
    public void unLockNectLevel()
    {
        PlayerPrefs.SetInt("UnlockedLevels", PlayerPrefs.GetInt("UnlockedLevels", 1) + 1);
    }
}
