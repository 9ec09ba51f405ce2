/*
 * Deactivates this object on the first frame the parent's DeadEnemyScript is enabled.
 */
using UnityEngine;

public class FireBattyParticlerDisabler : MonoBehaviour
{
    void Update()
    {
        if(GetComponentInParent<DeadEnemyScript>().enabled)
        {
            gameObject.SetActive(false);
        }
    }

}
