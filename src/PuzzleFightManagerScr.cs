/*
 * Runs a boss fight with four parts (head, hat and two hands) as a state machine that advances
 * once per frame from Update. A saved PlayerPrefs value chooses the real fight; otherwise a
 * scripted mock fight replays a fixed list of attacks. Each frame, once the player and its
 * Explore_Movement are found, it places the head, sets eye clips and sprite sorting orders, then
 * runs the handler for CurrState. Other scripts drain a memory meter through ReduceMomory. In the
 * real fight an empty meter glitches the boss until the meter refills. Zero head HP during a
 * glitched or vulnerable phase starts the ending chain: white fade, final dialog, explosion, fade,
 * scene load. The Values list is shared by index across methods, and slot 0 is reused as the one
 * active deadline for starting, moving and the last hold.
 */
using UnityEngine;
using System.Collections.Generic;

public class PuzzleFightManagerScr : MonoBehaviour {

	public Object FinalTalkScene;
	public TheEndsFightManagerScr SceneManager;
	public BossHealthPointsScript HeadHealthScr;
	public PrefsBuilderScript RealFightPref;
	public GameObject SceneSwitchingObjt;
	public GameObject PlatformsObjt;
	public DialogPlatsSpawnerScr PlatsSpawnerScr;
	public GameObject FinalBoomer;
	/// <summary>
	/// Dialogger is cached in Start; the ending states watch its enabled flag to learn when a
	/// dialog has finished.
	/// </summary>
	public GameObject DialogObjt;	DialogScript Dialogger;
	public PlayerTriPosHandler PosHandler;
	/// <summary>
	/// CurrMemory starts at MaxMemory. The regen speeds are added once per frame, not scaled by
	/// time, so refill time is counted in frames.
	/// </summary>
	public float MaxMemory, CurrMemory, NormalRegenSpeed, GlitchRegenSpeed;
	/// <summary>
	/// Only Dialogs[2] is read here; DeathScreamingM loads it into the dialog box for the final
	/// talk.
	/// </summary>
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	/// <summary>
	/// Values is read by fixed index. 0 holds the active deadline, 1 a move start time and 4 a move
	/// duration. 6 and 7 are waits before Idle; 2, 3, 5 and 8 are head offsets; 9, 10 and 13 are
	/// fade speeds; 14 is the last hold. HeadHeights is indexed by CurrHeigh.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>(), HeadHeights = new List<FloatsBuilder>();
	/// <summary>
	/// One flag per mock-fight attack. ShowAttacksM sets them in list order, and once the last is
	/// set the next Idle round ends the mock fight.
	/// </summary>
	public List<BoolsBuilder> AttackBoolers = new List<BoolsBuilder>();
	/// <summary>
	/// Clip names by index: 0 neutral, 1 rocket, 2 smash, 3 shoot, 4 die tracking, 5 bomb tracking,
	/// 6 beam, as matched in the eye checkers below.
	/// </summary>
	public List<StringsBuilder> EyesAnims = new List<StringsBuilder>();
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
	/// <summary>
	/// Anchors are filled once by PosBuilderM. HeadPosHolder is the head's resting point from the
	/// last AtPos frame and the start of a move lerp; HeadPosTarget is the lerp's end.
	/// </summary>
	Vector3 BackPos0, BackPos90, BackPos180, BackPos270, HeadPosHolder, HeadPosTarget;
	public GameObject HeadObj, HatObjt, LeftHandObjt, RightHandObjt;
	tk2dSprite HeadSpritter, HatSpritter, LeftHandSpritter, RightHandSpritter;
	PuzzleHeadFightScr HeadScr;
	PuzzleHatFightScr HatScr;
	PuzzleHandFightScr LeftHandScr, RightHandScr;
	public Component BigCrashFab;
	/// <summary>
	/// CurrHeigh is 0 when the head faces toward or away from the camera and 1 when it is side-on,
	/// picking the HeadHeights entry used for every head position.
	/// </summary>
	int CurrHeigh;
	public tk2dSpriteAnimator[] FrontLeftEyes, FrontRightEyes, SideLeftEyes, SideRightEyes;
	public Component ScreenGlitchFab;
	public enum FacingDirections{FaceToCamera, RightSideToCamera, LeftSideToCamera, BackToCamera}
	/// <summary>
	/// OverPos is where the boss stands. TargetPos is where it is heading, copied into OverPos when
	/// the head reports arrival.
	/// </summary>
	public enum PuzzlePositions{Back0, Back90, Back180, Back270}; public PuzzlePositions OverPos; PuzzlePositions TargetPos; public enum MovingStaters{AtPos, Moving}
	public enum Staters{Idle, Choosing, Attacking, Moving, Glitched, Vulnerable, AttackPrepping, Inactive, Starting, DeathScreaming, ExplodePrepping, Exploding, Fading, FinalTalk, FinalTalkPrep, FinalFadeHolding}; public Staters CurrState; MovingStaters UberMover;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	/// <summary>
	/// GuiColor's alpha drives the full-screen white overlay drawn in OnGUI during the ending
	/// states.
	/// </summary>
	public Texture2D WhiteFilter; Color GuiColor = Color.white; 
	GameObject PlayerS; Explore_Movement Explorer; // Scripts & Objects
	bool CanFinalMove;
	/// <summary>
	/// Until LeftFirstCombat is set, zero HP neither forces Vulnerable nor starts the ending, and
	/// Vulnerable refills memory at double speed.
	/// </summary>
	bool FirstHitted, FirstTalk; public bool LeftFirstCombat;
	/// <summary>
	/// RealFight is fixed in Start and picks random attacks over the scripted mock list.
	/// BuildedPoosers stays false until the arena anchors can be built.
	/// </summary>
	bool RealFight, BuildedPoosers;

	void Start(){
		// Both pools must exist before the Spawn calls in MemoryReplenishingM and
		// SpawnCrashFabsAtM.
		ObjectPool.CreatePool<Component>(ScreenGlitchFab);
		ObjectPool.CreatePool<Component>(BigCrashFab);
		Dialogger = DialogObjt.GetComponent<DialogScript>(); CurrMemory = MaxMemory;
		DialogObjt.transform.position = new Vector3(0, 0.5f, 0);
		// When the saved int equals RealFightPref.PrefValue, the real fight waits Values[6]
		// seconds in Starting. Otherwise the scene starts Inactive, held by the dialog.
		if(PlayerPrefs.GetInt(RealFightPref.PrefName) == RealFightPref.PrefValue){RealFight = true; Values[0].ParamValue = Time.time + Values[6].ParamValue; CurrState = Staters.Starting;}
		else {RealFight = false; CurrState = Staters.Inactive;}
		CurrHeigh = 0; OverPos = PuzzlePositions.Back0; TargetPos = OverPos;
		HeadSpritter = HeadObj.GetComponent<tk2dSprite>(); HatSpritter = HatObjt.GetComponent<tk2dSprite>();
		LeftHandSpritter = LeftHandObjt.GetComponent<tk2dSprite>(); RightHandSpritter = RightHandObjt.GetComponent<tk2dSprite>();
		HeadScr = HeadObj.GetComponent<PuzzleHeadFightScr>(); HatScr = HatObjt.GetComponent<PuzzleHatFightScr>();
		LeftHandScr = LeftHandObjt.GetComponent<PuzzleHandFightScr>(); RightHandScr = RightHandObjt.GetComponent<PuzzleHandFightScr>();
		// Alpha 0 keeps the overlay invisible until a fade raises it.
		GuiColor.a = 0;
	}

	void Update(){UberM();}

	void OnGUI(){
		// The overlay shows only in the ending states; its opacity comes entirely from GuiColor.a.
		if(CurrState == Staters.DeathScreaming || CurrState == Staters.ExplodePrepping || CurrState == Staters.Exploding || CurrState == Staters.Fading || CurrState == Staters.FinalTalkPrep || CurrState == Staters.FinalTalk || CurrState == Staters.FinalFadeHolding){
			GUI.depth = 0; GUI.color = GuiColor; GUI.DrawTexture (new Rect (0,0,Screen.width, Screen.height), WhiteFilter);
		}
	}

	/// <summary>
	/// Until PlayerS and its Explore_Movement are both found, nothing else runs, so every handler
	/// may use Explorer and PlayerS freely. Finding takes at least two frames: one to find PlayerS,
	/// the next to read its component.
	/// </summary>
	void UberM(){
		if(Explorer == null){
			if(PlayerS == null){Trackingtong.PlayerFindingMethod2(ref PlayerS);} else {Explorer = PlayerS.GetComponent<Explore_Movement>();}
		} else {
			// These three run in every state, before the state handler, so they see part states as
			// left by the previous frame.
			PosHandlerM(); EyesAnimsManager(); SortingLayersHandlingM();
			switch(CurrState){
				// The combat states call regen with FromZero false, which stops refilling once
				// memory reaches zero. That is what lets IdleM see a drained meter.
				case Staters.Inactive: InactiveM(); MemoryReplenishingM(NormalRegenSpeed, false);break;
				case Staters.Starting: StartingM(); MemoryReplenishingM(NormalRegenSpeed, false);break;
				case Staters.Idle: FailSafesM(); IdleM(); MemoryReplenishingM(NormalRegenSpeed, false);break;
				case Staters.Choosing: FailSafesM(); MemoryReplenishingM(NormalRegenSpeed, false);break;
				case Staters.Attacking: FailSafesM(); AttackingM(); MemoryReplenishingM(NormalRegenSpeed, false);break;
				case Staters.Moving: FailSafesM(); MemoryReplenishingM(NormalRegenSpeed, false);break;
				// Only Glitched and Vulnerable refill from zero, and reaching MaxMemory there
				// returns the boss to Idle.
				case Staters.Glitched: FailSafesM(); DeathDetectM(); MemoryReplenishingM(GlitchRegenSpeed, true);break;
				case Staters.Vulnerable: FailSafesM(); DeathDetectM(); if(!LeftFirstCombat){MemoryReplenishingM(GlitchRegenSpeed * 2, true);} else {MemoryReplenishingM(GlitchRegenSpeed, true);}break;
				case Staters.DeathScreaming: DeathScreamingM(); break;
				case Staters.FinalTalkPrep: FinalTalkPrepM(); break;
				case Staters.FinalTalk: FinalTalkM(); break;
				case Staters.ExplodePrepping: ExplodePreppingM(); break;
				case Staters.Exploding: ExplodingM(); break;
				case Staters.Fading: FinalFadeM(); break;
				case Staters.FinalFadeHolding: FinalFadeHoldingM(); break;
			}
		}
	}

	void FailSafesM(){
		// At zero HP with LeftFirstCombat set, any combat state is forced to Vulnerable. With zero
		// HP and the flag unset, this method changes nothing.
		if(HeadHealthScr.CurrentHp <= 0){if(LeftFirstCombat && CurrState != Staters.Vulnerable){CurrState = Staters.Vulnerable;}} else{
			switch(CurrState){
				case Staters.Idle: MakeIdleIfGlitchingM(); break;
				case Staters.Choosing: MakeIdleIfGlitchingM(); break;
				case Staters.Attacking: MakeIdleIfGlitchingM(); break;
				case Staters.Moving: MakeIdleIfGlitchingM(); break;
				case Staters.Glitched: MakeGlitchedIfElseM(); break;
				case Staters.Vulnerable: MakeGlitchedIfElseM(); break;
			}
		}
	}

	/// <summary>
	/// Each frame in Glitched or Vulnerable, the parts are pushed into their glitched states. The
	/// head is left alone if it is already glitched, hurting or in combat idle.
	/// </summary>
	void MakeGlitchedIfElseM(){
		if(HeadScr.CurrState != PuzzleHeadFightScr.Staters.Glitched && HeadScr.CurrState != PuzzleHeadFightScr.Staters.Hurting && HeadScr.CurrState != PuzzleHeadFightScr.Staters.InCombatIdle){
			// While the player is fighting, the head takes InCombatIdle instead of Glitched.
			if(Explorer.Over_State == Explore_Movement.Player_States.Fighting){HeadScr.CurrState = PuzzleHeadFightScr.Staters.InCombatIdle;} else{HeadScr.CurrState = PuzzleHeadFightScr.Staters.Glitched;}
		}
		if(HatScr.CurrState != PuzzleHatFightScr.Staters.Glitched){HatScr.CurrState = PuzzleHatFightScr.Staters.Glitched;}
		if(LeftHandScr.CurrState != PuzzleHandFightScr.Staters.Glitched){LeftHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched;}
		if(RightHandScr.CurrState != PuzzleHandFightScr.Staters.Glitched){RightHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched;}
	}

	/// <summary>
	/// The reverse of MakeGlitchedIfElseM: during combat states, any part still in a glitch-phase
	/// state is returned to Idle so attacks can be given to it.
	/// </summary>
	void MakeIdleIfGlitchingM(){
		if(HeadScr.CurrState == PuzzleHeadFightScr.Staters.Glitched || HeadScr.CurrState == PuzzleHeadFightScr.Staters.Hurting || HeadScr.CurrState == PuzzleHeadFightScr.Staters.InCombatIdle){HeadScr.CurrState = PuzzleHeadFightScr.Staters.Idle;}
		if(HatScr.CurrState == PuzzleHatFightScr.Staters.Glitched){HatScr.CurrState = PuzzleHatFightScr.Staters.Idle;}
		if(LeftHandScr.CurrState == PuzzleHandFightScr.Staters.Glitched){LeftHandScr.CurrState = PuzzleHandFightScr.Staters.Idle;}
		if(RightHandScr.CurrState == PuzzleHandFightScr.Staters.Glitched){RightHandScr.CurrState = PuzzleHandFightScr.Staters.Idle;}
	}

	/// <summary>
	/// Waits until the Values[14] deadline set in FinalFadeM passes, then loads the final scene by
	/// name.
	/// </summary>
	void FinalFadeHoldingM(){if(Time.time > Values[0].ParamValue){Application.LoadLevel("The Final Talk Scene");}}

	void SortingLayersHandlingM(){
		// In these ending states every part is drawn at order -1, whatever its facing.
		if(CurrState == Staters.FinalTalk || CurrState == Staters.ExplodePrepping || CurrState == Staters.Exploding || CurrState == Staters.Fading){
			MakeSpritterSortingLayerM(ref HeadSpritter, -1); MakeSpritterSortingLayerM(ref HatSpritter, -1);
			MakeSpritterSortingLayerM(ref LeftHandSpritter, -1); MakeSpritterSortingLayerM(ref RightHandSpritter, -1);
		} else{
			// Otherwise orders follow the head's facing: hands and hat in front when the boss
			// shows its back, the hat behind when side-on.
			switch(HeadScr.FacingDirection){
				case FacingDirections.FaceToCamera:
					MakeSpritterSortingLayerM(ref HeadSpritter, -1); MakeSpritterSortingLayerM(ref HatSpritter, 0);
					MakeSpritterSortingLayerM(ref LeftHandSpritter, 0); MakeSpritterSortingLayerM(ref RightHandSpritter, 0);
				break;
				case FacingDirections.LeftSideToCamera:
					MakeSpritterSortingLayerM(ref HeadSpritter, -1); MakeSpritterSortingLayerM(ref HatSpritter, -2);
					// Side-on, a hand in one of the states from CheckPuzzleHandForModdM sits at 1
					// on one side and -2 on the other; this is mirrored for RightSideToCamera. A
					// hand in any other state gets -1.
					if(CheckPuzzleHandForModdM(LeftHandScr)){MakeSpritterSortingLayerM(ref LeftHandSpritter, 1);} else{MakeSpritterSortingLayerM(ref LeftHandSpritter, -1);}
					if(CheckPuzzleHandForModdM(RightHandScr)){MakeSpritterSortingLayerM(ref RightHandSpritter, -2);} else{MakeSpritterSortingLayerM(ref RightHandSpritter, -1);}
				break;
				case FacingDirections.RightSideToCamera:
					MakeSpritterSortingLayerM(ref HeadSpritter, -1); MakeSpritterSortingLayerM(ref HatSpritter, -2);
					if(CheckPuzzleHandForModdM(LeftHandScr)){MakeSpritterSortingLayerM(ref LeftHandSpritter, -2);} else{MakeSpritterSortingLayerM(ref LeftHandSpritter, -1);}
					if(CheckPuzzleHandForModdM(RightHandScr)){MakeSpritterSortingLayerM(ref RightHandSpritter, 1);} else{MakeSpritterSortingLayerM(ref RightHandSpritter, -1);}
				break;
				case FacingDirections.BackToCamera:
					MakeSpritterSortingLayerM(ref HeadSpritter, 1); MakeSpritterSortingLayerM(ref HatSpritter, 1);
					MakeSpritterSortingLayerM(ref LeftHandSpritter, 1); MakeSpritterSortingLayerM(ref RightHandSpritter, 1);
				break;
			}
		}
	}

	/// <summary>
	/// Returns true only for the seven listed hand states; every other hand state, such as rocket
	/// or smash, gives false.
	/// </summary>
	bool CheckPuzzleHandForModdM(PuzzleHandFightScr Hander){
		bool IsInMod = false;
		if(Hander.CurrState == PuzzleHandFightScr.Staters.AfterShoot 
			|| Hander.CurrState == PuzzleHandFightScr.Staters.Beaming || Hander.CurrState == PuzzleHandFightScr.Staters.BeamPrepping 
			|| Hander.CurrState == PuzzleHandFightScr.Staters.Ending || Hander.CurrState == PuzzleHandFightScr.Staters.Glitched 
			|| Hander.CurrState == PuzzleHandFightScr.Staters.Idle || Hander.CurrState == PuzzleHandFightScr.Staters.MovingToBeam){IsInMod = true;}
		return IsInMod;
	}

	/// <summary>
	/// Writes SortingOrder only when it differs, so unchanged frames leave the sprite untouched.
	/// </summary>
	void MakeSpritterSortingLayerM(ref tk2dSprite Spritter, int MakeLayer){if(Spritter.SortingOrder != MakeLayer){Spritter.SortingOrder = MakeLayer;}}

	/// <summary>
	/// Final white fade. Once alpha reaches 1, all music sources are muted, the sphere stops
	/// growing and the player is parented to this object. The trophy is unlocked, and a Values[14]
	/// hold starts before the scene load.
	/// </summary>
	void FinalFadeM(){
		Trackingtong.FinalLerpVolToZeroM(GuiColor.a);
		if(GuiColorMakerM(true, Values[13].ParamValue * Time.deltaTime)){
			MusicBoxScript Boxer = Trackingtong.MusicBoxFinder(); Boxer.GetComponent<AudioSource>().mute = true; Boxer.BattleSoul.mute = true; Boxer.BeatSoul.mute = true;
			FinalBoomer.GetComponent<FinalPuzzleSphereScr>().SlowGrowSpeed = 0; PlayerS.transform.parent = transform;
			Trackingtong.UnlockTrophyM(41); Values[0].ParamValue = Time.time + Values[14].ParamValue; CurrState = Staters.FinalFadeHolding;
		}
	}

	/// <summary>
	/// The first frame activates FinalBoomer and locks the player into Interacting. Later frames
	/// wait until the sphere's x scale passes FastBoomSize, then start Fading.
	/// </summary>
	void ExplodingM(){
		if(!FinalBoomer.activeInHierarchy){Explorer.Over_State = Explore_Movement.Player_States.Interacting; FinalBoomer.SetActive(true);} else {
			if(FinalBoomer.transform.localScale.x > FinalBoomer.GetComponent<FinalPuzzleSphereScr>().FastBoomSize){CurrState = Staters.Fading;}
		}
	}

	void ExplodePreppingM(){
		// Each frame orders every part into Ending until the head script reports Died.
		if(HeadScr.Died){CurrState = Staters.Exploding;} else {
			HatScr.CurrState = PuzzleHatFightScr.Staters.Ending; LeftHandScr.CurrState = PuzzleHandFightScr.Staters.Ending; 
			RightHandScr.CurrState = PuzzleHandFightScr.Staters.Ending; HeadScr.CurrState = PuzzleHeadFightScr.Staters.Ending;
		}
	}

	/// <summary>
	/// The dialog script turning itself off marks the end of the final talk.
	/// </summary>
	void FinalTalkM(){if(!Dialogger.enabled){Explorer.Over_State = Explore_Movement.Player_States.Interacting; CurrState = Staters.ExplodePrepping;}}

	/// <summary>
	/// Fades the white overlay back down at Values[10]; only when alpha reaches 0 is the dialog
	/// enabled.
	/// </summary>
	void FinalTalkPrepM(){if(GuiColorMakerM(false, Values[10].ParamValue)){Dialogger.enabled = true; CurrState = Staters.FinalTalk;}}

	void DeathScreamingM(){
		// The player's Interacting state guards the scream, so Sounds[0] plays once even though
		// this runs every frame.
		if(Explorer.Over_State != Explore_Movement.Player_States.Interacting){
			Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip); Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}
		// The parts are reordered every frame so no part script can leave its hurt or glitched
		// pose during the fade.
		HatScr.CurrState = PuzzleHatFightScr.Staters.Glitched; HeadScr.CurrState = PuzzleHeadFightScr.Staters.Hurting;
			LeftHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched; RightHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched;
		// Once the white fade covers the screen, the player is reset to the Normal0 rotation and
		// moved to the arena centre at the same height. The dialog is placed on the player and
		// loaded with Dialogs[2].
		if(GuiColorMakerM(true, Values[9].ParamValue)){
			Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;
			PlayerS.transform.position = new Vector3(PosHandler.MiddleX, PlayerS.transform.position.y, PosHandler.MiddleZ);
			DialogObjt.transform.position = PlayerS.transform.position; Dialogger.Dialogs = Dialogs[2].Dialogs; CurrState = Staters.FinalTalkPrep;
		}
	}

	/// <summary>
	/// Returns true once alpha is at or past its limit: 1 when rising, 0 when falling. The step is
	/// Speed times deltaTime. For example, Speed 0.5 at 60 frames per second adds about 0.0083 per
	/// frame and needs about 2 seconds.
	/// </summary>
	bool GuiColorMakerM(bool Rise, float Speed){
		bool Standby = false;
		if(Rise){
			// On the rising branch, reaching full white also clears the dialog platforms and
			// disables their visual GUI. This repeats on every call while alpha stays at 1 or
			// more.
			if(GuiColor.a >= 1){PlatsSpawnerScr.ClearPlatsM(); 
				if(PlatsSpawnerScr.gameObject.GetComponent<DialogPlatsVisualGuiScr>()){PlatsSpawnerScr.gameObject.GetComponent<DialogPlatsVisualGuiScr>().enabled = false;}
				// Alpha is not clamped, so the final step can overshoot past 1 (or below 0 on the
				// falling branch).
				Standby = true;} else {GuiColor.a += Speed * Time.deltaTime;}
		} else { 
			if(GuiColor.a <= 0){Standby = true;} else {GuiColor.a -= Speed * Time.deltaTime;}
		}
		return Standby;
	}

	void DeathDetectM(){
		if(HeadHealthScr.CurrentHp <= 0){
			// The ending starts only with LeftFirstCombat set and the player in Fighting, and only
			// from outside the ending states. Alpha is reset so the white fade starts from clear.
			if(LeftFirstCombat && Explorer.Over_State == Explore_Movement.Player_States.Fighting && CurrState != Staters.DeathScreaming && CurrState != Staters.ExplodePrepping && CurrState != Staters.Exploding && CurrState != Staters.Fading && CurrState != Staters.FinalTalkPrep && CurrState != Staters.FinalTalk){GuiColor.a = 0; CurrState = Staters.DeathScreaming;}
		}
	}

	void InactiveM(){
		// While the dialog runs, the real-fight pref pins memory at 0; otherwise the player is
		// held in Interacting. When the dialog ends, the real fight goes Glitched and refills from
		// zero, while the mock fight waits Values[6] in Starting.
		if(!Dialogger.enabled){
			if(PlayerPrefs.GetInt(RealFightPref.PrefName) == RealFightPref.PrefValue){CurrState = Staters.Glitched;} else{Values[0].ParamValue = Time.time + Values[6].ParamValue; CurrState = Staters.Starting;}
		} else {if(PlayerPrefs.GetInt(RealFightPref.PrefName) == RealFightPref.PrefValue){CurrMemory = 0;} else{Explorer.Over_State = Explore_Movement.Player_States.Interacting;}}
	}

	void AttackingM(){
		// A round ends only when all four parts are back in Idle; any part still busy keeps the
		// boss in Attacking.
		bool AllIdle = true; if(HatScr.CurrState != PuzzleHatFightScr.Staters.Idle){AllIdle = false;} if(HeadScr.CurrState != PuzzleHeadFightScr.Staters.Idle){AllIdle = false;}
		if(LeftHandScr.CurrState != PuzzleHandFightScr.Staters.Idle){AllIdle = false;} if(RightHandScr.CurrState != PuzzleHandFightScr.Staters.Idle){AllIdle = false;}
		// Values[7] is the pause after each attack round before the next Idle choice.
		if(AllIdle){Values[0].ParamValue = Time.time + Values[7].ParamValue; CurrState = Staters.Starting;}
	}

	/// <summary>
	/// In Idle, an empty meter glitches the boss; otherwise the boss may move, then picks an
	/// attack.
	/// </summary>
	void IdleM(){if(CurrMemory <= 0){MakeGlitchedM();} else {CheckIfHaveToMoveM(); AttackChoosingM();}}

	void MakeGlitchedM(){
		// Only the real-fight pref makes an empty meter glitch the parts. In the mock fight memory
		// is ignored and the next attack is chosen as usual.
		if(PlayerPrefs.GetInt(RealFightPref.PrefName) == RealFightPref.PrefValue){
			HatScr.CurrState = PuzzleHatFightScr.Staters.Glitched; HeadScr.CurrState = PuzzleHeadFightScr.Staters.Glitched;
			LeftHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched; RightHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched;
			CurrState = Staters.Glitched; 
		} else {CheckIfHaveToMoveM(); AttackChoosingM();}
	}

	/// <summary>
	/// Reacts to the player's rotation only when OverPos is Back180 or Back0. In both branches
	/// OverPos, TargetPos and UberMover are set directly, without MoveManM's timing.
	/// </summary>
	void CheckIfHaveToMoveM(){
		if(Explorer.CurrRott == Explore_Movement.PlayerRotts.Normal0 && OverPos == PuzzlePositions.Back180){
			// Random.Range(0,3000) gives 0 to 2999, and 1001 of those are at most 1000, so each
			// Idle frame here has about a one-in-three chance.
			if(Random.Range(0,3000) <= 1000){OverPos = PuzzlePositions.Back0; TargetPos = PuzzlePositions.Back0; UberMover = MovingStaters.Moving;}
		} else if(Explorer.CurrRott == Explore_Movement.PlayerRotts.Back180 && OverPos == PuzzlePositions.Back0){
			if(Random.Range(0,3000) <= 1000){OverPos = PuzzlePositions.Back0; TargetPos = PuzzlePositions.Back0; UberMover = MovingStaters.Moving;}
		}
	}

	/// <summary>
	/// Leaves Starting only after the deadline in Values[0], set by Start, InactiveM or AttackingM.
	/// </summary>
	void StartingM(){if(Time.time > Values[0].ParamValue){CurrState = Staters.Idle;}}

	/// <summary>
	/// Without FromZero, memory grows only while strictly between 0 and MaxMemory, so a meter at or
	/// below 0 stays at 0. Overshoot is clamped back to the limits on the next call.
	/// </summary>
	void MemoryReplenishingM(float MemoryRegenSpeed, bool FromZero){
		if(!FromZero){
			// Example: MaxMemory 100 and NormalRegenSpeed 0.5 need 100 frames to go from 50 to
			// full.
			if(CurrMemory > 0 && CurrMemory < MaxMemory){CurrMemory += MemoryRegenSpeed;} else {
				if(CurrMemory <= 0){CurrMemory = 0;}
				else if(CurrMemory >= MaxMemory){CurrMemory = MaxMemory;}
			}
		} else{
			// With FromZero, growth starts at 0. Reaching MaxMemory spawns the screen glitch,
			// returns to Idle, drops a fighting player back to Exploring and clears the platforms.
			// Vulnerable before LeftFirstCombat doubles GlitchRegenSpeed, halving the frames
			// needed.
			if(CurrMemory >= 0 && CurrMemory < MaxMemory){CurrMemory += MemoryRegenSpeed;} else {
				if(CurrMemory < 0){CurrMemory = 0;}
				else if(CurrMemory >= MaxMemory){ObjectPool.Spawn<Component>(ScreenGlitchFab); CurrMemory = MaxMemory; CurrState = Staters.Idle; 
				if(Explorer.Over_State == Explore_Movement.Player_States.Fighting){Explorer.Over_State = Explore_Movement.Player_States.Exploring;} PlatsSpawnerScr.ClearPlatsM();}
			}
		}
	}

	void TestingM(){}
	
	void AttackChoosingM(){
		// The mock fight plays the next unshown scripted attack. Once the last flag is set, it
		// glitches all parts, goes Inactive and hands over to SceneManager. The Glitched
		// assignment is overwritten at once by Inactive.
		if(!RealFight){
			if(!AttackBoolers[AttackBoolers.Count - 1].Booler){ShowAttacksM();} else {
				HatScr.CurrState = PuzzleHatFightScr.Staters.Glitched; HeadScr.CurrState = PuzzleHeadFightScr.Staters.Glitched;
				LeftHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched; RightHandScr.CurrState = PuzzleHandFightScr.Staters.Glitched;
				CurrState = Staters.Glitched; CurrState = Staters.Inactive; SceneManager.EndTheMockFightM();
			}	
		} else {StandardAttackChoosingM();}
	}

	void StandardAttackChoosingM(){
		// ThirdHp uses integer division. Example: MaxHp 100 gives 33. HP above 66 always gets a
		// single attack. 34 to 66 gets a double on rolls 0 and 1, a single on 2 and 3. At 33 or
		// below, including zero HP, rolls 0, 1 and 3 give a double and 2 a triple.
		int AttackType = 0; int ThirdHp = HeadHealthScr.MaxHp / 3;
		AttackType = Trackingtong.RandomizerMethod(4,0,8000,0);
		if(HeadHealthScr.CurrentHp > ThirdHp * 2){
			switch(AttackType){case 0: SingleAttackChooser(); break; case 1: SingleAttackChooser(); break; case 2: SingleAttackChooser(); break; case 3: SingleAttackChooser(); break;}
		} else if(HeadHealthScr.CurrentHp > ThirdHp && HeadHealthScr.CurrentHp <= ThirdHp * 2){
			switch(AttackType){case 0: DoubleAttackChooser(); break; case 1: DoubleAttackChooser(); break; case 2: SingleAttackChooser(); break; case 3: SingleAttackChooser(); break;}
		} else {
			switch(AttackType){case 0: DoubleAttackChooser(); break; case 1: DoubleAttackChooser(); break; case 2: TripleAttackChooser(); break; case 3: DoubleAttackChooser(); break;}
		}
		// State becomes Attacking whatever was rolled; AttackingM then waits for the parts to
		// return to Idle.
		CurrState = Staters.Attacking;
	}

	/// <summary>
	/// Every combination also fires the head shockwave, on top of hand and hat attacks. Only
	/// results 0 to 15 start an attack.
	/// </summary>
	void KillerAttacksChooser(){
		switch(Trackingtong.RandomizerMethod(16,0,32000,0)){
			case 0: LeftHandScr.MakeRocketM(); RightHandScr.MakeRocketM(); HatScr.MakeBombingM(); HeadScr.MakeShockwavingM(); break;
			case 1: LeftHandScr.MakeRocketM(); RightHandScr.MakeRocketM(); HatScr.MakeDiceM(); HeadScr.MakeShockwavingM(); break;
			case 2: LeftHandScr.MakeSingleShooterM(); 	RightHandScr.MakeRocketM(); 	HatScr.MakeBombingM(); 	HeadScr.MakeShockwavingM(); break;
			case 3: LeftHandScr.MakeSingleShooterM(); 	RightHandScr.MakeRocketM(); 	HatScr.MakeDiceM(); 	HeadScr.MakeShockwavingM(); break;
			case 4: LeftHandScr.MakeSmashingM(); 	RightHandScr.MakeRocketM(); 	HatScr.MakeBombingM(); 	HeadScr.MakeShockwavingM(); break;
			case 5: LeftHandScr.MakeSmashingM();	RightHandScr.MakeRocketM();	HatScr.MakeDiceM();		HeadScr.MakeShockwavingM(); break;
			case 6: LeftHandScr.MakeRocketM();	RightHandScr.MakeSingleShooterM(); 	HatScr.MakeBombingM();  HeadScr.MakeShockwavingM(); break;
			case 7: LeftHandScr.MakeRocketM();	RightHandScr.MakeSingleShooterM(); 	HatScr.MakeDiceM();  HeadScr.MakeShockwavingM(); break;
			case 8: LeftHandScr.MakeRocketM();	RightHandScr.MakeSmashingM(); 	HatScr.MakeBombingM();  HeadScr.MakeShockwavingM(); break;
			case 9: LeftHandScr.MakeRocketM();	RightHandScr.MakeSmashingM(); 	HatScr.MakeDiceM();  HeadScr.MakeShockwavingM(); break;
			case 10: LeftHandScr.MakeShootersM();	HatScr.MakeDiceM(); HeadScr.MakeShockwavingM(); break;
			case 11: LeftHandScr.MakeSmashingM(); 	RightHandScr.MakeSmashingM(); 	HatScr.MakeDiceM(); HeadScr.MakeShockwavingM(); break;
			case 12: LeftHandScr.MakeBeamingM(); 	RightHandScr.MakeBeamingM(); 	HatScr.MakeDiceM(); HeadScr.MakeShockwavingM(); break;
			case 13: LeftHandScr.MakeShootersM(); 	HatScr.MakeBombingM(); 	HeadScr.MakeShockwavingM(); break;
			case 14: LeftHandScr.MakeSmashingM(); 	RightHandScr.MakeSmashingM(); 	HatScr.MakeBombingM(); 	HeadScr.MakeShockwavingM(); break;
			case 15: LeftHandScr.MakeBeamingM(); 	RightHandScr.MakeBeamingM(); 	HatScr.MakeBombingM(); 	HeadScr.MakeShockwavingM(); break;
		}
	}

	/// <summary>
	/// Thirty-six three-attack combinations. Cases 10, 11 and 20 use the left hand's MakeShootersM
	/// with no right-hand order, as in the single attack list.
	/// </summary>
	void TripleAttackChooser(){
		switch(Trackingtong.RandomizerMethod(36,0,72000,0)){
			case 0: LeftHandScr.MakeRocketM(); RightHandScr.MakeRocketM(); HatScr.MakeBombingM(); break;
			case 1: LeftHandScr.MakeRocketM(); RightHandScr.MakeRocketM(); HatScr.MakeDiceM(); break;
			case 2: LeftHandScr.MakeSingleShooterM(); 	RightHandScr.MakeRocketM(); 	HatScr.MakeBombingM(); break;
			case 3: LeftHandScr.MakeSingleShooterM(); 	RightHandScr.MakeRocketM(); 	HatScr.MakeDiceM(); break;
			case 4: LeftHandScr.MakeSmashingM(); 	RightHandScr.MakeRocketM(); 	HatScr.MakeBombingM(); break;
			case 5: LeftHandScr.MakeSmashingM();	RightHandScr.MakeRocketM();	HatScr.MakeDiceM();		break;
			case 6: LeftHandScr.MakeRocketM();	RightHandScr.MakeSingleShooterM(); 	HatScr.MakeBombingM();  break;
			case 7: LeftHandScr.MakeRocketM();	RightHandScr.MakeSingleShooterM(); 	HatScr.MakeDiceM();  break;
			case 8: LeftHandScr.MakeRocketM();	RightHandScr.MakeSmashingM(); 	HatScr.MakeBombingM();  break;
			case 9: LeftHandScr.MakeRocketM();	RightHandScr.MakeSmashingM(); 	HatScr.MakeDiceM();  break;
			case 10: LeftHandScr.MakeShootersM();	HatScr.MakeBombingM(); break;
			case 11: LeftHandScr.MakeShootersM();	HatScr.MakeDiceM(); break;
			case 12: LeftHandScr.MakeSmashingM(); 	RightHandScr.MakeSmashingM(); 	HatScr.MakeBombingM(); break;
			case 13: LeftHandScr.MakeSmashingM(); 	RightHandScr.MakeSmashingM(); 	HatScr.MakeDiceM(); break;
			case 14: LeftHandScr.MakeRocketM(); RightHandScr.MakeRocketM();  HeadScr.MakeShockwavingM(); break;
			case 15: LeftHandScr.MakeSingleShooterM(); 	RightHandScr.MakeRocketM(); HeadScr.MakeShockwavingM(); break;
			case 16: LeftHandScr.MakeSmashingM(); 	RightHandScr.MakeRocketM(); HeadScr.MakeShockwavingM(); break;
			case 17: LeftHandScr.MakeRocketM();	RightHandScr.MakeSingleShooterM();  HeadScr.MakeShockwavingM(); break;
			case 18: LeftHandScr.MakeRocketM();	RightHandScr.MakeSmashingM();  HeadScr.MakeShockwavingM(); break;
			case 19: LeftHandScr.MakeSmashingM(); 	RightHandScr.MakeSmashingM(); HeadScr.MakeShockwavingM(); break;
			case 20: LeftHandScr.MakeShootersM(); HeadScr.MakeShockwavingM(); break;
			case 21: LeftHandScr.MakeRocketM(); HatScr.MakeBombingM(); HeadScr.MakeShockwavingM(); break;
			case 22: LeftHandScr.MakeRocketM(); HatScr.MakeDiceM(); HeadScr.MakeShockwavingM(); break;
			case 23: LeftHandScr.MakeSingleShooterM(); 	HatScr.MakeBombingM(); HeadScr.MakeShockwavingM(); break;
			case 24: LeftHandScr.MakeSingleShooterM(); 	HatScr.MakeDiceM(); HeadScr.MakeShockwavingM(); break;
			case 25: LeftHandScr.MakeSmashingM(); 	HatScr.MakeBombingM(); HeadScr.MakeShockwavingM(); break;
			case 26: LeftHandScr.MakeSmashingM();	HatScr.MakeDiceM(); HeadScr.MakeShockwavingM(); break;
			case 27: RightHandScr.MakeRocketM();  HatScr.MakeBombingM(); HeadScr.MakeShockwavingM(); break;
			case 28: RightHandScr.MakeRocketM(); HatScr.MakeDiceM(); HeadScr.MakeShockwavingM(); break;
			case 29: RightHandScr.MakeSingleShooterM();  HatScr.MakeBombingM(); HeadScr.MakeShockwavingM(); break;
			case 30: RightHandScr.MakeSingleShooterM();  HatScr.MakeDiceM(); HeadScr.MakeShockwavingM(); break;
			case 31: RightHandScr.MakeSmashingM();  HatScr.MakeBombingM(); HeadScr.MakeShockwavingM(); break;
			case 32: RightHandScr.MakeSmashingM();  HatScr.MakeDiceM(); HeadScr.MakeShockwavingM(); break;
			case 33: LeftHandScr.MakeBeamingM(); 	RightHandScr.MakeBeamingM(); 	HatScr.MakeBombingM(); 	break;
			case 34: LeftHandScr.MakeBeamingM(); 	RightHandScr.MakeBeamingM(); 	HatScr.MakeDiceM(); break;
			case 35: LeftHandScr.MakeBeamingM(); 	RightHandScr.MakeBeamingM(); 	HeadScr.MakeShockwavingM(); break;
		}
	}

	/// <summary>
	/// Twenty-four pairs. Cases 0 to 3 are both hands, 4 to 15 one hand with the hat's dice or
	/// bombing, 16 to 21 one hand with the shockwave, and 22 and 23 the hat with the shockwave.
	/// </summary>
	void DoubleAttackChooser(){
		switch(Trackingtong.RandomizerMethod(24,0,48000,0)){
			case 0: LeftHandScr.MakeRocketM(); RightHandScr.MakeSingleShooterM(); break;
			case 1: LeftHandScr.MakeRocketM(); RightHandScr.MakeSmashingM(); break;
			case 2: LeftHandScr.MakeSingleShooterM(); RightHandScr.MakeRocketM(); break;
			case 3: LeftHandScr.MakeSmashingM(); RightHandScr.MakeRocketM(); break;
			case 4: LeftHandScr.MakeRocketM(); HatScr.MakeDiceM();break;
			case 5: LeftHandScr.MakeSingleShooterM(); HatScr.MakeDiceM(); break;
			case 6: LeftHandScr.MakeSmashingM(); HatScr.MakeDiceM(); break;
			case 7: RightHandScr.MakeRocketM(); HatScr.MakeDiceM(); break;
			case 8: RightHandScr.MakeSingleShooterM(); HatScr.MakeDiceM(); break;
			case 9: RightHandScr.MakeSmashingM(); HatScr.MakeDiceM(); break;
			case 10: LeftHandScr.MakeRocketM(); HatScr.MakeBombingM(); break;
			case 11: LeftHandScr.MakeSingleShooterM(); HatScr.MakeBombingM(); break;
			case 12: LeftHandScr.MakeSmashingM(); HatScr.MakeBombingM();break;
			case 13: RightHandScr.MakeRocketM(); HatScr.MakeBombingM(); break;
			case 14: RightHandScr.MakeSingleShooterM(); HatScr.MakeBombingM(); break;
			case 15: RightHandScr.MakeSmashingM(); HatScr.MakeBombingM(); break;
			case 16: LeftHandScr.MakeRocketM(); HeadScr.MakeShockwavingM(); break;
			case 17: LeftHandScr.MakeSingleShooterM(); HeadScr.MakeShockwavingM(); break;
			case 18: LeftHandScr.MakeSmashingM(); HeadScr.MakeShockwavingM(); break;
			case 19: RightHandScr.MakeRocketM(); HeadScr.MakeShockwavingM(); break;
			case 20: RightHandScr.MakeSingleShooterM(); HeadScr.MakeShockwavingM(); break;
			case 21: RightHandScr.MakeSmashingM(); HeadScr.MakeShockwavingM(); break;
			case 22: HatScr.MakeDiceM(); HeadScr.MakeShockwavingM(); break;
			case 23: HatScr.MakeBombingM(); HeadScr.MakeShockwavingM(); break;
		}	
	}

	/// <summary>
	/// The same seven attacks, in the same order, as the mock fight's ShowAttacksM table.
	/// </summary>
	void SingleAttackChooser(){
		switch(Trackingtong.RandomizerMethod(7,0,14000,0)){
			case 0: LeftHandScr.MakeRocketM(); RightHandScr.MakeRocketM(); break;
			case 1: LeftHandScr.MakeSmashingM(); RightHandScr.MakeSmashingM();  break;
			case 2: LeftHandScr.MakeShootersM();  break;
			case 3: HatScr.MakeDiceM();  break;
			case 4: HatScr.MakeBombingM();  break;
			case 5: LeftHandScr.MakeBeamingM(); RightHandScr.MakeBeamingM();  break;
			case 6: HeadScr.MakeShockwavingM(); break;
		}
	}

	void ShowAttacksM(){
		int NotBoolerIndex = 0; 
		// Marks the first unset flag and uses its index, so each call advances the mock fight by
		// one attack.
		for(int i = 0; i < AttackBoolers.Count; i++){if(!AttackBoolers[i].Booler){NotBoolerIndex = i; AttackBoolers[i].Booler = true; break;}}
		// Indexes past 6 match no case; that round launches nothing but still enters Attacking.
		switch(NotBoolerIndex){
			case 0: LeftHandScr.MakeRocketM(); RightHandScr.MakeRocketM(); break;
			case 1: LeftHandScr.MakeSmashingM(); RightHandScr.MakeSmashingM();  break;
			case 2: LeftHandScr.MakeShootersM();  break;
			case 3: HatScr.MakeDiceM();  break;
			case 4: HatScr.MakeBombingM();  break;
			case 5: LeftHandScr.MakeBeamingM(); RightHandScr.MakeBeamingM();  break;
			case 6: HeadScr.MakeShockwavingM(); break;
		}
		CurrState = Staters.Attacking;
	}

	void EyesAnimsManager(){
		// Outside Attacking, all eyes show clip 0. During an attack, the front eyes follow their
		// hand's state and the side eyes follow the hat's.
		if(CurrState != Staters.Attacking){
			MakeEyesAnim(FrontLeftEyes, EyesAnims[0].Text); MakeEyesAnim(FrontRightEyes, EyesAnims[0].Text);
			MakeEyesAnim(SideLeftEyes, EyesAnims[0].Text); MakeEyesAnim(SideRightEyes, EyesAnims[0].Text);
		} else {
			HandEyesStateCheckerM(LeftHandScr, FrontLeftEyes); HandEyesStateCheckerM(RightHandScr, FrontRightEyes);
			HatEyesStateChecker(SideLeftEyes); HatEyesStateChecker(SideRightEyes);
		}
	}

	void HandEyesStateCheckerM(PuzzleHandFightScr Hand, tk2dSpriteAnimator[] Minatores){
		// Rocket, smash, shoot and beam states map to clips 1, 2, 3 and 6. Any other hand state
		// falls through to the hat check, so a front eye can show the hat's tracking clip.
		if(Hand.CurrState == PuzzleHandFightScr.Staters.RocketPrepping || Hand.CurrState == PuzzleHandFightScr.Staters.Rocketting){MakeEyesAnim(Minatores, EyesAnims[1].Text);} else {
		if(Hand.CurrState == PuzzleHandFightScr.Staters.SmashPrepping || Hand.CurrState == PuzzleHandFightScr.Staters.Smashing || Hand.CurrState == PuzzleHandFightScr.Staters.SmashRising){MakeEyesAnim(Minatores, EyesAnims[2].Text);} else {
		if(Hand.CurrState == PuzzleHandFightScr.Staters.ShootPrepping|| Hand.CurrState == PuzzleHandFightScr.Staters.Shooting || Hand.CurrState == PuzzleHandFightScr.Staters.AfterShoot){MakeEyesAnim(Minatores, EyesAnims[3].Text);} else {
		if(Hand.CurrState == PuzzleHandFightScr.Staters.BeamPrepping || Hand.CurrState == PuzzleHandFightScr.Staters.Beaming){MakeEyesAnim(Minatores, EyesAnims[6].Text);} else {
			HatEyesStateChecker(Minatores);}}}}
	}

	void HatEyesStateChecker(tk2dSpriteAnimator[] Aminatores){
		// BombTracking shows clip 5, DieTracking clip 4, anything else the neutral clip 0.
		if(HatScr.CurrState == PuzzleHatFightScr.Staters.BombTracking){MakeEyesAnim(Aminatores, EyesAnims[5].Text);} else {
		if(HatScr.CurrState == PuzzleHatFightScr.Staters.DieTracking){MakeEyesAnim(Aminatores, EyesAnims[4].Text);} else {
		MakeEyesAnim(Aminatores, EyesAnims[0].Text);
	}}}

	void MakeEyesAnim(tk2dSpriteAnimator[] Amminators, string Anim){
		// A clip already playing is not restarted, so calling this every frame keeps the animation
		// running smoothly.
		foreach(tk2dSpriteAnimator Minators in Amminators){if(!Minators.IsPlaying(Anim)){Minators.Play(Anim);}}
	}

	/// <summary>
	/// Part scripts call this with their position to get a facing. It uses the same lazy player
	/// lookup as UberM, and until Explorer is found Dir is left unchanged.
	/// </summary>
	public void MakeFacingM(ref FacingDirections Dir, PuzzlePositions Pooser){
		if(Explorer == null){
			if(PlayerS == null){Trackingtong.PlayerFindingMethod2(ref PlayerS);} else {Explorer = PlayerS.GetComponent<Explore_Movement>();}
		} else {
			switch(Pooser){
				case PuzzlePositions.Back0:
					Dir = MakeIfDirM(	FacingDirections.FaceToCamera, 
					            FacingDirections.LeftSideToCamera, 
					            FacingDirections.BackToCamera,
					            FacingDirections.RightSideToCamera);
					break;
				// Example: at Back90 with the player rotated Left90, the second argument applies
				// and Dir becomes FaceToCamera.
				case PuzzlePositions.Back90:
					Dir = MakeIfDirM(	FacingDirections.RightSideToCamera, 
					            FacingDirections.FaceToCamera, 
					            FacingDirections.LeftSideToCamera,
					            FacingDirections.BackToCamera);
					break;
				// Back180 uses the same mapping as Back0 here; ShootingMakeFacingM gives it its
				// own.
				case PuzzlePositions.Back180:
					Dir = MakeIfDirM(	FacingDirections.FaceToCamera, 
					            FacingDirections.LeftSideToCamera, 
					            FacingDirections.BackToCamera,
					            FacingDirections.RightSideToCamera);
					break;
				case PuzzlePositions.Back270:
					Dir = MakeIfDirM(	FacingDirections.LeftSideToCamera, 
					            FacingDirections.BackToCamera, 
					            FacingDirections.RightSideToCamera,
					            FacingDirections.FaceToCamera);
					break;
			}
		}
	}

	/// <summary>
	/// Same as MakeFacingM except for Back180, where the facings are rotated half a turn from
	/// Back0: BackToCamera when the player is at Normal0.
	/// </summary>
	public void ShootingMakeFacingM(ref FacingDirections Dir, PuzzlePositions Pooser, PuzzleHandFightScr.Hands Handy){
		if(Explorer == null){
			if(PlayerS == null){Trackingtong.PlayerFindingMethod2(ref PlayerS);} else {Explorer = PlayerS.GetComponent<Explore_Movement>();}
		} else {
			switch(Pooser){
				case PuzzlePositions.Back0:
					Dir = MakeIfDirM(	FacingDirections.FaceToCamera, 
					            FacingDirections.LeftSideToCamera, 
					            FacingDirections.BackToCamera,
					            FacingDirections.RightSideToCamera);
					break;
				case PuzzlePositions.Back90:
					Dir = MakeIfDirM(	FacingDirections.RightSideToCamera, 
					            FacingDirections.FaceToCamera, 
					            FacingDirections.LeftSideToCamera,
					            FacingDirections.BackToCamera);
					break;
				case PuzzlePositions.Back180:
					Dir = MakeIfDirM(	FacingDirections.BackToCamera, 
					            FacingDirections.RightSideToCamera, 
					            FacingDirections.FaceToCamera,
					            FacingDirections.LeftSideToCamera);
					break;
				case PuzzlePositions.Back270:
					Dir = MakeIfDirM(	FacingDirections.LeftSideToCamera, 
					            FacingDirections.BackToCamera, 
					            FacingDirections.RightSideToCamera,
					            FacingDirections.FaceToCamera);
					break;
			}
		}
	}

	/// <summary>
	/// Picks the argument matching the player's rotation. A rotation outside the four cases gives
	/// FaceToCamera.
	/// </summary>
	FacingDirections MakeIfDirM(FacingDirections If0, FacingDirections If90, FacingDirections If180, FacingDirections If270){
		FacingDirections FaceIf = FacingDirections.FaceToCamera;
		switch(Explorer.CurrRott){
			case Explore_Movement.PlayerRotts.Normal0: FaceIf = If0; break;
			case Explore_Movement.PlayerRotts.Left90: FaceIf = If90; break;
			case Explore_Movement.PlayerRotts.Back180: FaceIf = If180; break;
			case Explore_Movement.PlayerRotts.Right270: FaceIf = If270; break;
		}
		return (FaceIf);
	}

	void PosHandlerM(){
		// No head placement happens until PosBuilderM has built the anchors.
		if(!BuildedPoosers){PosBuilderM();} 
		else {PosMoverDetectM();}
	}

	/// <summary>
	/// Public move request, ignored while a move is running. Rolls 0 and 2 both pick Back0, so
	/// Back0 comes up on two of the four handled rolls.
	/// </summary>
	public void MoveManM(){
		if(UberMover == MovingStaters.AtPos){
			switch(Trackingtong.RandomizerMethod(4,0,4000,0)){
				// Move targets sit 1.4 units beyond the arena edge given by PosHandler, at the
				// current head height.
				case 0: TargetPos = PuzzlePositions.Back0; HeadScr.MovingPos = new Vector3(PosHandler.MiddleX, HeadHeights[CurrHeigh].ParamValue, PosHandler.MaxZ + 1.4f); break;
				case 1: TargetPos = PuzzlePositions.Back90; HeadScr.MovingPos = new Vector3(PosHandler.MaxX + 1.4f, HeadHeights[CurrHeigh].ParamValue, PosHandler.MiddleZ); break;
				case 2: TargetPos = PuzzlePositions.Back0; HeadScr.MovingPos = new Vector3(PosHandler.MiddleX, HeadHeights[CurrHeigh].ParamValue, PosHandler.MaxZ + 1.4f); break;
				case 3: TargetPos = PuzzlePositions.Back270; HeadScr.MovingPos = new Vector3(PosHandler.MinX - 1.4f, HeadHeights[CurrHeigh].ParamValue, PosHandler.MiddleZ); break;
			}
			// A roll matching the current position starts no move, though HeadScr.MovingPos has
			// already been overwritten. A real move sets a Values[4]-second window in slots 1 and
			// 0.
			if(TargetPos != OverPos){
				Values[1].ParamValue = Time.time; Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
				HeadPosTarget = HeadScr.MovingPos; HeadScr.MoveState = MovingStaters.Moving; UberMover = MovingStaters.Moving;
			}
		}
	}

	void PosMoverDetectM(){
		// Head height is chosen from facing each frame before placement, so turning side-on
		// switches to HeadHeights[1].
		if(HeadScr.FacingDirection == FacingDirections.FaceToCamera || HeadScr.FacingDirection == FacingDirections.BackToCamera){CurrHeigh = 0;} else {CurrHeigh = 1;}
		switch(UberMover){
			case MovingStaters.AtPos: MakeHeadPosM(); break;
			// While moving, arrival is checked before the lerp. On the arrival frame the snapped
			// position is then overwritten by the clamped lerp, whose value at the deadline is the
			// same target.
			case MovingStaters.Moving: CheckIfAllArrivedM(); HeadMoverM(); break;
		}
	}

	void HeadMoverM(){
		// InverseLerp clamps to 0..1. Example: start 10, deadline 12, time 11 gives 0.5; the head
		// reaches the midpoint and its PooserState switches to the target, changing its facing
		// halfway.
		float Lerpo = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Time.time);
		if(Lerpo >= 0.5f){HeadScr.PooserState = TargetPos;}
		HeadScr.CurrPos = Vector3.Lerp(HeadPosHolder, HeadPosTarget, Lerpo);
	}

	void MakeHeadPosM(){
		// Face-on or back-on, the resting point is pushed out by Values[2]. Side-on it uses
		// Values[3], plus Values[5] while the left hand is moving to, preparing or firing a beam,
		// or minus Values[8] while it is glitched.
		switch(HeadScr.FacingDirection){
			case FacingDirections.FaceToCamera: HeadPosHolder = PosMakerM(HeadScr.PooserState, Values[2].ParamValue); break;
			case FacingDirections.LeftSideToCamera: 
				if(LeftHandScr.CurrState == PuzzleHandFightScr.Staters.MovingToBeam || LeftHandScr.CurrState == PuzzleHandFightScr.Staters.BeamPrepping || LeftHandScr.CurrState == PuzzleHandFightScr.Staters.Beaming){HeadPosHolder = PosMakerM(HeadScr.PooserState, Values[3].ParamValue + Values[5].ParamValue);} 
				else if(LeftHandScr.CurrState == PuzzleHandFightScr.Staters.Glitched){HeadPosHolder = PosMakerM(HeadScr.PooserState, Values[3].ParamValue - Values[8].ParamValue);}
				else {HeadPosHolder = PosMakerM(HeadScr.PooserState, Values[3].ParamValue);}
			break;
			case FacingDirections.RightSideToCamera: 
				if(LeftHandScr.CurrState == PuzzleHandFightScr.Staters.MovingToBeam || LeftHandScr.CurrState == PuzzleHandFightScr.Staters.BeamPrepping || LeftHandScr.CurrState == PuzzleHandFightScr.Staters.Beaming){HeadPosHolder = PosMakerM(HeadScr.PooserState, Values[3].ParamValue + Values[5].ParamValue);} 
				else if(LeftHandScr.CurrState == PuzzleHandFightScr.Staters.Glitched){HeadPosHolder = PosMakerM(HeadScr.PooserState, Values[3].ParamValue - Values[8].ParamValue);}
				else {HeadPosHolder = PosMakerM(HeadScr.PooserState, Values[3].ParamValue);}
			break;
			case FacingDirections.BackToCamera: HeadPosHolder = PosMakerM(HeadScr.PooserState, Values[2].ParamValue); break;
		}
		// The computed point is applied only in these head states. Shockwaving keeps the head's
		// own height so its vertical motion is not overridden; other states leave the position to
		// the head script.
		switch(HeadScr.CurrState){
			case PuzzleHeadFightScr.Staters.Idle: HeadScr.CurrPos = HeadPosHolder; break;
			case PuzzleHeadFightScr.Staters.Glitched: HeadScr.CurrPos = HeadPosHolder; break;
			case PuzzleHeadFightScr.Staters.Hurting: HeadScr.CurrPos = HeadPosHolder; break;
			case PuzzleHeadFightScr.Staters.InCombatIdle: HeadScr.CurrPos = HeadPosHolder; break;
			case PuzzleHeadFightScr.Staters.Shockwaving: HeadScr.CurrPos = new Vector3(HeadPosHolder.x, HeadScr.CurrPos.y, HeadPosHolder.z); break;
			case PuzzleHeadFightScr.Staters.Ending: HeadScr.CurrPos = HeadPosHolder; break;
		}
	}

	/// <summary>
	/// Offset pushes the point outward along z for Back0 and Back180, +x for Back90 and -x for
	/// Back270. Example: BackPos90 (8,0,0), offset 2, height 3 gives (10,3,0).
	/// </summary>
	Vector3 PosMakerM(PuzzlePositions Poster, float Offset){
		Vector3 Pos; Pos = new Vector3();
		switch(Poster){
			case PuzzlePositions.Back0: Pos = new Vector3(BackPos0.x, HeadHeights[CurrHeigh].ParamValue, BackPos0.z + Offset); break;
			case PuzzlePositions.Back90: Pos = new Vector3(BackPos90.x + Offset, HeadHeights[CurrHeigh].ParamValue, BackPos90.z); break;
			case PuzzlePositions.Back180: Pos = new Vector3(BackPos0.x, HeadHeights[CurrHeigh].ParamValue, BackPos0.z + Offset); break;
			case PuzzlePositions.Back270: Pos = new Vector3(BackPos270.x - Offset, HeadHeights[CurrHeigh].ParamValue, BackPos270.z); break;
		}
		return Pos;
	}

	void CheckIfAllArrivedM(){
		// Arrival is known only from the head script setting MoveState back to AtPos; then the
		// head snaps to the target and OverPos takes TargetPos.
		if(HeadScr.MoveState == MovingStaters.AtPos){HeadScr.CurrPos = HeadPosTarget; OverPos = TargetPos; UberMover = MovingStaters.AtPos;}
	}

	void PosBuilderM(){
		// A MaxZ of 0 is taken to mean PosHandler has no bounds yet, so building is retried every
		// frame until it changes.
		if(PosHandler.MaxZ != 0 && !BuildedPoosers){
			BackPos0 = new Vector3(PosHandler.MiddleX, 0, PosHandler.MaxZ);
			BackPos90 = new Vector3(PosHandler.MaxX, 0, PosHandler.MiddleZ);
			BackPos180 = new Vector3(PosHandler.MiddleX, 0, PosHandler.MinZ);
			BackPos270 = new Vector3(PosHandler.MinX, 0, PosHandler.MiddleZ);
			BuildedPoosers = true;
		}
	}

	/// <summary>
	/// Other scripts subtract memory here; values below zero are clamped back to 0 by the next
	/// regen call.
	/// </summary>
	public void ReduceMomory(float Consumer){CurrMemory -= Consumer;}
	public void MakeFloatVals(PuzzleFloatScr Floatsy, float MinToMake, float MaxToMake){}
	public void SpawnCrashFabsAtM(Vector3 Pooser){
		// Spawns four pooled crash effects at one point, turned 0, 90, 180 and 270 degrees about
		// the y axis.
		ObjectPool.Spawn<Component>(BigCrashFab, Pooser, Quaternion.Euler(0,0,0)); ObjectPool.Spawn<Component>(BigCrashFab, Pooser, Quaternion.Euler(0,90,0));
		ObjectPool.Spawn<Component>(BigCrashFab, Pooser, Quaternion.Euler(0,180,0)); ObjectPool.Spawn<Component>(BigCrashFab, Pooser, Quaternion.Euler(0,270,0));
	}
}
