/*
 * Switches to viewCam and hides the canvas and the selected car's camera while a TrEngine-tagged
 * collider enters this trigger. Unlike ChangeCameraView, offcam here leaves the steering slider as
 * it is. The car camera is chosen by the Selected Car pref, values 0 to 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChangeCameraView1 : MonoBehaviour
{
    /// <summary>
    /// Index-matched to Selected Car values 0, 1, 2 and 3. A pref outside that range leaves all
    /// four as they are.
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
        // Same switch as ChangeCameraView; offcam gives control back after two seconds.
        if (Col.gameObject.tag == "TrEngine")
        {
            // Hiding the canvas also hides the controls it holds until offcam turns it back on.
            viewCam.SetActive(true);
            canvas.SetActive(false);
            Debug.Log("ChangeView");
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
            // Entering again during the wait starts a second restore, and the earlier one cuts the
            // new view short.
            StartCoroutine(offcam());
        }
    }
    /// <summary>
    /// Restores the canvas and the selected car camera after two seconds.
    /// </summary>
    IEnumerator offcam()
    {
        yield return new WaitForSeconds(2f);
        canvas.SetActive(true);
        viewCam.SetActive(false);
        // With Selected Car at 2, for example, only camsssssssssssssss2 comes back on. viewCam is
        // already off by then.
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
