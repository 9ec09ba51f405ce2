/*
 * Trigger zone that makes the object named "Mr Handy" consume at this zone's ConsumeRate while it
 * is inside. Consuming is cleared on exit, or through the manager when the zone is disabled.
 */
using UnityEngine;

public class DeeperKindOfDark : MonoBehaviour {
	public int ConsumeRate;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


	void OnTriggerEnter(Collider Detektor) {
		if (Detektor.gameObject.name == "Mr Handy") {
			MrHandyCharacterScript MHScr = Detektor.gameObject.GetComponent<MrHandyCharacterScript>();
			if (MHScr.Consuming == false) {
				MHScr.ConsumeRate = ConsumeRate;
				MHScr.Consuming = true;
			}
		}
	}
	/// <summary>
	/// Repeats the enter logic, so Consuming is set again on any frame it is found false while Mr
	/// Handy is still inside.
	/// </summary>
	void OnTriggerStay(Collider Detektor) {
		if (Detektor.gameObject.name == "Mr Handy") {
			MrHandyCharacterScript MHScr = Detektor.gameObject.GetComponent<MrHandyCharacterScript>();
			if (MHScr.Consuming == false) {
				MHScr.ConsumeRate = ConsumeRate;
				MHScr.Consuming = true;
			}
		}
	}
	void OnTriggerExit(Collider Detektor) {
		if (Detektor.gameObject.name == "Mr Handy") {
			MrHandyCharacterScript MHScr = Detektor.gameObject.GetComponent<MrHandyCharacterScript>();
			if (MHScr.Consuming == true) {
				MHScr.Consuming = false;
			}
		}
	}
	/// <summary>
	/// Clears the flag through the manager's MrHandy reference, because the zone can be disabled
	/// while he is inside.
	/// </summary>
	void OnDisable() {
		if (Trackingtong.FindHandyManager() != null)
			Trackingtong.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy.GetComponent<MrHandyCharacterScript>().Consuming = false;
	}
}
