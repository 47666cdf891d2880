/*
 * Unlocks level buttons up to the saved UnlockedLevels count, then stores the chosen level and
 * loads the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelselectionNew : MonoBehaviour
{
    public GameObject[] Locks;
    public Button[] ButtonsAll;
    // Use this for initialization
    void Start()
    {
        // A missing count reads as 0 and is stored as 1, so the first level is always open.
        if (PlayerPrefs.GetInt("UnlockedLevels") == 0)
        {
            PlayerPrefs.SetInt("UnlockedLevels", 1);
        }
        PlayerPrefs.Save();
        // Locks and ButtonsAll share this index, so both need at least UnlockedLevels entries.
        for (int i = 0; i < PlayerPrefs.GetInt("UnlockedLevels"); i++)
        {
            Locks[i].SetActive(false);
            ButtonsAll[i].interactable = true;
        }
        ADController.instance.ShowChaPing();

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Goto_Level_X(int Target_Level)
    {

        // Picks above the unlocked count are ignored. The chosen number goes into the levels pref
        // that the level scene reads.
        if (Target_Level <= PlayerPrefs.GetInt("UnlockedLevels"))
        {
            PlayerPrefs.SetInt("levels", Target_Level);
            PlayerPrefs.Save();
            print(Target_Level);
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }
}
