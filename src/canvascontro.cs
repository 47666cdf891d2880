/*
 * Reads the current level at start, raises UnlockedLevels when a level is completed, and advances
 * by reloading the scene with the next level number.
 */
using UnityEngine;

public class canvascontro : MonoBehaviour
{
    private int CurrentLevels;
    // Use this for initialization
    void Start()
    {
        CurrentLevels = PlayerPrefs.GetInt("levels");
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnLevelComplete()
    {
        PlayerPrefs.Save();
        // Raises the count only when it is below both CurrentLevels + 1 and 20. For example,
        // finishing level 4 with 3 unlocked stores 5.
        if (PlayerPrefs.GetInt("UnlockedLevels") < (CurrentLevels + 1) && PlayerPrefs.GetInt("UnlockedLevels")<20)
        {
            PlayerPrefs.SetInt("UnlockedLevels", CurrentLevels + 1);
            PlayerPrefs.Save();
        }
    }
    public void OnLevelChange()
    {
        // After level 20, control goes to scene 1 instead of a level 21.
        if (CurrentLevels < 20)
        {
            CurrentLevels++;
            PlayerPrefs.SetInt("levels", CurrentLevels);
            PlayerPrefs.Save();
            Application.LoadLevel(Application.loadedLevel);
        }
        else
        {
            Application.LoadLevel(1);
        }
    }
}
