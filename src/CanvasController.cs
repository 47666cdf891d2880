/*
 * Drives the main menu. It pauses or resumes audio with a saved flag, switches between the menu
 * panel and an exit prompt, and loads or quits. Awake and Start reset audio and time scale, so
 * each load of this scene starts unmuted and running.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasController : MonoBehaviour
{
    public GameObject soundOn;
    public GameObject soundOff;
    public GameObject Exit_box;
    public GameObject MainMenuPanel;
    public Slider sc;
    private void Awake()
    {
        // Because this writes 1 on every load, the first Sound call after a load always pauses
        // audio, whatever value was saved before.
        PlayerPrefs.SetInt("sound", 1);
        soundOff.SetActive(true);
        soundOn.SetActive(false);
        AudioListener.pause = false;
        
    }
    void Start()
    {
        // Undoes the zero time scale that the game-over handlers set, so the menu is not frozen
        // after returning from a run.
        Time.timeScale = 1;
        sc.value = 5f;
        MainMenuPanel.SetActive(true);
        Exit_box.SetActive(false);
        AudioListener.pause = false;

    }
    void Update()
    {
        // The Escape key (Android back) toggles the exit box. Closing it this way shows the main
        // panel again, as ExitNo does.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Exit_box.activeSelf == false)
            {
                Exit_box.SetActive(true);
                MainMenuPanel.SetActive(false);
            }
            else
            {
                Exit_box.SetActive(false);
                MainMenuPanel.SetActive(true);
            }
            
        }
    }
    public void Play()
    {
        // Loads the scene at build index 1.
        Application.LoadLevel(1);
    }
    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Publisher");
    }
    public void Sound()
    {
        // The saved flag decides the direction, not the icons. A value of 1 means audio is
        // playing, so this branch pauses it and shows soundOn.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            AudioListener.pause = true;
            soundOff.SetActive(false);
            soundOn.SetActive(true);
            PlayerPrefs.SetInt("sound",0);
            PlayerPrefs.Save();
        }
        else
        {
            AudioListener.pause = false;
            soundOff.SetActive(true);
            soundOn.SetActive(false);
            PlayerPrefs.SetInt("sound", 1);
            PlayerPrefs.Save();
        }
    }
    public void ExitYes()
    {
        Exit_box.SetActive(false);
        Application.Quit();
    }
    public void ExitNo()
    {
        Exit_box.SetActive(false);
        MainMenuPanel.SetActive(true);
    }
}
