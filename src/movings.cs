using UnityEngine;

public class movings : MonoBehaviour {
    public int speed;

	// Use this for initialization
	void Start ()
    {		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Moves forward along local Z at "speed" units per second, regardless of frame rate.
        transform.Translate(new Vector3(0, 0, 1)*Time.deltaTime*speed);
	}
}
