using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Talk prompt of an NPC: TalkIcon shows while the player is in its trigger and no dialog runs;
/// the interact press puts the player into Interacting and plays one of DialogsArray on the NPC's
/// DialogScript, which gives the player back when it ends. The set is chosen by the way the
/// castle NPCs' prefs are kept (PlayerTrackingFunctions.ResetAllCastleNpcsDialogsM: "…Dialog1" = 1,
/// "…Dialog2" = 0): the last entry whose Dialog pref holds 1 is played (entry 0 if none does), and an
/// entry with SetsPref writes PrefToSet = PrefValue when it is played.
/// </summary>
public class NpcConversationScript : MonoBehaviour {

	public GameObject TalkIcon;
	public List<DialogPrefChooserScript> DialogsArray = new List<DialogPrefChooserScript>();

	bool PlayerHere;
	Explore_Movement Explorer;
	DialogScript Dialogger;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnTriggerEnter (Collider Detektor) {
		if (Detektor.gameObject.tag == "Player") {
			PlayerHere = true;
		}
	}

	void OnTriggerExit (Collider Detektor) {
		if (Detektor.gameObject.tag == "Player") {
			PlayerHere = false;
		}
	}

	void Start () {
		Dialogger = GetComponent<DialogScript>();
		Trackingtong.ActionIconEnabler(TalkIcon, false);
	}

	void Update () {
		// The player may not exist at Start, so it is looked up until found.
		if (Explorer == null) {
			GameObject PlayerS = Trackingtong.PlayerFindingMethod3();
			if (PlayerS != null) {
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		}
		else if (Dialogger.enabled) {
			Trackingtong.ActionIconEnabler(TalkIcon, false);
		}
		else {
			Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);
			if (PlayerHere && Trackingtong.CheckIfCanInteract(Explorer)) {
				MakeTalkM();
			}
		}
	}

	void MakeTalkM () {
		int Counter = 0;
		for (int a = 0; a < DialogsArray.Count; a++) {
			if (PlayerPrefs.GetInt(DialogsArray[a].Dialog) == 1) {
				Counter = a;
			}
		}
		if (DialogsArray[Counter].SetsPref) {
			PlayerPrefs.SetInt(DialogsArray[Counter].PrefToSet, DialogsArray[Counter].PrefValue);
		}
		Trackingtong.ActionIconEnabler(TalkIcon, false);
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		Dialogger.Dialogs = DialogsArray[Counter].Dialogs;
		Dialogger.CombatDialog = false;
		Dialogger.enabled = true;
	}
}
