/*
 * Records in PlayerPrefs that an object tagged Player entered this trigger.
 */
using UnityEngine;

public class SetTakenGhostTrigger : MonoBehaviour {
 

	void OnTriggerEnter (Collider Detektor)
    {
        if (Detektor.gameObject.tag == ("Player"))
        {
            PlayerPrefs.SetInt("TakenByGhost", 1);
        }
    }
}
