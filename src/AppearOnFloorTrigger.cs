/*
 * Sets the PlayerPrefs key TakenByGhost to 1 when a Player-tagged collider enters.
 */
using UnityEngine;

public class AppearOnFloorTrigger : MonoBehaviour {

	void OnTriggerEnter(Collider Detektor){
		if (Detektor.gameObject.tag == "Player") {
			PlayerPrefs.SetInt("TakenByGhost",1);
		}
	}
}
