using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GameOverCollision1 : MonoBehaviour
{
    public GameObject over;
    public GameObject gamePlay;
    public GameObject Explosion;
    public bool overBool;
    // Use this for initialization
    void Start()
    {
        overBool = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    // 碰撞检测函数
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "TrEngine")
        {
            Explosion.SetActive(true);
            // Shows the explosion first, then the game-over screen after a 0.3 second delay.
            StartCoroutine(ShowGameOver());
        }
    }
    IEnumerator ShowGameOver()
    {
        // WaitForSeconds uses scaled time, so the delay must finish before timeScale is set to 0.
        yield return new WaitForSeconds(0.3f);
        over.SetActive(true);
        gamePlay.SetActive(false);
        // overBool makes the log line run only once, even if several collisions start ShowGameOver.
        if (overBool)
        {
            overBool = false;
            Debug.Log("over2");
        }      
        Time.timeScale = 0;
    }
}
