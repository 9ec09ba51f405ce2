using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The head of the Ends man, the part the player fights (BossHealthPointsScript TheEndsMan sits
/// beside it). PuzzleFightManagerScr sets its state, slot (PooserState) and place (CurrPos,
/// MovingPos); the head stands at CurrPos, takes its facing from the manager, and reports MoveState
/// AtPos once CurrPos reaches MovingPos. Its own attack is the shockwave: it rises Values[1] over
/// Values[0] s, falls back over Values[2] s and lands with the crash effects at height Values[5].
/// Hurting lasts Values[3] s; Ending lasts Values[4] s and then Died is set, which the manager
/// waits for. Leaving a combat with it sets the manager's LeftFirstCombat. Anims holds one clip per
/// state, in the order of Staters.
/// </summary>
public class PuzzleHeadFightScr : MonoBehaviour {

	public enum Staters {Idle, InCombatIdle, Hurting, Glitched, Shockwaving, Ending}
	public Staters CurrState;

	public PuzzleFightManagerScr Manager;
	public PuzzleFightManagerScr.FacingDirections FacingDirection;
	public PuzzleFightManagerScr.MovingStaters MoveState;
	public PuzzleFightManagerScr.PuzzlePositions PooserState;
	public Vector3 MovingPos, CurrPos;
	public bool Died;
	public float MemoryCost;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

	private Explore_Movement Explorer;
	private tk2dSpriteAnimator Minator;
	private Staters LastState;
	private float StartTimeHolder, BaseHeigh;
	private bool FoughtOnce;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Start(){
		Minator = GetComponent<tk2dSpriteAnimator>();
		CurrPos = transform.position;
		LastState = CurrState;
	}

	void Update(){
		if(Explorer == null){Explorer = Trackingtong.ExploreFiller(Explorer);}
		else {
			// Every state is timed from the frame it was entered, whoever set it.
			if(CurrState != LastState){StartTimeHolder = Time.time; LastState = CurrState;}
			Manager.MakeFacingM(ref FacingDirection, PooserState);
			CombatLeavingM();
			switch(CurrState){
				case Staters.Idle: break;
				case Staters.InCombatIdle: if(Explorer.Over_State != Explore_Movement.Player_States.Fighting){CurrState = Staters.Glitched;} break;
				case Staters.Hurting:
					if(Time.time > StartTimeHolder + Values[3].ParamValue){
						if(Explorer.Over_State == Explore_Movement.Player_States.Fighting){CurrState = Staters.InCombatIdle;} else {CurrState = Staters.Glitched;}
					}
				break;
				case Staters.Glitched: break;
				case Staters.Shockwaving: ShockwavingM(); break;
				case Staters.Ending: if(Time.time > StartTimeHolder + Values[4].ParamValue){Died = true;} break;
			}
			Trackingtong.MakeAnimPlay(Minator, Anims[(int)CurrState].Text);
			if(MoveState == PuzzleFightManagerScr.MovingStaters.Moving && CurrPos == MovingPos){MoveState = PuzzleFightManagerScr.MovingStaters.AtPos;}
			transform.position = CurrPos;
		}
	}

	/// <summary>
	/// The first combat with the head cannot kill it (its HP stays at 1 or more); once the player has
	/// fought it and is out of combat again, the manager lets the next one do so.
	/// </summary>
	void CombatLeavingM(){
		if(!Manager.LeftFirstCombat && Manager.HeadHealthScr.CurrentHp < 1){Manager.HeadHealthScr.CurrentHp = 1;}
		if(CurrState == Staters.InCombatIdle && Explorer.Over_State == Explore_Movement.Player_States.Fighting){FoughtOnce = true;}
		if(FoughtOnce && !Manager.LeftFirstCombat && Explorer.Over_State != Explore_Movement.Player_States.Fighting){Manager.LeftFirstCombat = true;}
	}

	public void MakeShockwavingM(){
		if(CurrState == Staters.Idle){
			BaseHeigh = CurrPos.y;
			Manager.ReduceMomory(MemoryCost);
			CurrState = Staters.Shockwaving;
		}
	}

	void ShockwavingM(){
		// The manager keeps the head's x and z on its slot and leaves the height to it here.
		float Topped = StartTimeHolder + Values[0].ParamValue;
		float Landed = Topped + Values[2].ParamValue;
		if(Time.time <= Topped){CurrPos.y = Mathf.Lerp(BaseHeigh, BaseHeigh + Values[1].ParamValue, Mathf.InverseLerp(StartTimeHolder, Topped, Time.time));}
		else if(Time.time <= Landed){CurrPos.y = Mathf.Lerp(BaseHeigh + Values[1].ParamValue, BaseHeigh, Mathf.InverseLerp(Topped, Landed, Time.time));}
		else {
			CurrPos.y = BaseHeigh;
			Manager.SpawnCrashFabsAtM(new Vector3(CurrPos.x, Values[5].ParamValue, CurrPos.z));
			Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
			CurrState = Staters.Idle;
			// After landing the head may change slot.
			Manager.MoveManM();
		}
	}
}
