/*
 * Manages a pooled wall attack around the player. Each enable places the left and right walls
 * beside and below the player, activates one or both at random, and marks the touched enemy as
 * Charging. Update first checks whether combat has ended, which destroys both walls. RisingWalls
 * waits until every active wall holds. HoldingWalls waits for the enemy's SecondMoveOut with
 * Charging cleared and then starts both walls pushing. PushingWalls recycles this object once both
 * walls are inactive. The walls read Sounds[1] from this component through GetComponentInParent.
 */
using System.Collections.Generic;
using UnityEngine;

public class ElDuroWallsManagerFabScr : MonoBehaviour {

	public enum Staters{
		RisingWalls, HoldingWalls, PushingWalls, Done
	}
	/// <summary>
	/// Values[3] is the walls' horizontal distance from the player, and Values[4] is how far below
	/// the player they start.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
	public Staters CurrState;
	private Explore_Movement Explorer;
	private GameObject PlayerS;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public EnemyHealthPointsScript EnemScr;
	public GameObject LeftWall;
	private DuroWallScr LeftWallScr;
	public GameObject RightWall;
	private DuroWallScr RightWallScr;





	private void OnEnable(){
		if (Explorer == null) {
			LeftWallScr = LeftWall.GetComponent<DuroWallScr> ();
			RightWallScr = RightWall.GetComponent<DuroWallScr> ();
			PlayerS = Trackingtong.PlayerFindingMethod (PlayerS);
			Explorer = PlayerS.GetComponent<Explore_Movement> ();
		}
		StartItM ();
	}
	private void StartItM(){
		// The enemy is taken from the player's currently touched enemy on every enable, so the
		// player must be touching an enemy when this object activates.
		EnemScr = Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript> ();
		EnemScr.Charging = true;
		// The walls are deactivated before being placed, so that activating them below triggers
		// DuroWallScr.OnEnable and resets their state.
		LeftWall.SetActive (false);
		RightWall.SetActive (false);
		Vector3 PlayPos = PlayerS.transform.position;
		// With the player at x 0 and Values[3] set to 5, the walls start at x -5 and x 5.
		LeftWall.transform.position = new Vector3 (PlayPos.x - Values [3].ParamValue, PlayPos.y - Values [4].ParamValue, PlayPos.z);
		RightWall.transform.position = new Vector3 (PlayPos.x + Values [3].ParamValue, PlayPos.y - Values [4].ParamValue, PlayPos.z);
		// Case 0 raises both walls. Cases 1 and 2 raise only the wall on the side given by
		// EnemyLeft, and each raised wall starts looping Sounds[0].
		switch (Trackingtong.RandomizerMethod (3, 0, 12000, 0)) {
		case 0:	// BOTH SIZE CASE!
			LeftWall.SetActive (true);
			RightWall.SetActive (true);
			Trackingtong.PlayLoopedOnSpecific (LeftWall.GetComponent<AudioSource> (), Sounds [0].Clip);
			Trackingtong.PlayLoopedOnSpecific (RightWall.GetComponent<AudioSource> (), Sounds [0].Clip);
			break;

		case 1:	// One Wall Extra
			if (Explorer.EnemyLeft) {
				LeftWall.SetActive (true);
				Trackingtong.PlayLoopedOnSpecific (LeftWall.GetComponent<AudioSource> (), Sounds [0].Clip);
			} else {
				RightWall.SetActive (true);
				Trackingtong.PlayLoopedOnSpecific (RightWall.GetComponent<AudioSource> (), Sounds [0].Clip);
			}
			break;

		case 2: // Recommended Wall
			if (Explorer.EnemyLeft) {
				LeftWall.SetActive (true);
				Trackingtong.PlayLoopedOnSpecific (LeftWall.GetComponent<AudioSource> (), Sounds [0].Clip);
			} else {
				RightWall.SetActive (true);
				Trackingtong.PlayLoopedOnSpecific (RightWall.GetComponent<AudioSource> (), Sounds [0].Clip);
			}
			break;
		}


		CurrState = Staters.RisingWalls;
	}


	private void Update () {
		// This runs before the state switch, so leaving combat overrides whatever state the
		// manager is in.
		DetectIfInNonCombatM ();
		switch (CurrState) {
		case Staters.RisingWalls:
			RisingWallsM ();
			break;
		
		case Staters.HoldingWalls:
			DetectIfDestoyedWallsM ();
			WallsHoldingM ();
			break;

		case Staters.PushingWalls:
			PushedWallsM ();
			break;
		}
	}




	private void DetectIfInNonCombatM(){
		if (Explorer.Over_State != Explore_Movement.Player_States.Fighting) {
			LeftWallScr.DestroyTheWallM ();
			RightWallScr.DestroyTheWallM ();
			CurrState = Staters.PushingWalls;
		}
	}
	/// <summary>
	/// If the player breaks both walls while they hold, this clears Charging on the enemy and
	/// returns the manager to the pool.
	/// </summary>
	private void DetectIfDestoyedWallsM(){
		if (!LeftWall.activeInHierarchy && !RightWall.activeInHierarchy) {
			if (EnemScr.Charging) {
				EnemScr.Charging = false;
			}
			ObjectPool.Recycle (transform);
		}
	}
	private void PushedWallsM(){
		if (!LeftWall.activeInHierarchy && !RightWall.activeInHierarchy) {
			ObjectPool.Recycle (transform);
		}
	}
	private void WallsHoldingM(){
		// Both walls are told to pre-push even if only one is active. The inactive one only has
		// its Values changed.
		if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondMoveOut && !EnemScr.Charging) {
			LeftWallScr.MakePrePushingM ();
			RightWallScr.MakePrePushingM ();
			CurrState = Staters.PushingWalls;
		}
	}
	private void RisingWallsM(){
		// The branches match which walls are active. The manager advances only when each active
		// wall reports Holding, and it then stops those walls' rising loops.
		if (LeftWall.activeInHierarchy && !RightWall.activeInHierarchy) {
			if (LeftWallScr.CurrState == DuroWallScr.Staters.Holding) {
				Trackingtong.AuSourceStopper (LeftWall.GetComponent<AudioSource> ());
				CurrState = Staters.HoldingWalls;
			}
		} else if (!LeftWall.activeInHierarchy && RightWall.activeInHierarchy) {
			if (RightWallScr.CurrState == DuroWallScr.Staters.Holding) {
				Trackingtong.AuSourceStopper (RightWall.GetComponent<AudioSource> ());
				CurrState = Staters.HoldingWalls;
			}
		} else if (LeftWall.activeInHierarchy && RightWall.activeInHierarchy) {
			if (LeftWallScr.CurrState == DuroWallScr.Staters.Holding && RightWallScr.CurrState == DuroWallScr.Staters.Holding) {
				Trackingtong.AuSourceStopper (LeftWall.GetComponent<AudioSource> ());
				Trackingtong.AuSourceStopper (RightWall.GetComponent<AudioSource> ());
				CurrState = Staters.HoldingWalls;
			}
		}
	}
}
