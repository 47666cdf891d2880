/*
 * Runs the main menu: a timed camera tour, a sound toggle saved in PlayerPrefs, and switching
 * between the menu buttons, a levels panel and a quit panel. Awake hides the buttons. Start resets
 * the time scale, shows the buttons half a second later through showMenu, and calls CamChanging
 * every seven seconds after a five-second delay. Escape and the public button handlers share the
 * levels and quit flags, so Escape closes whichever panel is open before it offers to quit. Each
 * public handler plays the tick clip through the AudioSource on this GameObject.
 */
using UnityEngine;
using DG.Tweening;

public class MainMenuManager : MonoBehaviour
{
    // Start is called before the first frame update
    public VehicleCameraController CameraScript;
    public Transform camPos1;
    public Transform camPos2;
    public Transform camPos3;
    public GameObject soundOff;
    public GameObject soundOn;
    public AudioClip tick;
    public GameObject LevelsPanel;
    public GameObject MainMenuBtn;
    public GameObject QuitPanel;
    bool levels;
    bool quit;
    int camStep;
    /// <summary>
    /// Static, so it keeps its value across scene loads. The first Start in a session only sets it,
    /// and every later load of this menu calls ShowAdDelay.
    /// </summary>
    public static bool showAdDelayBool;

    /// <summary>
    /// camStep holds the next step. Example: camStep goes 0, 1, 2, 0, targeting camPos1, camPos2,
    /// then camPos3 before wrapping.
    /// </summary>
    void CamChanging()
    {
        if (camStep==2)
        {
            CameraScript.targetFixedPosition = camPos3;
            camStep = 0;
        }
        else
        {
            if (camStep == 0)
            {
                CameraScript.targetFixedPosition = camPos1;
            }
            else
            {
                CameraScript.targetFixedPosition = camPos2;
            }
            camStep++;
        }
    
    }
    void showMenu()
    {
        MainMenuBtn.SetActive(true);
    }
    private void Awake()
    {
        // The buttons stay hidden until the showMenu call that Start schedules for half a second
        // later.
        MainMenuBtn.SetActive(false);
    }

    void ShowAdDelay()
    {
        ADController.instance.ShowChaPing();
    }
    void Start()
    {
        camStep = 0;
        // Invoke and InvokeRepeating run on scaled time, so a zero time scale left by another
        // scene would stop showMenu and CamChanging from ever firing.
        Time.timeScale = 1f;
        if (showAdDelayBool == false)
        {
            showAdDelayBool = true;
        }
        else
        {
            ShowAdDelay();
        }
        Invoke("showMenu",0.5f);
        InvokeRepeating("CamChanging",5f,7f);
        quit = false;
        levels = false;
        // The default of 1 means sound is on when the key has never been written. Only soundOnM
        // stores 0.
        if (PlayerPrefs.GetInt("sound", 1) == 0)
        {
            soundOff.SetActive(true);
            soundOn.SetActive(false);
            AudioListener.volume = 0;
        }
        else
        {
            soundOff.SetActive(false);
            soundOn.SetActive(true);
            AudioListener.volume = 1;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GetComponent<AudioSource>().PlayOneShot(tick, 1);
            // The levels panel is checked first, and the return skips the print. A second Escape
            // while the quit panel is open goes through the quit branch and closes it.
            if (levels)
            {
                LevelsBack();
                return;
            }
            else if(quit)
            {
                quit = false;
                No();
            }
            else
            {
                quit = true;
                QuitPanel.SetActive(true);
                MainMenuBtn.SetActive(false);
            }
            print(quit);
        }
        
    }

    public void Play()
    {
        GetComponent<AudioSource>().PlayOneShot(tick, 1);
        levels = true;
        LevelsPanel.SetActive(true);
        MainMenuBtn.SetActive(false);
    }

    public void LevelsBack()
    {
        GetComponent<AudioSource>().PlayOneShot(tick, 1);
        levels = false;
        LevelsPanel.SetActive(false);
        MainMenuBtn.SetActive(true);
    }

	public void MoreBtnFun ()
	{
		GetComponent<AudioSource> ().PlayOneShot (tick,1);
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Publisher");
	}

    public void No()
    {
        quit = false;
        GetComponent<AudioSource>().PlayOneShot(tick, 1);
        MainMenuBtn.SetActive(true);
        QuitPanel.SetActive(false);
    }

    public void Yes()
    {
        GetComponent<AudioSource>().PlayOneShot(tick, 1);

        Application.Quit();
    }

    /// <summary>
    /// Mutes the game. It shows the soundOff object, stores 0 and sets the listener volume to 0.
    /// soundOffM does the reverse.
    /// </summary>
    public void soundOnM()
    {
        GetComponent<AudioSource>().PlayOneShot(tick, 1);

        soundOff.SetActive(true);
        soundOn.SetActive(false);
        // Save writes the setting at once rather than waiting for the application to exit.
        PlayerPrefs.SetInt("sound", 0);
        PlayerPrefs.Save();
        AudioListener.volume = 0;

    }

    public void soundOffM()
    {
        GetComponent<AudioSource>().PlayOneShot(tick, 1);

        soundOff.SetActive(false);
        soundOn.SetActive(true);
        PlayerPrefs.SetInt("sound", 1);
        PlayerPrefs.Save();
        AudioListener.volume = 1;

    }

}
