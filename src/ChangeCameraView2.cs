/*
 * Shows a fixed view camera and hides the canvas and the chosen car camera when a TrEngine-tagged
 * collider enters. After two seconds it reverses the switch. The Selected Car pref, read again at
 * each step, picks which of four car cameras is affected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChangeCameraView2 : MonoBehaviour
{
    /// <summary>
    /// Index-matched to Selected Car values 0 to 3. Other values leave every car camera untouched.
    /// </summary>
    public GameObject camsssssssssssssss;
    public GameObject camsssssssssssssss1;
    public GameObject camsssssssssssssss2;
    public GameObject camsssssssssssssss3;
    public GameObject viewCam;
    public GameObject canvas;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //碰撞检测函数
    void OnTriggerEnter(Collider Col)
    {
        if (Col.gameObject.tag == "TrEngine")
        {
            viewCam.SetActive(true);
            canvas.SetActive(false);
            Debug.Log("ChangeView");
            // The same pref is read up to four times. Only the first matching branch runs.
            if (PlayerPrefs.GetInt("Selected Car") == 0)
            {
                camsssssssssssssss.SetActive(false);
            }
            else if (PlayerPrefs.GetInt("Selected Car") == 1)
            {
                camsssssssssssssss1.SetActive(false);
            }
            else if (PlayerPrefs.GetInt("Selected Car") == 2)
            {
                camsssssssssssssss2.SetActive(false);
            }
            else if (PlayerPrefs.GetInt("Selected Car") == 3)
            {
                camsssssssssssssss3.SetActive(false);
            }
            // Each entry schedules its own restore, so overlapping entries overlap their timers.
            StartCoroutine(offcam());
        }
    }
    IEnumerator offcam()
    {
        // Two seconds of scaled time. A zero Time.timeScale holds the view camera on.
        yield return new WaitForSeconds(2f);
        canvas.SetActive(true);
        viewCam.SetActive(false);
        if (PlayerPrefs.GetInt("Selected Car") == 0)
        {
            camsssssssssssssss.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Selected Car") == 1)
        {
            camsssssssssssssss1.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Selected Car") == 2)
        {
            camsssssssssssssss2.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Selected Car") == 3)
        {
            camsssssssssssssss3.SetActive(true);
        }
    }
}
