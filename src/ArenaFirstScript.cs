/*
 * Runs a multi-round arena. Entering the trigger closes the castle sprite, hides TransObjects and
 * starts the round's dialog. Each round lowers a platform, activates that round's enemy object,
 * raises both back up, then waits for that enemy's ArenaRoundScript to set Passer before fighting.
 * ArenaRoundScript advances RoundCounter and sets AfterFight when its enemies are dead; a new
 * round starts once the player walks far enough from the center. After the last round a final
 * dialog plays, then the castle opens, a trophy is unlocked and prefs are written. Dialogs needs
 * one entry per round plus one more for the final talk.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaFirstScript : MonoBehaviour {

	public GameObject[] TransObjects;

	public GameObject FinalDialogCameraMover;

	public GameObject Platform;
	public GameObject[] Enemies;

	public GameObject YanoPapiTalker;

	public GameObject LeavingCastle;
	tk2dSprite CastleSprite;
	public string ClosedSprite;
	public string OpenedSprite;

	public List <PrefsBuilderScript> Prefers = new List<PrefsBuilderScript> ();

	ArenaRoundScript[] Rounders;

	public int RoundCounter;
	public bool Passer;

	GameObject PlayerS;
	Explore_Movement Explorer;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();

	DialogScript Dialogger;

	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

	public enum ArenaStates{Waiting, SendingPlat, RetrievingPlat, Fighting, AfterFight, FinalTalk, Done}
	public ArenaStates CurrState;

	public List <AudioClipsBuilder> AuClips = new List<AudioClipsBuilder> ();
	public AudioSource PlatAuSource;

	/// <summary>
	/// Index roles as used here: 0 raised platform height, 1 lowered height, 2 platform speed, 3
	/// distance from center the player must pass to start the next round, 4 enemy y recorded when
	/// the platform bottoms out, 6 the platform's starting x, captured in Start.
	/// </summary>
	public List <FloatsBuilder> Values = new List<FloatsBuilder>();

	float TimerHoldert;
	bool Setrit;
	/// <summary>
	/// Turns true when the lowering sound plays and back to false when the raising sound plays, so
	/// each sound plays once per trip.
	/// </summary>
	bool SOundedPlat;

	void OnTriggerEnter(Collider Detektor){

		// PlayerS is null until UberM finds the player, so touches before then are ignored.
		if(CurrState == ArenaStates.Waiting && Detektor.gameObject == PlayerS){
			CastleSprite.SetSprite (ClosedSprite);
			ObjArrSetter (TransObjects, false);

			Explorer.Over_State = Explore_Movement.Player_States.Interacting;

			Dialogger.Dialogs = Dialogs [RoundCounter].Dialogs;
			Dialogger.enabled = true;

			CurrState = ArenaStates.SendingPlat;
		}
	}

	// Use this for initialization
	void Start () {
		CastleSprite = LeavingCastle.GetComponent<tk2dSprite> ();
		YanoPapiTalker.SetActive (false);

		Dialogger = GetComponent<DialogScript> ();

		CurrState = ArenaStates.Waiting;

		// Enemies[a] and Rounders[a] belong to the same round, so each enemy object must carry an
		// ArenaRoundScript.
		Rounders = new ArenaRoundScript[Enemies.Length];
		for (int a = 0; a < Rounders.Length; a++) {
			Rounders [a] = Enemies [a].GetComponent<ArenaRoundScript> ();
		}

		RoundCounter = 0;
		Passer = false;

		Values [6].ParamValue = Platform.transform.position.x;
	}

	// Update is called once per frame
	void Update () {
		UberM ();
	}

	public void SoundYayM(){
		Trackingtong.PlayOneShotOnSecondary (AuClips[1].Clip);
	}

	void UberM(){
		if (PlayerS == null) {
			PlayerS = Trackingtong.PlayerFindingMethod (PlayerS);
		} else {
			if (Explorer == null) {
				Explorer = Trackingtong.ExploreFiller (Explorer);
			}

			// While a dialog is open, this sets Interacting again every frame, overriding any
			// other state given to the player in the meantime.
			DialoggerFailsafeM ();

			switch (CurrState) {
			case ArenaStates.SendingPlat:
				PlatSendingM ();
				break;
			case ArenaStates.RetrievingPlat:
				PlatRetrievingM ();
				break;
			case ArenaStates.Fighting:
				FightingM ();
				break;
			case ArenaStates.AfterFight:
				AfterFightM ();
				break;
			case ArenaStates.FinalTalk:
				FinalTalkM ();
				break;
			case ArenaStates.Done:
				break;

			}
		}
	}


	void DialoggerFailsafeM(){
		if (Dialogger.enabled && Explorer.Over_State != Explore_Movement.Player_States.Interacting) {
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}
	}

	void ObjArrSetter(GameObject[] Jects, bool Activer){
		foreach (GameObject Jecters in Jects) {
			Jecters.SetActive (Activer);

		}
	}

	void FinalTalkM(){
		if (!Dialogger.enabled) {
			
			Trackingtong.UnlockTrophyM (27);

			CastleSprite.SetSprite (OpenedSprite);
			YanoPapiTalker.SetActive (true);

			ObjArrSetter(TransObjects, true);

			Explorer.Over_State = Explore_Movement.Player_States.Exploring;

			foreach (PrefsBuilderScript SetPrefs in Prefers) {
				PlayerPrefs.SetInt (SetPrefs.PrefName, SetPrefs.PrefValue);
			}



			CurrState = ArenaStates.Done;
		}
	}

	public void MakeTimeHold(){
		// Gives a one-second pause after a round before AfterFightM may act.
		TimerHoldert = Time.time + 1;
	}

	void AfterFightM(){

		// Example: with the center at x 10 and distance 3, the next round starts once the player
		// is left of 7 or right of 13.
		if (Explorer.Over_State == Explore_Movement.Player_States.Exploring && Time.time > TimerHoldert) {
			if (RoundCounter < Enemies.Length) {
				if (PlayerS.transform.position.x < transform.position.x - Values [3].ParamValue ||
				    PlayerS.transform.position.x > transform.position.x + Values [3].ParamValue) {
				
					Explorer.Over_State = Explore_Movement.Player_States.Interacting;

					Dialogger.Dialogs = Dialogs [RoundCounter].Dialogs;
					Dialogger.enabled = true;


					CurrState = ArenaStates.SendingPlat;
				}
			} else {
				// After the last round RoundCounter equals Enemies.Length, so
				// Dialogs[RoundCounter] is the entry after the last round's.
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;

				if (PlayerS.transform.position.x < transform.position.x) {
					Explorer.right = true;
					Explorer.left = false;
				} else {
					Explorer.right = false;
					Explorer.left = true;
				}

				FinalDialogCameraMover.SetActive (true);



				Dialogger.Dialogs = Dialogs [RoundCounter].Dialogs;
				Dialogger.enabled = true;

				CurrState = ArenaStates.FinalTalk;
			}
		}
	}

	void FightingM(){

		// During a fight, the last entry of ExtraFoes acts as the marker: while it is still
		// inactive, every extra foe is activated, and once it is active this stops firing.
		if (Explorer.Over_State == Explore_Movement.Player_States.Fighting && Rounders [RoundCounter].ExtraEnems && Rounders [RoundCounter].ExtraFoes [Rounders[RoundCounter].ExtraFoes.Length - 1] != null &&
			!Rounders [RoundCounter].ExtraFoes [Rounders[RoundCounter].ExtraFoes.Length - 1].activeInHierarchy) {
			foreach (GameObject ActEnem in Rounders[RoundCounter].ExtraFoes) {
				ActEnem.SetActive (true);
			}
		}
	}

	void PlatRetrievingM(){

		if (SOundedPlat) {
			Trackingtong.PlayOneShotOnSecondary (AuClips[3].Clip);
			SOundedPlat = !SOundedPlat;
		}

		MakePlayerState (Explore_Movement.Player_States.Interacting);
		// The enemy rises with the platform at the same speed, so it stays standing on it.
		if (Platform.transform.position.y < Values [0].ParamValue) {
			Setrit = false;
			Platform.transform.Translate (Vector3.up * Values [2].ParamValue * Time.deltaTime);
			Enemies [RoundCounter].transform.Translate (Vector3.up * Values [2].ParamValue * Time.deltaTime);
		} else {
			Trackingtong.AuSourceStopper (PlatAuSource);

			if (!Rounders [RoundCounter].AtPos) {
				Rounders [RoundCounter].AtPos = true;
			}
				
			if (!Setrit) {
				// Snaps the platform to its home x and raised height once per round (Setrit is
				// cleared during the rise). The enemy's y is set to its recorded height plus the
				// lowered-to-raised distance. Example: enemy at 2, lowered height -5, raised
				// height 0 gives 2 + 5 = 7.
				Platform.transform.position = new Vector3 (Values [6].ParamValue, Values[0].ParamValue, Platform.transform.position.z);
				Enemies [RoundCounter].transform.position = new Vector3 (Enemies [RoundCounter].transform.position.x, 
					Values [4].ParamValue + (Values [0].ParamValue - Values [1].ParamValue), Enemies [RoundCounter].transform.position.z);
		
				Setrit = true;
			}


			// Passer is set by ArenaRoundScript's Update once it sees AtPos, so fighting starts at
			// least one frame after AtPos is set above.
			if (Passer) {
				MakePlayerState (Explore_Movement.Player_States.Exploring);
				CurrState = ArenaStates.Fighting;
			}
		}
	}

	void PlatSendingM(){
		MakePlayerState (Explore_Movement.Player_States.Interacting);

		if (!SOundedPlat) {
			Trackingtong.PlayOneShotOnSecondary (AuClips[2].Clip);
			SOundedPlat = !SOundedPlat;
		}

		// Turns the player to face the platform while it is moving.
		if (PlayerS.transform.position.x < Platform.transform.position.x) {
			Explorer.right = true;
			Explorer.left = false;
		} else {
			Explorer.right = false;
			Explorer.left = true;
		}

		if (Platform.transform.position.y > Values [1].ParamValue) {
			Platform.transform.Translate (Vector3.down * Values [2].ParamValue * Time.deltaTime);
		} else {
			// On first activation, this enemy object's ArenaRoundScript.Start runs and clears
			// Passer and AtPos before the round begins.
			Enemies [RoundCounter].SetActive (true);
			Values [4].ParamValue = Enemies [RoundCounter].transform.position.y;
			CurrState = ArenaStates.RetrievingPlat;
		}

	}

	/// <summary>
	/// Writes the state only when it differs from the current one.
	/// </summary>
	void MakePlayerState(Explore_Movement.Player_States Stater){
		if (Explorer.Over_State != Stater) {
			Explorer.Over_State = Stater;
		}
	}
}
