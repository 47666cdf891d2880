/*
 * Sets a shared static game-over flag when a collider tagged "TrEngine" enters this trigger object
 * tagged "ColOver".
 */
using UnityEngine;

public class CollDetection : MonoBehaviour
{
    public static bool colOver;

     void Start()
    {
         // Reset on start because a static field keeps its value across scene reloads.
         colOver = false;
    }

     void Update()
    {
      
    }

        void OnTriggerEnter( Collider col)
        {

       
        if (col.transform.CompareTag( "TrEngine") && gameObject.CompareTag("ColOver"))
            {
            colOver = true;
            print("gameOVer");
        }

        }
    }
