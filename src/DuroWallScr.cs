/*
 * Drives one pooled wall through a rise, hold, and push cycle. OnEnable resets health, collider,
 * physics constraints and state on each activation, and Update dispatches on CurrState. While
 * Rising, the wall climbs until it reaches a height relative to the enemy the player is fighting.
 * It then holds with its collider on and can be damaged through HurtTheWall. An outside call to
 * MakePrePushingM starts a timed countdown, after which the wall is launched sideways and
 * collisions hurt the player or their shield. DestroyTheWallM spawns pooled rock and sound prefabs
 * and deactivates the object so the pool can reuse it.
 */
using System.Collections.Generic;
using UnityEngine;

public class DuroWallScr : MonoBehaviour {

	public enum WallSides{
		LeftSide, RightSide
	}
	public enum Staters{
		Rising, Holding, Pushing, Done, PrePushing
	}
	/// <summary>
	/// Indices used by the code: 0 plays on enable; 1 plays on reaching hold height and when health
	/// is above 66% of the health midpoint; 2 plays on hurt; 3 plays at middle health; 4 plays at
	/// low health.
	/// </summary>
	public List<StringsBuilder> Anims =  new List<StringsBuilder>();
	/// <summary>
	/// Indices used by the code: 0 is the push time, 1 is the pre-push start time, 2 is refreshed
	/// to Time.time each frame in Holding and PrePushing, 3 is the rising speed, 4 is the stop
	/// height above the enemy, 5 is the push speed, 6 is the delay before pushing, and 7 is a
	/// distance past the player.
	/// </summary>
	public List<FloatsBuilder> Values =  new List<FloatsBuilder>();
	private tk2dSprite Spritter;
	private tk2dSpriteAnimator Minator;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	[SerializeField]
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	public int DamageableLayer;
	public int PlayerDamagingLayer, EnemyDamagingLayer;
	public int Damage;
	public float StaminaOnMiss;
	public int MinHealth, MaxHealth;
	public int Health;
	public Component RockFabs1, RockFabs2, RockFabs3, SoundFab;
	/// <summary>
	/// Becomes true once a pushed wall has passed the player's x, and only then can the wall damage
	/// enemies it hits.
	/// </summary>
	public bool OverShot;
	public WallSides Side;
	public Staters CurrState;







	/// <summary>
	/// Collisions are ignored unless the wall is being pushed. A wall hitting another DuroWallScr
	/// is destroyed, so two walls that meet break each other.
	/// </summary>
	private void OnCollisionEnter(Collision Detektor){
		if (CurrState == Staters.Pushing) {
			if (Detektor.gameObject.tag == "Player") {
				HitThePlayerM ();
			} else {
				if(OverShot){
					if (Detektor.gameObject.GetComponent<EnemyHealthPointsScript>()) {
						EnemyHealthPointsScript Enem = Detektor.gameObject.GetComponent<EnemyHealthPointsScript> ();
						Enem.HP -= Damage;
						Enem.MakeThemHurtM ();
						DestroyTheWallM ();
					}
				}
				if (Detektor.gameObject.GetComponent<DuroWallScr> ()) {
						DestroyTheWallM ();
				}
			}
		}
	}

	/// <summary>
	/// A defending player takes the hit on the shield only when the hit counts as frontal; in every
	/// case the wall is destroyed afterwards.
	/// </summary>
	private void HitThePlayerM(){
		if (Explorer.Defending) {
			bool Frontaler = false;
			DetectFrontalHitM (ref Frontaler);
			if (Frontaler) {
				DamageTheShieldM ();
			} else {
				DamageThePlayerM ();
			}
		} else {
			DamageThePlayerM ();
		}
		DestroyTheWallM ();
	}
	/// <summary>
	/// This method only ever sets the flag to true, so the caller must pass in false. A left wall
	/// counts as frontal when Explorer.EnemyLeft or Explorer.left is set, and a right wall when
	/// EnemyRight or right is set.
	/// </summary>
	private void DetectFrontalHitM(ref bool Frontaler){
		switch (Side) {
		case WallSides.LeftSide:
			if (Explorer.EnemyLeft || Explorer.left) {
				Frontaler = true;
			}
			break;

		case WallSides.RightSide:
			if (Explorer.EnemyRight || Explorer.right) {
				Frontaler = true;
			}
			break;
		}
	}
	private void DamageTheShieldM(){
		Trackingtong.CheckIfWasTryingToParryUnParryableM (Explorer);
		Explorer. Shielder.ShieldDuability -= Damage;
	}
	private void DamageThePlayerM(){
		PlayerHeatlhScript PlayerS_OW_Script = PlayerS.GetComponent<PlayerHeatlhScript> ();
		PlayerS_OW_Script.CurrentHealth -= Damage; 
		// The fight state is switched only when the player is not already Damaged, so a second hit
		// subtracts health without restarting the hurt state.
		if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged) {
			Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting;
			Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
		}
	}







	/// <summary>
	/// The one-time setup is guarded by the cached animator, so pools and references are created
	/// only on the first activation. The code after the guard resets the wall on every reuse.
	/// </summary>
	private void OnEnable(){
		if (Minator == null) {
			Spritter = GetComponent<tk2dSprite> ();
			PlayerS = GameObject.FindGameObjectWithTag ("Player");
			Explorer = PlayerS.GetComponent<Explore_Movement> ();
			if (Side == WallSides.LeftSide) {
				Spritter.FlipX = true;
			}
			ObjectPool.CreatePool (RockFabs1);
			ObjectPool.CreatePool (RockFabs2);
			ObjectPool.CreatePool (RockFabs3);
			ObjectPool.CreatePool (SoundFab);
			Minator = GetComponent<tk2dSpriteAnimator> ();
		}
		// The int overload of Random.Range excludes its maximum, so MinHealth 10 and MaxHealth 20
		// gives a health value from 10 to 19.
		Health = UnityEngine.Random.Range (MinHealth, MaxHealth);
		OverShot = false;
		// The collider stays off during Rising and is enabled only when the wall reaches its hold
		// height.
		GetComponent<Collider> ().enabled = false;
		GetComponent<Collider> ().isTrigger = false;
		Minator.Play (Anims [0].Text);
		// Only Y movement is left free, so the rising velocity set in RisingM moves the wall
		// straight up.
		GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		CurrState = Staters.Rising;
	}
	private void Update(){
		switch (CurrState) {
		case Staters.Rising:
			RisingM ();
			break;
		
		case Staters.Holding:
			HoldingM ();
			// Keeps Values[2] at the current time, so that MakePrePushingM can copy it as the
			// moment the push countdown starts.
			Values [2].ParamValue = Time.time;
			break;

		case Staters.PrePushing:
			Values [2].ParamValue = Time.time;
			PrePushingM ();
			break;

		case Staters.Pushing:
			PushingDestroyM ();
			break;
		}
	}












	/// <summary>
	/// The collider is disabled first so that no further collisions reach OnCollisionEnter. The
	/// three rock pieces are spawned at the wall's x and z, with heights taken at random from the
	/// collider's bounds.
	/// </summary>
	public void DestroyTheWallM(){
		GetComponent<Collider> ().enabled = false;
		ObjectPool.Spawn (SoundFab, transform.position);
		ObjectPool.Spawn (RockFabs1, new Vector3(transform.position.x, Random.Range(GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y), transform.position.z));
		ObjectPool.Spawn (RockFabs2, new Vector3(transform.position.x, Random.Range(GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y), transform.position.z));
		ObjectPool.Spawn (RockFabs3, new Vector3(transform.position.x, Random.Range(GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y), transform.position.z));
		gameObject.SetActive (false);
	}
	/// <summary>
	/// A left wall moves toward +x, so it has passed the player once its x exceeds the player's x.
	/// A right wall has passed once its x is below the player's.
	/// </summary>
	private void PushingDestroyM(){
		Vector3 WallPos = transform.position;
		Vector3 PlayerPos = PlayerS.transform.position;
		if (Side == WallSides.LeftSide) {
			if (WallPos.x > PlayerPos.x) {
				OverShotDetectM ();
			}
			if (OverShot) {
				if (WallPos.x > PlayerPos.x + Values [7].ParamValue) {
					OverShotDetectM ();
				}
			}
		}else{
			if (WallPos.x < PlayerPos.x) {
				OverShotDetectM ();
			}
			if (OverShot) {
				if (WallPos.x < PlayerPos.x - Values [7].ParamValue) {
					OverShotDetectM ();
				}
			}
		}
	}
	/// <summary>
	/// Guarded by OverShot, so the layer change and the stamina refund happen once per push.
	/// </summary>
	private void OverShotDetectM(){
		if (!OverShot) {
			gameObject.layer = EnemyDamagingLayer;
			PlayerS.GetComponent<PlayerStaminaManagerScr> ().MakeChunkAddingM (StaminaOnMiss);
			OverShot = true;
		}
	}
	/// <summary>
	/// Fires once Values[2], the current time, is past Values[0]. The wall then frees X, locks Y
	/// and moves at Values[5] toward the other side. For example, a speed of 8 gives a velocity of
	/// (8,0,0) for a left wall and (-8,0,0) for a right wall. The sound comes from Sounds[1] on the
	/// parent ElDuroWallsManagerFabScr.
	/// </summary>
	private void PrePushingM(){
		if (Values [2].ParamValue > Values [0].ParamValue) {
			Trackingtong.TrySinglePlayOnObjtOrSecond (gameObject, GetComponentInParent<ElDuroWallsManagerFabScr> ().Sounds [1].Clip);
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
			if (Side == WallSides.LeftSide) {
				GetComponent<Rigidbody> ().velocity = new Vector3 (Values [5].ParamValue, 0, 0);
			} else {
				GetComponent<Rigidbody> ().velocity = new Vector3 (-Values [5].ParamValue, 0, 0);
			}
			gameObject.layer = PlayerDamagingLayer;
			CurrState = Staters.Pushing;
		}
	}
	/// <summary>
	/// While a non-hold animation such as the hurt clip is playing, this registers
	/// DamageAnimDelgator so that the next idle clip is chosen when that animation completes.
	/// </summary>
	private void HoldingM(){
		if (!Minator.IsPlaying (Anims [1].Text)) {
			Minator.AnimationCompleted = DamageAnimDelgator;
		}
	}

	/// <summary>
	/// Only health and visuals change here. Destruction is decided later in DamageAnimDelgator,
	/// after the hurt animation finishes.
	/// </summary>
	public void HurtTheWall(int damage){
		Health -= damage;
		Minator.Play (Anims [2].Text);
		Trackingtong.MakeShieldNumbers (gameObject, damage.ToString());
	}

	/// <summary>
	/// The thresholds are relative to the midpoint of MinHealth and MaxHealth. With Min 10 and Max
	/// 20 the midpoint is 15, so the cut-offs are 4.95 and 9.9. A health of 3 then plays Anims[4],
	/// 7 plays Anims[3], and 12 plays Anims[1].
	/// </summary>
	private void DamageAnimDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper){
		if (Health <= 0) {
			DestroyTheWallM ();
		} else {
			float Middle = Mathf.Lerp (MinHealth, MaxHealth, 0.5f);
			if (Health > 0 && Health <= Middle * 0.33f) {
				Minator.Play (Anims [4].Text);
			} else if (Health > Middle * 0.33f && Health <= Middle * 0.66f) {
				Minator.Play (Anims [3].Text);
			} else if (Health > Middle * 0.66f) {
				Minator.Play (Anims [1].Text);
			}
		}
	}
	/// <summary>
	/// Sets the push time to the last recorded time plus Values[6]. For example, a time of 50 and
	/// Values[6] of 1.5 gives a push at 51.5.
	/// </summary>
	public void MakePrePushingM(){
		Values [1].ParamValue = Values [2].ParamValue;
		Values [0].ParamValue = Values [1].ParamValue + Values [6].ParamValue;
		CurrState = Staters.PrePushing;
	}

	/// <summary>
	/// Each frame the upward velocity is set again until the wall's y reaches the touched enemy's y
	/// plus Values[4]. At that point the wall freezes, becomes damageable and enters Holding.
	/// </summary>
	private void RisingM(){
		if (Explorer.Over_State == Explore_Movement.Player_States.Fighting) {
			if (transform.position.y >= Explorer.TouchedEnemy.transform.position.y + Values [4].ParamValue) {
				GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
				GetComponent<Rigidbody> ().velocity = Vector3.zero;
				Minator.Play (Anims [1].Text);
				gameObject.layer = DamageableLayer;
				GetComponent<Collider> ().enabled = true;
				CurrState = Staters.Holding;
			} else {
				GetComponent<Rigidbody> ().velocity = new Vector3 (0, Values [3].ParamValue, 0);
			}
		} else {
			// CAASO of the Exploring State, or enemy ded, then destroy it
			DestroyTheWallM();
		}
	}
}
