/*
 * Steers the main camera's follow target while a dialog component is enabled, and hands the camera
 * back to the player once that dialog is disabled. Each frame a two-state machine runs. Inactive
 * waits for the dialog to become enabled, caching the camera's Character_Follow on first use.
 * Active then picks a target either by matching the current dialog entry's Name against
 * Characters, or by checking the dialog index against the thresholds in Numberers. When the dialog
 * ends, a single-use instance deactivates its GameObject, while a multi-use one returns to
 * Inactive to wait for the next dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogCameraMoverScr : MonoBehaviour {

	public DialogScript Dialogger;
	/// <summary>
	/// Filled from the object tagged MainCamera in InactiveM before the state becomes Active, so
	/// the Active branch can use it without a lookup.
	/// </summary>
	private Character_Follow CameraMan;
	
	public enum SwitcherTyper {NameBased, NumberBased};
	public SwitcherTyper SwitchType;

	public enum Typers {SingleUse, MultiUse};
	public Typers UseType;
	public enum Staters {Inactive, Active}
	public Staters CurrState = Staters.Inactive;

	public List<DialogCameraNamesBldr> Characters = new List<DialogCameraNamesBldr>();
	public List<DialogCameraNumberBldr> Numberers = new List<DialogCameraNumberBldr>();

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		UberM ();
	}

	void UberM () {
		switch (CurrState) {
		case Staters.Inactive:
			InactiveM ();
			break;
		case Staters.Active:
			ActiveM();
			break;
		}

	}

	void ActiveM () {
		if (Dialogger != null) {
			if (Dialogger.enabled == false) {
				// Dialog finished: the camera goes back to following the player before this
				// component either shuts off or re-arms.
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
				switch (UseType) {
				case Typers.SingleUse:
					this.gameObject.SetActive (false);
					break;
				case Typers.MultiUse:
					CurrState = Staters.Inactive;
					break;
				}
			} else {
				switch (SwitchType) {
				case SwitcherTyper.NameBased:
					NameBasedSwitcherM();
					break;
				case SwitcherTyper.NumberBased:
					NumberBasedSwitcherM();
					break;
				}
			}
		}
	}

	void NumberBasedSwitcherM() {
		if (Numberers.Count > 0) {
			for (int i = 0; i < Numberers.Count; i++) {
				// Switched latches each entry so a passed threshold is applied once, not every
				// frame. If several thresholds are passed in one frame (say Numbers 2 and 5 while
				// CurrentDialog jumps to 6), all fire in list order and the last one's target
				// stays.
				if (Dialogger.CurrentDialog >= Numberers[i].Number && Numberers[i].MovesTo == true && Numberers[i].Switched == false) {
					if (Numberers[i].SwitchObjt != null) {
						CameraMan.OtherToFollow = Numberers[i].SwitchObjt;
					} else {
						// An entry without its own object makes the camera follow whatever object
						// is tagged Player.
						CameraMan.OtherToFollow = GameObject.FindWithTag("Player");
					}
					if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther) {
						CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
					}
					Numberers[i].Switched = true;
				}
			}
		}
	}

	void NameBasedSwitcherM () {
		if (Characters.Count > 0) {
			for (int i = 0; i < Characters.Count; i++) {
				// Name entries have no latch, so a match reassigns the target every frame while
				// that dialog entry is current; with duplicate names the last match in the list
				// wins.
				if (Dialogger.Dialogs[Dialogger.CurrentDialog].Name == Characters[i].Name && Characters[i].MovesTo == true) {
					if (Characters[i].SwitchObjt != null) {
						CameraMan.OtherToFollow = Characters[i].SwitchObjt;
					} else {
						CameraMan.OtherToFollow = GameObject.FindWithTag("Player");
					}
					if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther) {
						CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
					}
				}
			}
		}
	}

	void InactiveM() {
		if (Dialogger.enabled == true) {
			if (CameraMan == null) {
				CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
			}
			CurrState = Staters.Active;
		}
	}
}

[System.Serializable]
public class DialogCameraNamesBldr {
	public string Name;
	public bool MovesTo;
	public GameObject SwitchObjt;
}

[System.Serializable]
public class DialogCameraNumberBldr {
	public int Number;
	public bool MovesTo;
	public bool Switched;
	public GameObject SwitchObjt;
}
