/*
 * Swaps to a fixed view camera while a collider tagged TrEngine passes this trigger. Entry shows
 * viewCam, hides the canvas and hides the car camera picked by the Selected Car pref. Two seconds
 * later offcam restores them and recentres the steering slider. Only pref values 0 to 3 pick a car
 * camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangeCameraView : MonoBehaviour
{
    /// <summary>
    /// Index-matched to Selected Car values 0 to 3. Only the camera that matches the pref is
    /// switched.
    /// </summary>
    public GameObject camsssssssssssssss;
    public GameObject camsssssssssssssss1;
    public GameObject camsssssssssssssss2;
    public GameObject camsssssssssssssss3;
    public GameObject viewCam;
    public GameObject canvas;
    public Slider leftright;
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
            // Values outside 0 to 3 toggle no car camera, but viewCam and canvas still switch.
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
            // There is no guard. A second entry within two seconds starts another restore, and the
            // first restore ends the new view early.
            StartCoroutine(offcam());
        }
    }
    IEnumerator offcam()
    {
        yield return new WaitForSeconds(2f);
        canvas.SetActive(true);
        // Puts the slider back at 0.5 before control returns.
        leftright.value = 0.5f;
        viewCam.SetActive(false);
        // Reads the pref again instead of keeping the earlier value, so it restores the same
        // camera only if the pref has not changed in the meantime.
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
