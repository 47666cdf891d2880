using UnityEngine;

public class CounterOnOff : MonoBehaviour
{
    public GameObject counter;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //碰撞检测函数
    void OnTriggerEnter(Collider col)
    {
        // Only the "TrEngine" object shows the counter. It is never hidden again here.
        if (col.gameObject.tag == "TrEngine")
        {
            print("counter");
            counter.SetActive(true);
        }
    }
}
