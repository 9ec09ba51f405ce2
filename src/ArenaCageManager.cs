/*
 * Runs a one-time arena sequence as a state machine driven from Update once the player is found.
 * Touching the trigger in StandBy opens the first dialog and moves to PreCounting. After that
 * dialog closes the player is set to FacePlanting, and once OtherToCheck goes inactive a timed
 * count starts. When the count runs out while the player is exploring, a second dialog plays; the
 * gate then rises with looping audio until it reaches a set height, and the script disables
 * itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaCageManager : MonoBehaviour {

	public bool Started;
	public GameObject Gate;
	DialogScript Dialogger;

	public List <DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript> ();

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();

	GameObject PlayerS;
	Explore_Movement Explorer;

	public AudioSource GateSource;

	public List <AudioClipsBuilder> AuClips = new List<AudioClipsBuilder> ();

	bool Setted;
	bool AddedCounter;

	/// <summary>
	/// Index roles as used below: 0 holds the computed deadline, 1 the wait in seconds, 2 the gate
	/// height to stop at, 3 the gate's rise speed per second.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder> ();

	public GameObject OtherToCheck;

	public enum ScriptStates {StandBy, Counting, Announcing, Done, PreCounting}
	public ScriptStates CurrState;

	void OnTriggerStay(Collider Detektor){

		// This only works after UberM has found the player and its Explore_Movement; Started keeps
		// it from firing a second time.
		if (PlayerS != null && Explorer != null && Detektor.gameObject == PlayerS && !Started && CurrState == ScriptStates.StandBy) {
			Started = true;

			Explorer.InteractState = Explore_Movement.InteractingStates.FacePlanting;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;

			Dialogger.Dialogs = Dialogs [0].Dialogs;
			Dialogger.enabled = true;

			CurrState = ScriptStates.PreCounting;
		}
	}


	// Use this for initialization
	void Start () {
		Dialogger = GetComponent<DialogScript> ();

		if (Gate.activeInHierarchy) {
			// Clip 0 plays once at start, and only if the gate is already shown.
			Trackingtong.PlayOneShotOnSpecific (GateSource, AuClips [0].Clip);
		}
	}

	// Update is called once per frame
	void Update () {
		UberM ();
	}

	void UberM(){
		if (PlayerS == null) {
			PlayerS = Trackingtong.PlayerFindingMethod (PlayerS);
		} else {
			if (Explorer == null) {
				Explorer = PlayerS.GetComponent<Explore_Movement> ();
			}


			switch (CurrState) {

			case ScriptStates.StandBy:
				break;
			case ScriptStates.PreCounting:
				PreCountingM ();
				break;
			case ScriptStates.Counting:
				CountingM ();
				break;
			case ScriptStates.Announcing:
				AnnoincingM ();
				break;
			case ScriptStates.Done:
				DoneM ();
				break;
			}
		}
	}

	void PreCountingM(){

		// Both checks run each frame. Counting begins only once the FacePlanting switch below has
		// run.
		if (!OtherToCheck.activeInHierarchy && Setted) {
			CurrState = ScriptStates.Counting;
		}

		// Setted is never reset, so the player is put into FacePlanting only once.
		if (!Dialogger.enabled && !Setted) {
			Explorer.Over_State = Explore_Movement.Player_States.FacePlanting;
			Setted = true;
		}
	}

	void DoneM(){
		// The gate keeps rising while it is at or below the target height. On the first frame
		// above it, the loop stops, clip 0 plays looped and the component disables itself, so
		// Update no longer runs.
		if (Gate.transform.position.y <= Values [2].ParamValue) {
			Trackingtong.PlayLoopedOnSpecific (GateSource, AuClips [1].Clip);
			Gate.transform.Translate (Vector3.up * Values [3].ParamValue * Time.deltaTime);
		} else {
			Trackingtong.AuSourceStopper (GateSource);
			Trackingtong.PlayLoopedOnSpecific (GateSource, AuClips [0].Clip);
			Trackingtong.MakeFollowPlayer ();
			enabled = false;
		}	
	}

	void AnnoincingM(){

		if (!Dialogger.enabled) {
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;

			CurrState = ScriptStates.Done;
		}

	}

	void CountingM(){
		if (!Dialogger.enabled) {
			if (!AddedCounter) {
				// Example: at Time.time 30 with a 5-second wait, the deadline is 35. It is set
				// only once, on the first frame the dialog is closed.
				Values [0].ParamValue = Time.time + Values [1].ParamValue;
				AddedCounter = true;
			} else {

				// The announcement needs both conditions: the deadline has passed and the player
				// is back in Exploring.
				if (Explorer.Over_State == Explore_Movement.Player_States.Exploring && Time.time > Values [0].ParamValue) {
					Explorer.Over_State = Explore_Movement.Player_States.Interacting;

					Dialogger.Dialogs = Dialogs [1].Dialogs;
					Dialogger.enabled = true;

					CurrState = ScriptStates.Announcing;
				}
			}
		}	
	}
}
