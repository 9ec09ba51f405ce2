using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One hand of the Ends man. PuzzleFightManagerScr starts its attacks and sets
/// Idle, Glitched and Ending; every attack ends in Idle, which the manager waits for. Out of an
/// attack the hand goes back to its place at Values[12] speed and puts its spheres away. Values:
/// rocket [0] aiming time, [1] speed, [2] longest flight; smash [3] height above the player, [4]
/// following time, [5] speed, [6] floor height, [7] rising time; shooting [8] shots of
/// MakeShootersM, [9] time between shots; beam [10] speed to BeamOffset, [11] beaming time.
/// Shots leave from ShootSphere (a ShootingPointSphere child) once it has grown; the beam comes
/// from BeamSphere (a BeamSpherePosHandler child, on one hand only). Anims holds one clip per
/// state, in the order of Staters. Hand goes to the manager's ShootingMakeFacingM, which does not
/// read it; no code names a value of Hands.
/// </summary>
public class PuzzleHandFightScr : MonoBehaviour {

	public enum Staters {Idle, Glitched, Ending, RocketPrepping, Rocketting, SmashPrepping, Smashing, SmashRising, ShootPrepping, Shooting, AfterShoot, MovingToBeam, BeamPrepping, Beaming}
	public enum Hands {}
	public Staters CurrState;
	public Hands Hand;
	public PuzzleFightManagerScr.FacingDirections FacingDirection;

	public PuzzleFightManagerScr Manager;
	public GameObject ShootSphere, BeamSphere;
	public Component ShotFab;
	public Vector3 BeamOffset;
	public float MemoryCost, PushForce;
	public int Damage;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<StringsBuilder> Anims = new List<StringsBuilder>();

	private PuzzleHeadFightScr HeadScr;
	private GameObject PlayerS;
	private tk2dSpriteAnimator Minator;
	private Vector3 HomePos, TargetPos;
	private float MaxTime;
	private int ShotsLeft;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnCollisionEnter(Collision Detektor){PlayerHittingM(Detektor.gameObject);}
	void OnTriggerEnter(Collider Detektor){PlayerHittingM(Detektor.gameObject);}

	void PlayerHittingM(GameObject Hitted){
		if((CurrState == Staters.Rocketting || CurrState == Staters.Smashing) && Hitted.tag == "Player"){
			Trackingtong.PlayerDamageAndToss(Hitted, Damage, (Hitted.transform.position - transform.position).normalized, PushForce);
		}
	}

	void Start(){
		ObjectPool.CreatePool<Component>(ShotFab);
		Minator = GetComponent<tk2dSpriteAnimator>();
		HeadScr = Manager.HeadObj.GetComponent<PuzzleHeadFightScr>();
		HomePos = transform.localPosition;
		ShootSphere.SetActive(false);
		if(BeamSphere != null){BeamSphere.GetComponent<BeamSpherePosHandler>().Beam.SetActive(false); BeamSphere.SetActive(false);}
	}

	void Update(){
		if(PlayerS == null){Trackingtong.PlayerFindingMethod2(ref PlayerS);}
		else {
			Manager.ShootingMakeFacingM(ref FacingDirection, HeadScr.PooserState, Hand);
			switch(CurrState){
				case Staters.Idle: ReturnHomeM(); SpheresAwayM(); break;
				case Staters.Glitched: ReturnHomeM(); SpheresAwayM(); break;
				case Staters.Ending: ReturnHomeM(); SpheresAwayM(); break;
				case Staters.RocketPrepping:
					TargetPos = PlayerS.transform.position;
					if(Time.time > MaxTime){MaxTime = Time.time + Values[2].ParamValue; CurrState = Staters.Rocketting;}
				break;
				case Staters.Rocketting: if(MoveToM(TargetPos, Values[1].ParamValue) || Time.time > MaxTime){CurrState = Staters.Idle;} break;
				case Staters.SmashPrepping:
					MoveToM(PlayerS.transform.position + (Vector3.up * Values[3].ParamValue), Values[5].ParamValue);
					if(Time.time > MaxTime){TargetPos = new Vector3(transform.position.x, Values[6].ParamValue, transform.position.z); CurrState = Staters.Smashing;}
				break;
				case Staters.Smashing:
					if(MoveToM(TargetPos, Values[5].ParamValue)){Manager.SpawnCrashFabsAtM(transform.position); MaxTime = Time.time + Values[7].ParamValue; CurrState = Staters.SmashRising;}
				break;
				case Staters.SmashRising: ReturnHomeM(); if(Time.time > MaxTime){CurrState = Staters.Idle;} break;
				case Staters.ShootPrepping:
					if(ShootSphere.GetComponent<ShootingPointSphere>().CurrState == ShootingPointSphere.Staters.Idling){MaxTime = Time.time; CurrState = Staters.Shooting;}
				break;
				case Staters.Shooting: ShootingM(); break;
				case Staters.AfterShoot: if(!ShootSphere.activeSelf){CurrState = Staters.Idle;} break;
				case Staters.MovingToBeam:
					transform.localPosition = StepToM(transform.localPosition, HomePos + BeamOffset, Values[10].ParamValue * Time.deltaTime);
					if(transform.localPosition == HomePos + BeamOffset){
						if(BeamSphere != null){BeamSphere.SetActive(true);}
						CurrState = Staters.BeamPrepping;
					}
				break;
				case Staters.BeamPrepping:
					// The hand without the sphere beams at once; the other waits for the sphere to
					// grow and switch its beam on.
					if(BeamSphere == null || BeamSphere.GetComponent<BeamSpherePosHandler>().CurrState == BeamSpherePosHandler.Staters.Idling){
						MaxTime = Time.time + Values[11].ParamValue; CurrState = Staters.Beaming;
					}
				break;
				case Staters.Beaming: if(Time.time > MaxTime){CurrState = Staters.Idle;} break;
			}
			Trackingtong.MakeAnimPlay(Minator, Anims[(int)CurrState].Text);
		}
	}

	public void MakeRocketM(){
		if(CurrState == Staters.Idle){Manager.ReduceMomory(MemoryCost); MaxTime = Time.time + Values[0].ParamValue; CurrState = Staters.RocketPrepping;}
	}

	public void MakeSmashingM(){
		if(CurrState == Staters.Idle){Manager.ReduceMomory(MemoryCost); MaxTime = Time.time + Values[4].ParamValue; CurrState = Staters.SmashPrepping;}
	}

	public void MakeShootersM(){MakeShootingM((int)Values[8].ParamValue);}

	public void MakeSingleShooterM(){MakeShootingM(1);}

	public void MakeBeamingM(){
		if(CurrState == Staters.Idle){Manager.ReduceMomory(MemoryCost); CurrState = Staters.MovingToBeam;}
	}

	void MakeShootingM(int Shots){
		if(CurrState == Staters.Idle){
			Manager.ReduceMomory(MemoryCost);
			ShotsLeft = Shots;
			ShootSphere.SetActive(true);
			CurrState = Staters.ShootPrepping;
		}
	}

	void ShootingM(){
		if(Time.time > MaxTime){
			Vector3 Aim = PlayerS.transform.position - ShootSphere.transform.position;
			ObjectPool.Spawn<Component>(ShotFab, ShootSphere.transform.position, Quaternion.LookRotation(Aim));
			ShotsLeft--;
			MaxTime = Time.time + Values[9].ParamValue;
			if(ShotsLeft <= 0){ShootSphere.GetComponent<ShootingPointSphere>().CurrState = ShootingPointSphere.Staters.Shrinking; CurrState = Staters.AfterShoot;}
		}
	}

	/// <summary>
	/// Also puts away a sphere left out when an attack is cut short by a glitch.
	/// </summary>
	void SpheresAwayM(){
		if(ShootSphere.activeSelf){ShootSphere.GetComponent<ShootingPointSphere>().CurrState = ShootingPointSphere.Staters.Shrinking;}
		if(BeamSphere != null && BeamSphere.activeSelf){
			BeamSphere.GetComponent<BeamSpherePosHandler>().Beam.SetActive(false);
			BeamSphere.GetComponent<BeamSpherePosHandler>().CurrState = BeamSpherePosHandler.Staters.Shrinking;
		}
	}

	bool MoveToM(Vector3 Target, float Speed){
		transform.position = StepToM(transform.position, Target, Speed * Time.deltaTime);
		return transform.position == Target;
	}

	void ReturnHomeM(){
		transform.localPosition = StepToM(transform.localPosition, HomePos, Values[12].ParamValue * Time.deltaTime);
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
