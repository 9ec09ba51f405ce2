/*
 * Runs a cutscene in which a mob waits for the grounded player, talks, walks right, lifts the
 * player onto its anchor and carries them left. Update finds the player first, then steps through
 * Holding, Theathing, MovingTo, PickingUp and Leaving. Each step waits on a timer, the end of a
 * dialogue or a position. The Picked flag is shared by both pick-up methods and LeavingM.
 * DialogScript is reused, loaded with Dialogs[0] for the first talk and Dialogs[1] for the second.
 */
using System.Collections.Generic;
using UnityEngine;

public class AngryMobManager : MonoBehaviour {
	public GameObject AnchorMobber;

	private tk2dSprite[] Spritters;
	private tk2dSpriteAnimator[] Amminators;
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private tk2dSpriteAnimator Amminator;
    public IslandPortalMobScr[] MobsScrs;
    public bool TestMobF;
	private bool Picked;

	public enum StatesKidn {Holding, Theathing, MovingTo, PickingUp, Leaving};
	public StatesKidn CurrState;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();
	public List<FloatsBuilder> Values = new List<FloatsBuilder> ();
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder> ();
	private DialogScript Dialogger;

	void Start () {
		Spritters = GetComponentsInChildren<tk2dSprite> ();
		Amminators = GetComponentsInChildren <tk2dSpriteAnimator> ();
        Dialogger = GetComponent<DialogScript>();
        Picked = false;

        // The mobs start out walking and facing right, the direction MovingTo moves the group.
        MakeMobsAnim(IslandPortalMobScr.MoveStates.Walking);
        MakeMobsLookAt(IslandPortalMobScr.Directions.LookingAtRight);
	}

    private void MakeMobsAnim(IslandPortalMobScr.MoveStates Anim) {
        for (int i = 0; i < MobsScrs.Length; i++) {
            // Assignment is skipped when a mob already has the value, so per-frame calls write
            // only changes.
            if (MobsScrs[i].AnimState != Anim) {
                MobsScrs[i].AnimState = Anim;
            }
        }
    }

    private void MakeMobsLookAt(IslandPortalMobScr.Directions Dirs) {
        for (int i = 0; i < MobsScrs.Length; i++) {
            if (MobsScrs[i].LookingAt != Dirs) {
                MobsScrs[i].LookingAt = Dirs;
            }
        }
    }

	void Update () {
		UberM ();
	}


	void UberM(){
		if (PlayerS == null) {
            // Nothing else runs until the player exists. Explorer and the player's animator are
            // then filled on first use.
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
		} else {
			if (Explorer == null) {
				Explorer = Trackingtong.ExploreFiller (Explorer);
			}
			if (Amminator == null) {
				Amminator = PlayerS.GetComponent <tk2dSpriteAnimator> ();
			}
			switch (CurrState) {
			case StatesKidn.Holding:
				WaitingM ();
				break;
			case StatesKidn.Theathing:
				MakePlayerOtherM ();
				TheathinM ();
				break;
			case StatesKidn.MovingTo:
				MakePlayerOtherM ();
				PlayerPickingM ();
				MovingToM ();
				break;
			case StatesKidn.PickingUp:
				MakePlayerOtherM ();
				PlayerPickingM2 ();
				break;
			case StatesKidn.Leaving:
				MakePlayerOtherM ();
				PlayerPickingM ();
				LeavingM ();
				break;
			}
		}
	}

	/// <summary>
	/// Runs before every state handler from Theathing on and puts the player's Over_State to Other.
	/// </summary>
	private void MakePlayerOtherM(){
		if (Explorer.Over_State != Explore_Movement.Player_States.Interacting || Explorer.Over_State != Explore_Movement.Player_States.Other) {
			Explorer.Over_State = Explore_Movement.Player_States.Other;
		}
	}

	private void LeavingM(){
		Trackingtong.PlayLoopedOnSpecific (GetComponent<AudioSource> (), AuClips [0].Clip);
		// The mob holds while Dialogger is enabled. Once it is disabled, the player is parented to
		// the mob so the translate below carries them left at Values[3] units per second.
		if ((Dialogger.enabled == false)) {
			Explorer.Over_State = Explore_Movement.Player_States.Other;
			Amminator.Play ("Planting");
			PlayerS.transform.parent = gameObject.transform;
            MakeMobsLookAt(IslandPortalMobScr.Directions.LookingAtLeft);
            MakeMobsAnim(IslandPortalMobScr.MoveStates.Walking);
			Picked = true;
			gameObject.transform.Translate (Vector3.left * Values [3].ParamValue * Time.deltaTime);
		}
	}

	private void MovingToM(){
		Trackingtong.PlayLoopedOnSpecific (GetComponent<AudioSource> (), AuClips [0].Clip);
		// The mob walks right at Values[3] units per second until its anchor's x reaches
		// Values[0]; at 2 units and 60 fps, that is about 0.033 per frame.
		if(AnchorMobber.transform.position.x < Values[0].ParamValue){
			gameObject.transform.Translate (Vector3.right * Values [3].ParamValue * Time.deltaTime);
		} else {
			Explorer.Over_State = Explore_Movement.Player_States.Other;
			CurrState = StatesKidn.PickingUp;
		}
	}

	private void PlayerPickingM2(){
		Trackingtong.AuSourceStopper (GetComponent<AudioSource> ());
		// The lift point is the anchor raised by Values[2], at the player's own depth: an anchor
		// at (5, 1) with Values[2] of 0.8 gives (5, 1.8).
		Vector3 PosHolder = new Vector3(AnchorMobber.transform.position.x, AnchorMobber.transform.position.y + Values [2].ParamValue, PlayerS.transform.position.z);
		if (Picked == false) {
			// The player jumps toward the lift point at Values[4] units per second, but only while
			// within Values[1] of the anchor's x. With 0.5 and an anchor at x 5, any x from 4.5 to
			// 5.5 qualifies.
			if((PlayerS.transform.position.x <= AnchorMobber.transform.position.x + Values[1].ParamValue) && (PlayerS.transform.position.x >= AnchorMobber.transform.position.x - Values[1].ParamValue)){
				Amminator.Play ("L Jump D");
				PlayerS.transform.Translate ((PosHolder - PlayerS.transform.position).normalized * 
					Values[4].ParamValue * Time.deltaTime);
			}
			// Coming within 0.04 on both x and y counts as picked up. It starts the second
			// dialogue with the mobs idle and facing left.
			if((PlayerS.transform.position.x >= PosHolder.x - 0.04f) && (PlayerS.transform.position.x <= PosHolder.x + 0.04f)){
				if((PlayerS.transform.position.y >= PosHolder.y - 0.04f) && (PlayerS.transform.position.y <= PosHolder.y + 0.04f)){
					Picked = true;
					Dialogger.Dialogs = Dialogs [1].Dialogs;
					Dialogger.enabled = true;
                    MakeMobsAnim(IslandPortalMobScr.MoveStates.Idle);
                    MakeMobsLookAt(IslandPortalMobScr.Directions.LookingAtLeft);
					CurrState = StatesKidn.Leaving;
				}
			}
		} else {
			// Already picked while the mob walked up: the player is pinned to the lift point and
			// flipped, and the second dialogue starts as above.
			Amminator.Play ("Planting");
			if (PlayerS.GetComponent<tk2dSprite> ().FlipX == false) {
				PlayerS.GetComponent<tk2dSprite> ().FlipX = true;
			}
			PlayerS.transform.position = PosHolder;
			Dialogger.Dialogs = Dialogs [1].Dialogs;
			Dialogger.enabled = true;
            MakeMobsAnim(IslandPortalMobScr.MoveStates.Idle);
            MakeMobsLookAt(IslandPortalMobScr.Directions.LookingAtLeft);
			CurrState = StatesKidn.Leaving;
		}
	}

	/// <summary>
	/// Uses the same pick-up test as PlayerPickingM2 but never changes state. During MovingTo the
	/// player can be picked before the mob stops, and during Leaving the picked branch pins the
	/// player to the lift point each frame.
	/// </summary>
	private void PlayerPickingM(){
		Vector3 PosHolder = new Vector3(AnchorMobber.transform.position.x, AnchorMobber.transform.position.y + Values [2].ParamValue, PlayerS.transform.position.z);
		if (Picked == false) {
			if((PlayerS.transform.position.x <= AnchorMobber.transform.position.x + Values[1].ParamValue) && (PlayerS.transform.position.x >= AnchorMobber.transform.position.x - Values[1].ParamValue)){
				Amminator.Play ("L Jump D");
				PlayerS.transform.Translate ((PosHolder - PlayerS.transform.position).normalized * 
					Values[4].ParamValue * Time.deltaTime);
			}
			if((PlayerS.transform.position.x >= PosHolder.x - 0.04f) && (PlayerS.transform.position.x <= PosHolder.x + 0.04f)){
				if((PlayerS.transform.position.y >= PosHolder.y - 0.04f) && (PlayerS.transform.position.y <= PosHolder.y + 0.04f)){
					Picked = true;
				}
			}
		} else {
			Amminator.Play ("Planting");
			if (PlayerS.GetComponent<tk2dSprite> ().FlipX == false) {
				PlayerS.GetComponent<tk2dSprite> ().FlipX = true;
			}
			PlayerS.transform.position = PosHolder;
		}
	}

	private void TheathinM(){
		// Moves on only after the first dialogue has ended and Dialogger is disabled; until then
		// the mobs keep walking in place.
		if (Dialogger.enabled == false) {
			Explorer.Over_State = Explore_Movement.Player_States.Other;
			Amminator.Play ("L Idle");
			if (TestMobF) {
				// With TestMobF set, the main camera switches to following the anchor.
				Character_Follow Trackos = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Character_Follow> ();
				Trackos.OtherToFollow = AnchorMobber;
				Trackos.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			}
			CurrState = StatesKidn.MovingTo;
		} else {
            MakeMobsAnim(IslandPortalMobScr.MoveStates.Walking);
		}

	}

	private void WaitingM(){
		// The player's speed is zeroed, and the cutscene takes over only once they are grounded.
		if (Explorer.Over_State == Explore_Movement.Player_States.Exploring || Explorer.Over_State == Explore_Movement.Player_States.Other) {
			Explorer.Movement_Speed = 0f;
			if(Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded){
				Explorer.Over_State = Explore_Movement.Player_States.Other;
				// Comparing the dialog array makes this setup run once: it turns off gravity,
				// loads Dialogs[0] and sets the deadline Values[5]. At 10 s with Values[6] of 1.5,
				// the dialogue starts after 11.5 s.
				if (Dialogger.Dialogs != Dialogs [0].Dialogs) {
					Amminator.Play ("L Idle");
					PlayerS.GetComponent<Rigidbody> ().useGravity = false;
					Dialogger.Dialogs = Dialogs [0].Dialogs;
					Values [5].ParamValue = Time.time + Values[6].ParamValue;
				}
				if (Time.time > Values [5].ParamValue) {
					Dialogger.enabled = true;
					CurrState = StatesKidn.Theathing;
				}
			}
		}
	}
}
