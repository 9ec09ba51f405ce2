using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The hat of the Ends man. PuzzleFightManagerScr starts its attacks and sets Idle, Glitched and
/// Ending. In both attacks the hat follows the player Values[2] above them at Values[1] speed for
/// Values[0] s: DieTracking drops one die (DieFab) at the end, BombTracking drops a bomb (BombFab)
/// every Values[3] s. Out of an attack it goes back to its place on the head at Values[4] speed.
/// Anims holds one clip per state, in the order of Staters.
/// </summary>
public class PuzzleHatFightScr : MonoBehaviour {

	public enum Staters {Idle, Glitched, Ending, DieTracking, BombTracking}
	public Staters CurrState;

	public PuzzleFightManagerScr Manager;
	public Component DieFab, BombFab;
	public float MemoryCost;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<StringsBuilder> Anims = new List<StringsBuilder>();

	private GameObject PlayerS;
	private tk2dSpriteAnimator Minator;
	private Vector3 HomePos;
	private float MaxTime, DropTime;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Start(){
		ObjectPool.CreatePool<Component>(DieFab); ObjectPool.CreatePool<Component>(BombFab);
		Minator = GetComponent<tk2dSpriteAnimator>();
		HomePos = transform.localPosition;
	}

	void Update(){
		if(PlayerS == null){Trackingtong.PlayerFindingMethod2(ref PlayerS);}
		else {
			switch(CurrState){
				case Staters.Idle: ReturnHomeM(); break;
				case Staters.Glitched: ReturnHomeM(); break;
				case Staters.Ending: ReturnHomeM(); break;
				case Staters.DieTracking:
					TrackingM();
					if(Time.time > MaxTime){ObjectPool.Spawn<Component>(DieFab, transform.position); CurrState = Staters.Idle;}
				break;
				case Staters.BombTracking:
					TrackingM();
					if(Time.time > DropTime){ObjectPool.Spawn<Component>(BombFab, transform.position); DropTime = Time.time + Values[3].ParamValue;}
					if(Time.time > MaxTime){CurrState = Staters.Idle;}
				break;
			}
			Trackingtong.MakeAnimPlay(Minator, Anims[(int)CurrState].Text);
		}
	}

	public void MakeDiceM(){
		if(CurrState == Staters.Idle){
			Manager.ReduceMomory(MemoryCost);
			MaxTime = Time.time + Values[0].ParamValue;
			CurrState = Staters.DieTracking;
		}
	}

	public void MakeBombingM(){
		if(CurrState == Staters.Idle){
			Manager.ReduceMomory(MemoryCost);
			MaxTime = Time.time + Values[0].ParamValue; DropTime = Time.time + Values[3].ParamValue;
			CurrState = Staters.BombTracking;
		}
	}

	void TrackingM(){
		transform.position = StepToM(transform.position, PlayerS.transform.position + (Vector3.up * Values[2].ParamValue), Values[1].ParamValue * Time.deltaTime);
	}

	void ReturnHomeM(){
		transform.localPosition = StepToM(transform.localPosition, HomePos, Values[4].ParamValue * Time.deltaTime);
	}

	/// <summary>
	/// One step of at most Step from From toward To, landing on To when it is that close.
	/// </summary>
	Vector3 StepToM(Vector3 From, Vector3 To, float Step){
		Vector3 Gap = To - From;
		if(Gap.magnitude <= Step){return To;}
		return From + (Gap.normalized * Step);
	}
}
