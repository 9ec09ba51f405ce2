/*
 * Sets HeIsHere while a collider tagged "Player" is inside this trigger. Each frame it shows
 * TalkIcon when the player is present and TransIcon when absent. Both icons are hidden while the
 * DialogScript on this object is enabled.
 */
using UnityEngine;

public class PlayerDetektorScript : MonoBehaviour {

	public		GameObject TalkIcon;
	public		GameObject TransIcon;

	void OnTriggerEnter(Collider Detektor){if (Detektor.gameObject.tag == "Player"){HeIsHere = true;}}
	void OnTriggerStay(Collider Detektor){if (Detektor.gameObject.tag == "Player"){HeIsHere = true;}}
	void OnTriggerExit(Collider Detektor){if (Detektor.gameObject.tag == "Player"){HeIsHere = false;}}

	public		bool HeIsHere = false;

	private		PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Start(){}
	void Update()
	{
		// The DialogScript is fetched every frame from this same GameObject, so the object must
		// carry one.
		if (GetComponent<DialogScript>().enabled == false)
		{
			Trackingtong.ActionIconEnabler(TalkIcon, HeIsHere);
			Trackingtong.ActionIconEnabler(TransIcon, !HeIsHere);
		}
		else
		{
			Trackingtong.ActionIconEnabler(TalkIcon, false);
			Trackingtong.ActionIconEnabler(TransIcon, false);
		}
	}
}
