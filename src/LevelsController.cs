/*
 * Shows only the level object whose index is one less than the saved levels pref and hides the
 * rest.
 */
using UnityEngine;

public class LevelsController : MonoBehaviour
{
    public int sample;
    public GameObject[] LevelObjects;
    private int CurrentLevels;
    // Use this for initialization
    void Start()
    {
        CurrentLevels = PlayerPrefs.GetInt("levels");
        for (int i = 0; i < LevelObjects.Length; i++)
        {
            // For levels = 3, only LevelObjects[2] shows. A value of 0 leaves every object hidden.
            if (i != CurrentLevels - 1)
            {
                LevelObjects[i].SetActive(false);
            }
            else
            {
                LevelObjects[i].SetActive(true);
            }
        }
        print(CurrentLevels);
    }

    // Update is called once per frame
    void Update()
    {
      
    }
}
