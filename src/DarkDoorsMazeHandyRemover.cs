/*
 * Runs a kidnap sequence in a dark maze, driven by CurrState and using the Values list both for
 * timers and for tuning. After finding the player and the handy character it waits in Useable. If
 * the player stays in the trigger while kidnapping is allowed, a grace period starts and ghosts
 * then spawn around the landed player. The screen then fades to the Filtert overlay, the player is
 * held at KidnapPos and then face-plants as the overlay fades out. Separately, a one-time eureka
 * sound plays when every chest reaches OpenIdle.
 */
using System.Collections.Generic;
using UnityEngine;

public class DarkDoorsMazeHandyRemover : MonoBehaviour {

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	private GameObject PlayerS;
	Explore_Movement Explorer;
	private GameObject HandyMan;
	MrHandyCharacterScript HandyScr;
	public enum Staters { FindingPlayer, FindingHandy, Useable, AwaitingLanding, AwaitingGhost, FadingIn, FadeHolding, FadingOut, GivingGrace }
	public enum EurekaStates{ StandingBy, Spent }

	public Staters CurrState;
	public EurekaStates EurekaState;

	public bool CanKidnap;
	public GameObject[] KidnapGhosts;
	public Vector2 KidnapPos;

	public Texture2D Filtert;
	public Color Colort;

	public float GraceTime = 3.0f;

	/// <summary>
	/// Index roles as read here: 0 deadline, 1 start time, 2 current time, 3 hold length, 4 catch
	/// distance, 5 to 8 ghost offsets and jitter, 9 fade rate per second.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
	public List<NeoChestScr> Chests = new List<NeoChestScr>();

	// Use this for initialization
	void Start () {
		CurrState = Staters.FindingPlayer;
		EurekaState = EurekaStates.StandingBy;

		if( Chests.Count <= 0){
			EurekaState = EurekaStates.Spent;
		}

		else{
			// Any non-null chest whose ChestUsePref reads nonzero clears FullyLooted. Null entries
			// are skipped, so a list holding only nulls also counts as looted.
			bool FullyLooted = true;
			if( FullyLooted ){
				for( int i = 0; i < Chests.Count; i ++){
					if (Chests[i] != null) {
						if (PlayerPrefs.GetInt(Chests[i].ChestUsePref) != 0) {
							FullyLooted = false;
						}
					}
				}
			}
			// A maze looted on an earlier visit has no eureka left to play.
			if( FullyLooted ){
				EurekaState = EurekaStates.Spent;
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
		UberM ();
	}

	void OnTriggerStay( Collider Detektor){
		if (Detektor.gameObject == PlayerS && CurrState == Staters.Useable ) {
			if( CanKidnap == true){
				GiveGraceM();
			}
		}
	}

	void OnGUI(){
		// The overlay is drawn only in the three fade states; Colort's alpha carries the fade.
		if (CurrState == Staters.FadingIn || CurrState == Staters.FadeHolding || CurrState == Staters.FadingOut) {
			GUI.color = Colort;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), Filtert);
		}
	}

	void UberM(){
		switch (CurrState) {
			case Staters.FindingPlayer:
				FindingPlayerM();
				break;
			case Staters.FindingHandy:
				FindingHandyM();
				break;
			case Staters.Useable:
				UseableM();
				break;
			case Staters.GivingGrace:
				UseableM();
				GraceGivingM();
				break;
			case Staters.AwaitingLanding:
				AwaitingLandingM();
				break;
			case Staters.AwaitingGhost:
				AwaitingGhostsM();
				break;
			case Staters.FadingIn:
				FadingInM();
				break;
			case Staters.FadeHolding:
				FadeHoldingM();
				break;
			case Staters.FadingOut:
				FadingOutM();
				break;
		}
		EurekaSoundingM ();
	}

	void EurekaSoundingM(){
		if (EurekaState == EurekaStates.StandingBy) {
			bool FullyLooted = true;
			// The first chest that is not OpenIdle ends the check. Once the sound plays, Spent
			// stops all further checks.
			for( int i = 0; i < Chests.Count; i ++){
				if(Chests[i] != null){
					if( Chests[i].CurrState != NeoChestScr.Staters.OpenIdle){
						FullyLooted = false;
						break;
					}
				}
			}

			if( FullyLooted ){
				Trackingtong.PlayEureka();
				EurekaState = EurekaStates.Spent;
			}
		}
	}

	void GraceGivingM(){
		Values[2].ParamValue = Time.time;
		
		if (CanKidnap == true) {
			// The kidnap waits for the player to be free (exploring), so grace may last longer than GraceTime.
			if (Values [2].ParamValue > Values [0].ParamValue) {
				if (Explorer.Over_State == Explore_Movement.Player_States.Exploring) {

					MakeKidnapM();
									
				}
			}
		}
		else if (CanKidnap == false) {
			// If the handy character is active with a lit candle again during grace, the sequence
			// returns to Useable.
			CurrState = Staters.Useable;
		}
	}

	void FadingOutM(){
		if (Colort.a > 0) {
			// Fade rate is per second: with Values[9] at 2 the overlay clears in about half a
			// second.
			Colort.a -= Values[9].ParamValue * Time.deltaTime;

		}
		else {
			Trackingtong.MakeFollowPlayer();

			CurrState = Staters.Useable;
		}
	}

	void FadeHoldingM(){
		Values[2].ParamValue = Time.time;
		
		if (Values [2].ParamValue > Values [0].ParamValue) {
			
			Trackingtong.MakeFollowPlayer();

			for (int i = 0; i < KidnapGhosts.Length; i++) {
					KidnapGhosts [i].SetActive (false);

			}

			// CanKidnap is cleared here, but UseableM recomputes it from the handy character once
			// the state is back to Useable.
			CanKidnap = false;

			PlayerS.transform.position = new Vector3(KidnapPos.x, KidnapPos.y, PlayerS.transform.position.z);
			Explorer.Over_State = Explore_Movement.Player_States.FacePlanting;

			CurrState = Staters.FadingOut;
			
		} else {
			// Until the hold deadline the player is pinned at KidnapPos every frame, keeping its
			// own z.
			PlayerS.transform.position = new Vector3(KidnapPos.x, KidnapPos.y, PlayerS.transform.position.z);
			
		}
	}

	void FadingInM(){
		if (Colort.a < 1) {
			Colort.a += Values[9].ParamValue * Time.deltaTime;
		}
		else {
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			// The hold deadline is now plus Values[3]: at time 40 with Values[3] at 1.5 the hold
			// ends at 41.5.
			Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
			
			CurrState = Staters.FadeHolding;
		}
	}

	void AwaitingGhostsM(){
		bool AllClose = true;
		Vector3 PlayerLoc, GhostLoc = Vector3.zero;

		PlayerLoc = PlayerS.transform.position;
		for (int i = 0; i < KidnapGhosts.Length; i ++) {
			GhostLoc = KidnapGhosts [i].transform.position;
			// A single ghost farther than Values[4] keeps the wait going; with no ghosts the fade
			// starts at once.
			if (Vector3.Distance (PlayerLoc, GhostLoc) > Values [4].ParamValue) {
				AllClose = false;
				break;
			}
		}

		if (AllClose == true) {
			
			Colort.a = 0;

			CurrState = Staters.FadingIn;
		}
	}

	void AwaitingLandingM(){
		if (Explorer.GroundBelow == true) {
			for( int i = 0; i < KidnapGhosts.Length; i ++){
				// Each ghost gets a 50% random sign per axis on Values[5] (x) or Values[7] (y),
				// plus jitter from Values[6] or Values[8]. For example, Values[5] at 2 and
				// Values[6] at 0.5 put it 1.5 to 2.5 units left or right of the player. Small
				// negative z steps give each ghost its own depth.
				KidnapGhosts[i].transform.position = 
				PlayerS.transform.position + new Vector3( Values[5].ParamValue * 
				                                                 ( Random.Range( 0,10000) < 5000 ? 1.0f: -1.0f) + 
				                                         Random.Range( -Values[6].ParamValue, Values[6].ParamValue), 
				                                         Values[7].ParamValue * ( Random.Range(0,10000) < 5000 ? 1.0f: -1.0f) + 
				                                         Random.Range( -Values[8].ParamValue, Values[8].ParamValue), 
				                                         -0.002f * i );

				KidnapGhosts[i].SetActive(true);
			}
			CurrState = Staters.AwaitingGhost;
		}
	}

	void GiveGraceM(){
		Values[2].ParamValue = Time.time;
		Values[1].ParamValue = Values[2].ParamValue;
		// The grace deadline is the trigger time plus GraceTime, 3 seconds by default.
		Values [0].ParamValue = Values [1].ParamValue + GraceTime;

		CurrState = Staters.GivingGrace;
	}

	void MakeKidnapM(){

		// The camera is handed off and the player is locked in Interacting; AwaitingLanding then
		// waits for GroundBelow before spawning ghosts.
		Trackingtong.MakeFollowOther(PlayerS);

		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		CurrState = Staters.AwaitingLanding;

	}

	void UseableM(){
		// Kidnapping is allowed when the handy character is inactive or its CandleLifeTime is 0 or
		// less.
		if (HandyMan.activeInHierarchy == false) {

			CanKidnap = true;
		}

		else {
			if( HandyScr.CandleLifeTime > 0 ){

				CanKidnap = false;
			}
			else{

				CanKidnap = true;
			}
		}
	}

	void FindingHandyM(){
		// Resolves the handy object first and its script on a later frame. FindingPlayerM follows
		// the same one-step-per-frame pattern for the player.
		if (HandyScr == null) {
			if( HandyMan == null ){

				HandyMan = Trackingtong.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy;
			}
			else{
				HandyScr = HandyMan.GetComponent<MrHandyCharacterScript>();
			}
		}
		else {
			CurrState = Staters.Useable;
		}
	}

	void FindingPlayerM(){


		if (Explorer == null) {
			if (PlayerS == null) {
				PlayerS = Trackingtong.PlayerFindingMethod3();

			}

			else {
				Explorer = PlayerS.GetComponent<Explore_Movement> ();
			}
		} else {
			CurrState = Staters.FindingHandy;

		}
	}
}
