/*
 * Keeps one persistent instance, made the first time the class is used, whose ShowChaPing calls
 * the Android activity method named Move.
 */
using UnityEngine;

public class ADController : MonoBehaviour
{
    public static ADController instance;

    /// <summary>
    /// Runs once, before the first access to instance.
    /// </summary>
    static ADController()
    {
        Debug.Log("初始化");
        GameObject go = new GameObject("AndroidObj");
        DontDestroyOnLoad(go);
        instance = go.AddComponent<ADController>();
    }

    public void ShowChaPing()
    {
        Debug.Log("一个普通的插屏");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("Move");
            }
        }
    }
}
