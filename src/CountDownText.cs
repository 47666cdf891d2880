using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Plays a timed sequence of strings on a UI Text. Start launches Countdown, which writes each step
/// into countdownText. Update copies that field to the label every frame and turns the label red
/// once the text reaches "1". The sequence counts 3, 2, 1, shows a blank, then flashes STOP texts
/// once a second and ends empty at about 19.8 seconds.
/// </summary>
public class CountDownText : MonoBehaviour
{
    public Text countGo;
    /// <summary>
    /// Written only by Countdown. Start runs the coroutine up to its first yield, so Update's first
    /// read already sees "3".
    /// </summary>
    string countdownText = "";
	
	void Start ()
    {		
        StartCoroutine(Countdown());
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Nothing sets the colour back, so from "1" onward every later step, the STOP texts
        // included, stays red.
        if (countdownText == "1")
        {
            countGo.color = Color.red;
        }
        if (countdownText == "Go!!!")
        {
            countGo.color = Color.red;
        }
        countGo.text = countdownText;      	
	}

    IEnumerator Countdown()
    {
        countdownText = "3";        
        // WaitForSeconds counts scaled time, so a zero Time.timeScale holds the sequence at its
        // current step.
        yield return new WaitForSeconds(0.6f);
        countdownText = "2";
        yield return new WaitForSeconds(0.6f);
        countdownText = "1";
        yield return new WaitForSeconds(0.6f);
        // A single space rather than an empty string: this step shows a blank label.
        countdownText = " ";
        yield return new WaitForSeconds(1f);
        // At 2.8 s, which is three 0.6 s steps plus the 1 s blank, the flashing starts. "STOP!!!"
        // comes first, then "STOP" and an empty label alternate each second.
        countdownText = "STOP!!!";
        yield return new WaitForSeconds(1f);
        countdownText = "";
        yield return new WaitForSeconds(1f);
        countdownText = "STOP";
        yield return new WaitForSeconds(1f);
        countdownText = "";
        yield return new WaitForSeconds(1f);
        countdownText = "STOP";
        yield return new WaitForSeconds(1f);
        countdownText = "";
        yield return new WaitForSeconds(1f);
        countdownText = "STOP";
        yield return new WaitForSeconds(1f);
        countdownText = "";
        yield return new WaitForSeconds(1f);
        countdownText = "STOP";
        yield return new WaitForSeconds(1f);
        countdownText = "";
        yield return new WaitForSeconds(1f);
        countdownText = "STOP";
        yield return new WaitForSeconds(1f);
        countdownText = "";
        yield return new WaitForSeconds(1f);
        countdownText = "STOP";
        yield return new WaitForSeconds(1f);
        countdownText = "";
        yield return new WaitForSeconds(1f);
        countdownText = "STOP";
        yield return new WaitForSeconds(1f);
        countdownText = "";
        yield return new WaitForSeconds(1f);
        countdownText = "STOP";
        yield return new WaitForSeconds(1f);
        // Last step, at about 19.8 s. The label is left empty and the coroutine ends.
        countdownText = "";
    }
}
