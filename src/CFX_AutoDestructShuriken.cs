using System.Collections;
using UnityEngine;

/// <summary>
/// CFX Auto-Destruct Shuriken: automatically destroys (or deactivates) particle systems after all particles die
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    /// <summary>
    /// Polls every 0.5 seconds instead of every frame. IsAlive(true) also counts child systems, so
    /// the object is removed only when every child particle is gone.
    /// </summary>
    IEnumerator CheckIfAlive ()
    {
        while(true) {
            yield return new WaitForSeconds(0.5f);
            if(!GetComponent<ParticleSystem>().IsAlive(true)) {
                if(OnlyDeactivate) {
                    this.gameObject.SetActive(false);
                }
                else
                    GameObject.Destroy(this.gameObject);
                // Stops the loop after deactivation so it does not keep polling. OnEnable starts a
                // fresh check when the object is enabled again.
                break;
            }
        }
    }
}
