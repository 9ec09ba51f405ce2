/*
 * This is a pooled rock launched toward the player. OnEnable resets the Rigidbody, picks a random
 * sprite and scale, chooses a launch vector from PossibleVects mirrored toward the player, and
 * applies spin and an impulse. Each frame it turns on gravity after GravityTime, recycles itself
 * after LifeTime, and grants stamina once when it passes the player's X. On a trigger hit, a
 * countering player deflects it so it damages enemies and shields instead. A defending player
 * loses shield durability. Otherwise the player is damaged if their battle state is one of
 * HitAreas.
 */
using UnityEngine;

public class AntRoverRockScr : MonoBehaviour {
	public int Damage;
	public float StaminaRecovery;
	private tk2dSprite Spritter;
	public string SpriteName1, SpriteName2;
	public float Speed, LifeTime, GravityTime, MinTorquer, MaxTorquer;

	private float BirthTime;
	public Vector3 MoveVector, MinSizer, MaxSizer;
	
	public Vector3[] PossibleVects;
	
	public AudioClip ImpactSound, DeflectingSound;
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	
	public enum Agressions {
		HittingPlayer, HittingEnemy
	}
	public Agressions Hitting;
	public Explore_Movement.PlayerBattleStates[] HitAreas;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	public Component BreakingParticler;
	
	public enum Directions {
		GoingLeft, GoingRight
	}
	public Directions GoingWhere;
	private bool FeededPlayer;
	private int VectChooser;
	void OnTriggerEnter(Collider CollDetekt){
		switch (Hitting) {
		case Agressions.HittingPlayer:
			if (CollDetekt.gameObject == PlayerS) {
				PlayerDamagerM();
			}
			break;
		case Agressions.HittingEnemy:
			if (CollDetekt.gameObject.tag == "Enemy") {
				// Any Enemy-tagged object breaks the rock, but damage is dealt only when it has
				// EnemyHealthPointsScript, through the player's DeflectedProjectileDamagerM.
				if (CollDetekt.gameObject.GetComponent<EnemyHealthPointsScript>()) {
					Explorer.DeflectedProjectileDamagerM(CollDetekt.gameObject, Damage, transform.position);
				}
				KillTheRockM();
			}
			if (CollDetekt.gameObject.tag == "Shield") {
				if (CollDetekt.gameObject.GetComponent<ShieldScript>()) {
					CollDetekt.gameObject.GetComponent<ShieldScript>().Hp -= Damage;
				}
				KillTheRockM();
			}
			break;
		}
	}
	void OnCollisionEnter(Collision CollDetekt){
		// A solid collision damages the player whatever their state or HitAreas, and recycles the
		// rock without particles or sound.
		if (CollDetekt.gameObject == PlayerS) {
			PlayerHeatlhScript PlayerHp = PlayerS.GetComponent<PlayerHeatlhScript>();
			PlayerHp.CurrentHealth -= Damage;
			Explore_Movement PlayerStater = PlayerS.GetComponent<Explore_Movement>();
			if (PlayerStater.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged) {
				PlayerStater.Fight_States = Explore_Movement.Fighting_States.Hurting;
				PlayerStater.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
			}
			ObjectPool.Recycle<AntRoverRockScr>(this);
		} 
	}
	void OnEnable () {
		// The rock is reset to target the player, because a deflected rock was recycled while set
		// to HittingEnemy.
		Hitting = Agressions.HittingPlayer;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().useGravity = false;
		MoveVector = Vector3.zero;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		GetComponent<Rigidbody>().drag = 0f;
		 
		// Explorer being null marks the first enable: the particle pool, sprite and player
		// references are set up only then.
		if (Explorer == null) {
			ObjectPool.CreatePool<Component>(BreakingParticler);
			Spritter = GetComponent<tk2dSprite>();
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		
		// Integer Random.Range excludes its upper bound, giving 0 to 999, so each sprite has an
		// even chance.
		if (Random.Range(0, 1000) < 500) {
			Spritter.SetSprite(SpriteName1);
		} else {
			Spritter.SetSprite(SpriteName2);
		}
		transform.localScale = new Vector3(Random.Range(MinSizer.x, MaxSizer.x),
										   Random.Range(MinSizer.y, MaxSizer.y),
										   Random.Range(MinSizer.z, MaxSizer.z));
		
		// The upper bound is excluded here too, so VectChooser runs from 0 to Length - 2; with
		// five vectors it is 0 to 3.
		VectChooser = Random.Range(0, PossibleVects.Length - 1);
		
		HitAreas = new Explore_Movement.PlayerBattleStates[2];
		// Vectors 0 and 2 hit Ducking or Grounded players; every other vector hits Airborne or
		// Grounded players.
		if (VectChooser == 0 || VectChooser == 2){
			HitAreas[0] = Explore_Movement.PlayerBattleStates.Ducking;
			HitAreas[1] = Explore_Movement.PlayerBattleStates.Grounded;
		} else if (VectChooser == 1 || VectChooser == 4) {
			HitAreas[0] = Explore_Movement.PlayerBattleStates.Airborne;
			HitAreas[1] = Explore_Movement.PlayerBattleStates.Grounded;
		} else {
			HitAreas[0] = Explore_Movement.PlayerBattleStates.Airborne;
			HitAreas[1] = Explore_Movement.PlayerBattleStates.Grounded;
		}
		
		// The X component is negated when the rock is right of the player: an entry X of 3 fired
		// from X 10 at a player at X 4 becomes -3.
		MoveVector = new Vector3((transform.position.x > PlayerS.transform.position.x?-PossibleVects[VectChooser].x:PossibleVects[VectChooser].x),
								  PossibleVects[VectChooser].y,
								  PossibleVects[VectChooser].z);
		// GoingWhere is fixed here and decides which crossing of the player's X counts for
		// stamina.
		if (MoveVector.x > 0) {
			GoingWhere = Directions.GoingRight;
		} else {
			GoingWhere = Directions.GoingLeft;
		}
		
		FeededPlayer = false;
		BirthTime = Time.time;
		
		// The spin sign follows the same side test as the launch direction.
		GetComponent<Rigidbody>().AddTorque(Random.Range(MinTorquer, MaxTorquer)*new Vector3(0f, 0f, (transform.position.x > PlayerS.transform.position.x ?1f:-1f)), ForceMode.Impulse);
		GetComponent<Rigidbody>().AddForce(Speed*(MoveVector), ForceMode.Impulse);
	}
	void Update () {
		SlingStoneM();
		StaminaFeederM();
	}
	void StaminaFeederM(){
		// The stamina reward is given once, on the first frame the rock is past the player's X in
		// its direction of travel.
		if (!FeededPlayer) {
			bool FeedNow = false;
			switch (GoingWhere) {
			case Directions.GoingLeft:
				if (transform.position.x < PlayerS.transform.position.x) {
					FeedNow = true;
				}
				break;
			case Directions.GoingRight:
				if (transform.position.x > PlayerS.transform.position.x) {
					FeedNow = true;
				}
				break;
			}
			if (FeedNow) {
				AttackMissPlayerStaminaRegenM();
				FeededPlayer = true;
			}
		}
	}
	void SlingStoneM(){
		// Both timers count from BirthTime, which a deflection resets, so gravity and lifetime
		// start again after a counter.
		if (BirthTime + GravityTime < Time.time) {
			if (GetComponent<Rigidbody>().useGravity == false) {
				GetComponent<Rigidbody>().useGravity = true;
			}
		}
		if (BirthTime + LifeTime < Time.time) {
			ObjectPool.Recycle<AntRoverRockScr>(this);
		}
	}
	void PlayerDamagerM(){
		// A player who is not fighting just breaks the rock and takes no damage.
		if (Explorer.Over_State != Explore_Movement.Player_States.Fighting) {
			KillTheRockM();
		} else {
			if (Explorer.Countering){
				Hitting = Agressions.HittingEnemy;
				// The deflection clears all motion, then relaunches with the same vector mirrored
				// away from the player, re-arming the gravity delay.
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				GetComponent<Rigidbody>().useGravity = false;
				MoveVector = Vector3.zero;
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
				GetComponent<Rigidbody>().drag = 0f;
				MoveVector = new Vector3((transform.position.x > PlayerS.transform.position.x?PossibleVects[VectChooser].x:-PossibleVects[VectChooser].x),
										  PossibleVects[VectChooser].y,
										  PossibleVects[VectChooser].z);
				BirthTime = Time.time;
				GetComponent<Rigidbody>().AddTorque(Random.Range(MinTorquer, MaxTorquer)*new Vector3(0f, 0f, (transform.position.x > PlayerS.transform.position.x ?-1f:1f)), ForceMode.Impulse);
				GetComponent<Rigidbody>().AddForce(Speed*(MoveVector), ForceMode.Impulse);
				Trackingtong.PlayOneShotOnSecondary(DeflectingSound);
			} else {
				if (!Explorer.Defending) {
					// Damage applies only when the player's current battle state matches one of
					// the two HitAreas; otherwise the rock flies through.
					foreach (Explore_Movement.PlayerBattleStates St in HitAreas){
						if (Explorer.CurrBattleState == St) {
							PlayerHeatlhScript PlayerHp = PlayerS.GetComponent<PlayerHeatlhScript>();
							PlayerHp.CurrentHealth -= Damage;
							if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged) {
								Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting;
								Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
							}
							KillTheRockM();
						}
					}
				} else {
					ShieldDamagingM(Damage);
				}
			}
		}
	}
	void ShieldDamagingM(int Damager){
		PlayerShieldScr Piercer = PlayerS.GetComponentInChildren<PlayerShieldScr>();
		Piercer.ShieldDuability -= Damager;
		// The player's ninth character sound, index 8, plays as the shield is struck.
		Trackingtong.PlayOneShotOnSecondary(PlayerS.GetComponent<Explore_Movement>().CharacterSounds[8].Clip);
		KillTheRockM();
	}
	void KillTheRockM(){
		// Breaking spawns the particle effect and impact sound before the rock returns to the
		// pool.
		ObjectPool.Spawn<Component>(BreakingParticler, transform.position, transform.rotation);
		Trackingtong.PlayOneShotOnSecondary(ImpactSound);
		ObjectPool.Recycle<AntRoverRockScr>(this);
	}
	void AttackMissPlayerStaminaRegenM(){
		PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRecovery);
	}
}
