/*
 * Calls into the current Android activity. Start asks it to run Qudao, and QudaoReward takes a
 * string reply that either swaps the sprite on game or hides game and ys. Kefu and Yinsi forward
 * button presses to activity methods with the same names.
 */
using UnityEngine;
using UnityEngine.UI;

public class QudaoScript : MonoBehaviour {
    public GameObject game;
    public GameObject ys;
    public Sprite sprite;
    // Use this for initialization
    void Start () {

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("Qudao");
            }
        }



    }
    /// <summary>
    /// Values other than "1" and "2" change nothing.
    /// </summary>
    public void QudaoReward(string str)
    {
        if (str == "1")
        {
            // Needs an Image component on game. The reply "1" only swaps its sprite and leaves
            // both objects visible.
            game.GetComponent<Image>().sprite = sprite;
          }
        if (str == "2")
        {
            game.SetActive(false);
            ys.SetActive(false);
        }
    }
    public void Kefu()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("Kefu");
            }
        }
    }
    public void Yinsi()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("Yinsi");
            }
        }
    }
}
