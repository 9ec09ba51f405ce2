using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// T-Bur himself in his fight, led by TBurFightManager. While the manager is Swinming he waits
/// Values[0] s (Idle), then tackles (Tackling) at Values[1] speed for at most Values[2] s toward
/// the player or one of the moving water switches, which his tackle presses. When the water is
/// gone (manager Grounded or Sliding) he lies on the floor at height Values[5] (Floored), sliding
/// toward the player at Values[3] speed while the manager is Sliding. A big laser shot hurts him
/// there (Hurting for Values[4] s), then he stays Damaged until the manager sends him back to the
/// water. Anims holds one clip per state, in the order of Staters.
/// </summary>
public class TburFightScr : MonoBehaviour {

	public enum Staters {Idle, Tackling, Floored, Hurting, Damaged}
	public Staters CurrState;

	public TBurFightManager Manager;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	public int Damage;
	public float PushForce;
	private Vector3 TackleTarget;
	private float MaxTime;
	private GameObject PlayerS;
	private tk2dSpriteAnimator Minator;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnCollisionEnter(Collision Detektor){PlayerHittingM(Detektor.gameObject);}
	void OnTriggerEnter(Collider Detektor){PlayerHittingM(Detektor.gameObject);}

	void PlayerHittingM(GameObject Hitted){
		if(CurrState == Staters.Tackling && Hitted.tag == "Player"){
			Trackingtong.PlayerDamageAndToss(Hitted, Damage, (Hitted.transform.position - transform.position).normalized, PushForce);
		}
	}

	void Start(){
		Minator = GetComponent<tk2dSpriteAnimator>();
		MaxTime = Time.time + Values[0].ParamValue;
		CurrState = Staters.Idle;
	}

	void Update(){
		if(PlayerS == null){Trackingtong.PlayerFindingMethod2(ref PlayerS);}
		else {
			ManagerFollowingM();
			Trackingtong.MakeAnimPlay(Minator, Anims[(int)CurrState].Text);
			switch(CurrState){
				case Staters.Idle: IdleM(); break;
				case Staters.Tackling: TacklingM(); break;
				case Staters.Floored: FlooredM(); break;
				case Staters.Hurting: if(Time.time > MaxTime){CurrState = Staters.Damaged;} break;
				case Staters.Damaged: break;
			}
		}
	}

	/// <summary>
	/// Called by the big laser when it reaches him; only a floored T-Bur can be hurt.
	/// </summary>
	public void MakeHurtM(){
		if(CurrState == Staters.Floored){MaxTime = Time.time + Values[4].ParamValue; CurrState = Staters.Hurting;}
	}

	void ManagerFollowingM(){
		bool WaterGone = Manager.CurrState == TBurFightManager.Staters.Grounded || Manager.CurrState == TBurFightManager.Staters.Sliding;
		if(WaterGone && (CurrState == Staters.Idle || CurrState == Staters.Tackling)){CurrState = Staters.Floored;}
		// Back in the water after a slide that ran out or after the damage wait.
		else if(Manager.CurrState == TBurFightManager.Staters.Swinming && (CurrState == Staters.Floored || CurrState == Staters.Damaged)){
			MaxTime = Time.time + Values[0].ParamValue; CurrState = Staters.Idle;
		}
	}

	void IdleM(){
		if(Manager.CurrState == TBurFightManager.Staters.Swinming && Time.time > MaxTime){
			TackleTarget = PlayerS.transform.position;
			// Half the tackles go for a moving water switch instead of the player.
			TBurFightWaterSwitch[] Switches = Manager.SwitchesAnchor.GetComponentsInChildren<TBurFightWaterSwitch>();
			if(Switches.Length > 0 && Trackingtong.RandomizerMethod(2, 0, 2000, 0) == 0){
				TackleTarget = Switches[Random.Range(0, Switches.Length)].transform.position;
			}
			TackleTarget.z = transform.position.z;
			MaxTime = Time.time + Values[2].ParamValue;
			CurrState = Staters.Tackling;
		}
	}

	void TacklingM(){
		transform.position = StepToM(transform.position, TackleTarget, Values[1].ParamValue * Time.deltaTime);
		if(transform.position == TackleTarget || Time.time > MaxTime){MaxTime = Time.time + Values[0].ParamValue; CurrState = Staters.Idle;}
	}

	void FlooredM(){
		Vector3 Floor = new Vector3(transform.position.x, Values[5].ParamValue, transform.position.z);
		if(Manager.CurrState == TBurFightManager.Staters.Sliding){Floor.x = PlayerS.transform.position.x;}
		transform.position = StepToM(transform.position, Floor, Values[3].ParamValue * Time.deltaTime);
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
