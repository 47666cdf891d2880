/*
 * Switches to viewCam and hides the canvas and the selected car camera when a TrEngine-tagged
 * collider enters. Eight seconds later it switches back. The four car cameras are chosen by the
 * Selected Car pref, values 0 to 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChangeCameraView3 : MonoBehaviour
{
    /// <summary>
    /// Index-matched to Selected Car values 0 to 3. A value outside that range leaves all four as
    /// they are.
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
            // Only the first branch whose value matches runs. No case handles other values.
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
            // With an eight-second wait, a repeat entry is more likely to overlap. Each entry
            // queues its own restore.
            StartCoroutine(offcam());
        }
    }
    IEnumerator offcam()
    {
        // Uses scaled time, so the view lasts eight seconds at normal speed and never ends while
        // Time.timeScale is 0.
        yield return new WaitForSeconds(8f);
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
