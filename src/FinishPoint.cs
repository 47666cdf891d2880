using UnityEngine;

public class FinishPoint : MonoBehaviour {
    /// <summary>
    /// Static, so it is shared by all instances and other scripts can read it. Start clears it when
    /// the scene loads.
    /// </summary>
    public static bool colPass;
	// Use this for initialization
	void Start ()
    {
        colPass = false;
    }
	
	// Update is called once per frame
	void Update ()
    {		
	}

    /// <summary>
    /// Any collider entering this trigger sets colPass to true, not only the engine.
    /// </summary>
    void OnTriggerEnter()
    {
        colPass = true;
    }
}
