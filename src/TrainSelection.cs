/*
 * Moves this object between the positions in the targets array and shows one of four display
 * objects, t1 to t4, along with a buy button for entries not yet unlocked. left and right change
 * the index i, start a move and toggle the objects. Update then moves toward targets[i] and
 * records selectedCarIndex only on arrival, so Next stores the last entry actually reached. Unlock
 * state is kept in the PlayerPrefs keys bought1 to bought3. buy asks the Android activity to run a
 * reward method, and RewardBought1 to RewardBought3 store the key and hide the matching button.
 * Entry 0 needs no purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainSelection : MonoBehaviour
{
    // Start is called before the first frame update

    public static bool buyfirst = true;
    /// <summary>
    /// Index order must match t1 to t4 and Buy1 to Buy3. The display toggling handles indices 0 to
    /// 3 only.
    /// </summary>
    public GameObject[] targets;
    public int i;
    public GameObject t1;
    public GameObject t2;
    public GameObject t3;
    public GameObject t4;

    public GameObject Buy1;
    public GameObject Buy2;
    public GameObject Buy3;
    public GameObject leftButtonn;

    /// <summary>
    /// True while the object is still moving toward targets[i]. Update clears it on arrival.
    /// </summary>
    bool changeCar;
    /// <summary>
    /// leftCar and rightCar decide whether left and right act at all. leftCar starts false, so left
    /// does nothing until right has been pressed.
    /// </summary>
    bool leftCar;
    bool rightCar;
    int selectedCarIndex;

    public int coins;
    void Start()
    {
        print(coins);
        // Entry 0 is the start, so there is nothing to its left.
        leftButtonn.SetActive(false);
        selectedCarIndex = 0;
        i = 0;
        transform.position = targets[0].transform.position;
        rightCar = true;
        ADController.instance.ShowChaPing();
    }

    // Update is called once per frame
    void Update()
    {
        if (changeCar)
        {
            // MoveTowards never overshoots, so the equality check below is eventually met. For
            // example, a 20-unit gap at 10 units per second closes in two seconds.
            transform.position = Vector3.MoveTowards(transform.position, targets[i].transform.position, 10 * Time.deltaTime);

            if (transform.position == targets[i].transform.position)
            {
                changeCar = false;
                // Until this line runs, selectedCarIndex still holds the previous entry.
                selectedCarIndex = i;
            }
        }
    }

    public void left()
    {
        print("Left: "+leftCar);
        if (leftCar)
        {
            rightCar = true;
            changeCar = true;

            if (i == 0)
            {
                rightCar = true;
                leftCar = false;
                i -= 1;
            }
            else {
                i -= 1;
            }

            // Shows only the display object for the new index. Its buy button appears only when
            // that entry's key is not 1.
            if(i == 0)
            {
                Buy1.SetActive(false);
                Buy2.SetActive(false);
                Buy3.SetActive(false);
                leftButtonn.SetActive(false);
                t1.SetActive(true);
                t2.SetActive(false);
                t3.SetActive(false);
                t4.SetActive(false);
            }
            else if (i == 1)
            {
                // GetInt returns 0 for a key that is missing, so an entry that was never bought
                // shows its button.
                if (PlayerPrefs.GetInt("bought1")!=1)
                {
                    Buy1.SetActive(true);
                }
                // From entry 1 onward the left button is shown again.
                leftButtonn.SetActive(true);
                Buy2.SetActive(false);
                Buy3.SetActive(false);
                t2.SetActive(true);
                t3.SetActive(false);
                t1.SetActive(false);
                t4.SetActive(false);
            }
            else if (i == 2)
            {
                if (PlayerPrefs.GetInt("bought2") != 1)
                {
                    Buy2.SetActive(true);
                }
                Buy1.SetActive(false);
                Buy3.SetActive(false);
                t3.SetActive(true);
                t2.SetActive(false);
                t1.SetActive(false);
                t4.SetActive(false);
            }
            else if(i == 3)
            {
                if (PlayerPrefs.GetInt("bought3") != 1)
                {
                    Buy3.SetActive(true);
                }
                Buy1.SetActive(false);
                Buy2.SetActive(false);
                t1.SetActive(false);
                t2.SetActive(false);
                t3.SetActive(false);
                t4.SetActive(true);
            }
        }
    }

    public void right()
    {
        print("Right: " + rightCar);
        if (rightCar)
        {
            leftCar = true;
            changeCar = true;
            // With four targets, pressing right at i of 3 wraps to 0 and sets leftCar false, and
            // the i of 0 block below hides the left button.
            if (i == targets.Length - 1)
            {
                rightCar = true;
                leftCar = false;
                i = 0;
            }
            else
            {
                i = i + 1;
            }
        }

        // These blocks run even when rightCar is false, so they refresh the display for the
        // current i.
        if (i == 0)
        {
            Buy1.SetActive(false);
            Buy2.SetActive(false);
                Buy3.SetActive(false);
                leftButtonn.SetActive(false);
                t1.SetActive(true);
            t2.SetActive(false);
            t3.SetActive(false);
            t4.SetActive(false);
        }


        if (i == 1)
        {
                if (PlayerPrefs.GetInt("bought1") != 1)
                {
                    Buy1.SetActive(true);
                }

            Buy2.SetActive(false);
            Buy3.SetActive(false);
                leftButtonn.SetActive(true);
                t2.SetActive(true);
            t1.SetActive(false);
            t3.SetActive(false);
          t4.SetActive(false);
            }

        if (i == 2)
        {
                Buy1.SetActive(false);
                if (PlayerPrefs.GetInt("bought2") != 1)
                {
                    Buy2.SetActive(true);
                }

              Buy3.SetActive(false);
                t3.SetActive(true);
            t1.SetActive(false);
            t2.SetActive(false);
            t4.SetActive(false);
        }

        if (i == 3)
        {
                Buy1.SetActive(false);
            Buy2.SetActive(false);
                if (PlayerPrefs.GetInt("bought3") != 1)
                {
                    Buy3.SetActive(true);
                }

                t4.SetActive(true);
            t1.SetActive(false);
            t2.SetActive(false);
            t3.SetActive(false);
                
            }
    }

    public void Next()
    {
        // If a move is still in progress, this stores the entry the object is leaving, not i.
        PlayerPrefs.SetInt("Selected Car", selectedCarIndex);
        // Loads build index 2. Back loads build index 0.
        Application.LoadLevel(2);
    }

    public void Back()
    {
        Application.LoadLevel(0);
    }

    public void buy()
    {
        print("noooooooooooooooo");
        // Only the entry currently shown, at index i, can start a purchase, and only while its key
        // is still 0.
        if (PlayerPrefs.GetInt("bought1") == 0 && i == 1)
        {
            // Gets the current Android activity through UnityPlayer.currentActivity and calls the
            // named Java method on it. The using blocks release the Java references afterwards.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("bought1Reward");
            }
        }

        if (PlayerPrefs.GetInt("bought2") == 0 && i == 2)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("bought2Reward");
            }
        }

        if (PlayerPrefs.GetInt("bought3") == 0 && i == 3)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("bought3Reward");
            }
        }
    }

    public void RewardBought1()
    {
        // Marks entry 1 as unlocked for both buy and the display checks, and hides its button at
        // once.
        PlayerPrefs.SetInt("bought1", 1);
        Buy1.SetActive(false);
    }

    public void RewardBought2()
    {
        PlayerPrefs.SetInt("bought2", 1);
        Buy2.SetActive(false);
    }

    public void RewardBought3()
    {
        PlayerPrefs.SetInt("bought3", 1);
        Buy3.SetActive(false);
    }
}
