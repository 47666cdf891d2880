using UnityEngine;
public class GameOverCollision : MonoBehaviour {
    public GameObject over;
    public GameObject gamePlay;

    // Use this for initialization
    void Start () 
    {		
	}
	
	// Update is called once per frame
	void Update () 
    {

    }

    // 碰撞检测函数
    void OnCollisionEnter(Collision col)
    {
        // Ends the run at once on contact with the engine. Setting timeScale to 0 freezes physics
        // and timed waits until something resets it.
        if (col.gameObject.tag == "TrEngine")
        {
            Debug.Log("OhhhNoooooo");
            over.SetActive(true);
            gamePlay.SetActive(false);           
            Time.timeScale = 0;
        }
    }
}
