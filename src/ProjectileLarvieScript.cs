/*
 * Drives a pooled projectile that lives for a random time and explodes once per enable. On enable
 * it rolls its lifetime and a bounce count tied to the boss's health, and a Directed shot aims at
 * the player, about half the time leading the player's motion. Floors and platforms bounce it
 * while bounces remain. A player, a fuzzy larvie, running out of bounces or running out of
 * lifetime makes it explode, damaging and tossing one player in range. When the explosion
 * animation completes, a timer starts that recycles the object to the pool.
 */
using UnityEngine;
using System.Collections;

public class ProjectileLarvieScript : MonoBehaviour {
	MoothQueenFightManager MothManager;
	
	public enum MissileType{Directed, RandomMiss};
	
	public float DeathTime;
	public float MinLifeTime;
	public float MaxLifeTime;
	public float ExplosionRadio;
	public float ExplosionPrower;
	public float ExplosionUpLift;
	public float ExplosionDelay;		
	public float DisappTime;							
	
	public float Speed;
	public float OffsetX;
	public float OffsetY;
	
	public int BouncesLeft;
	public int MinBounces;
	public int MaxBounces;
	public int BounceFraction;
	public int ExplosionDamage;
	
	tk2dSpriteAnimator Animals;
	public MissileType ProjectileType;
	
	public AudioClip ExplosionSound;
	
	/// <summary>
	/// Keeps damage, sound and animation to one explosion per enable; OnEnable clears it for reuse.
	/// </summary>
	bool MasterExploder = false;
	
	/// <summary>
	/// Unit travel direction; Speed scales it into velocity and BounceM reflects it.
	/// </summary>
	Vector3 ShotVector = Vector3.zero;
	
	void OnCollisionEnter(Collision Triggertor){
		if (Triggertor.gameObject.tag == "Player") {
			ExplodeM();
		} else if(Triggertor.gameObject.tag == "Floor" || Triggertor.gameObject.tag == "Platform"){
			if (BouncesLeft <= 0) {
				ExplodeM ();
			} else {
				BounceM (Triggertor.contacts [0]);
			}//Ifs;
		} else if (Triggertor.gameObject.GetComponent<FuzzyLarvieScr> ()) {
			ExplodeM ();
			// Detonates the other larvie as well.
			Triggertor.gameObject.GetComponent<FuzzyLarvieScr> ().ExplodeMeM ();
		}//If;
	}//OnCollisionEnter;
	
	IEnumerator PlayerRestore(GameObject Player) {
		yield return new WaitForSeconds (0.3f);
		// Puts the tossed player back into Exploring 0.3 seconds after the hit.
		Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
	}//Enumerators;
	
	bool ExplodeM(){
		bool TempBoolShot = false;
		// These two steps run on every call, so Update's repeated calls after the lifetime keep
		// the spent projectile still.
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
		ShotVector = Vector3.zero;
		if(MasterExploder == false){
			Collider[] Cols = Physics.OverlapSphere(transform.position, ExplosionRadio);//SphereCollider;
			// Because of the break, only the first player collider inside the radius is hurt and
			// tossed.
			for(int i=0; i<Cols.Length; i++){
				if( Cols[i].tag == "Player"){
					GameObject SomePlayer = Cols[i].gameObject;
					SomePlayer.gameObject.GetComponent<PlayerHeatlhScript>().CurrentHealth = 
						SomePlayer.gameObject.GetComponent<PlayerHeatlhScript>().CurrentHealth-ExplosionDamage;
					
					// Closes an open dialog before the player is tossed.
					if(SomePlayer.gameObject.GetComponent<DialogScript>().enabled == true){
						SomePlayer.gameObject.GetComponent<DialogIconScript>().enabled = false;
						SomePlayer.gameObject.GetComponent<DialogBoxScript>().enabled = false;
						SomePlayer.gameObject.GetComponent<DialogScript>().enabled = false;
					}//Ifs;
					
					SomePlayer.gameObject.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
					SomePlayer.GetComponent<Rigidbody>().AddExplosionForce(ExplosionPrower, this.transform.position, ExplosionRadio, ExplosionUpLift, ForceMode.Impulse);
					StartCoroutine(PlayerRestore (SomePlayer.gameObject));
					
					TempBoolShot = true;
					
					break;//Colider selection;
				}//Ifs;
			}//Fors;
			GetComponent<AudioSource>().PlayOneShot(ExplosionSound);
			Animals.Play("Larvie Boom");//DeathExplosion;
			MasterExploder = true;
		}//Ifs;
		return TempBoolShot;
	}//Explosi;
	
	void BounceM(ContactPoint Pointer){
		//Larvies bounce Counter
		BouncesLeft--;
		//Stops velocity on impact;
		GetComponent<Rigidbody> ().velocity = Vector3.zero;
		//Save the velocity
		Vector3 Preshot = ShotVector;
		//Resest the current vector
		ShotVector = Vector3.zero;
		
		// E.g. direction (0.71,-0.71,0) meeting a floor normal of (0,1,0) becomes (0.71,0.71,0).
		// Velocity was zeroed first, so VelocityChange leaves it moving at exactly Speed.
		ShotVector = Vector3.Reflect (Preshot, Pointer.normal);
		
		GetComponent<Rigidbody> ().AddForce (ShotVector * Speed, ForceMode.VelocityChange);
	}//BounceM;
	
	IEnumerator DispairerTime(){
		yield return new WaitForSeconds(DisappTime);
		ObjectPool.Recycle<ProjectileLarvieScript>(this);
	}//DispairerTime;
	/// <summary>
	/// The clip is not checked, so any completion on the animator starts the recycle countdown.
	/// </summary>
	void ExplosionAnimationCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip){
		StartCoroutine (DispairerTime());
	}//AnimationCompleteCall;
	void OnEnable () {
		MasterExploder = false;
		if(MothManager == null){
			MothManager = GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>()as MoothQueenFightManager;
		}//Ifs;
		
		if(Animals == null){
			Animals = GetComponent<tk2dSpriteAnimator>()as tk2dSpriteAnimator;
		}//Ifs;
		// Update explodes the projectile once Time.time passes this.
		DeathTime = Time.time+Random.Range (MinLifeTime, MaxLifeTime);
		BossHealthPointsScript TempScr = MothManager.FlyingQueen.GetComponent<BossHealthPointsScript>()as BossHealthPointsScript;
		// Bounces only after the boss has lost at least MaxHp/BounceFraction. E.g. with MaxHp 100
		// and BounceFraction 4, CurrentHp must be 75 or less. The integer Random.Range excludes
		// MaxBounces.
		if(TempScr.CurrentHp <= TempScr.MaxHp-TempScr.MaxHp/BounceFraction){
			BouncesLeft = Random.Range(MinBounces, MaxBounces);
		} else {
			BouncesLeft = 0;
		}//Ifs;
		if (ProjectileType == MissileType.Directed) {
			GameObject ExploreTarget = GameObject.Find ("Main Character(Clone)");
			Explore_Movement ExploreScrip = ExploreTarget.GetComponent<Explore_Movement> () as Explore_Movement;
			// Rolls 0 to 9999, so 5001 of 10000 results lead the target.
			if(Random.Range (0, 10000) <= 5000){
				Vector3 offset = ExploreTarget.transform.position - transform.position;
				// InverseLerp gives the 0 to 1 fraction of full run speed in the facing direction,
				// and the sign restores that side. E.g. speed 6 facing left with x velocity -3
				// gives 0.5 × -1 × OffsetX.
				float OfX = (Mathf.InverseLerp (0, ExploreScrip.Movement_Speed * (ExploreScrip.right ? 1 : -1), ExploreScrip.MovementVector.x)
				                    * (ExploreScrip.right ? 1 : -1) )* OffsetX;
				// With ground below, both ends of the range are 0 and InverseLerp returns 0, so
				// there is no vertical lead. In the air the lead scales with vertical speed
				// against Values[54], signed by whether CurAir has reached PreAir.
				float OfY = (Mathf.InverseLerp (0, ExploreScrip.Values[54].ParamValue * (ExploreScrip.GroundBelow ? 0f : ExploreScrip.CurAir>= ExploreScrip.PreAir ? 1f : -1f), ExploreScrip.MovementVector.y)
				                    * (ExploreScrip.CurAir>= ExploreScrip.PreAir ? 1 : -1) )* OffsetY;
				offset = new Vector3 (offset.x + OfX, offset.y + OfY, offset.z);
				ShotVector = offset.normalized;
			} else {
				ShotVector = ((ExploreTarget.transform.position - transform.position).normalized);
			}//Ifs;
		}//Ifs;
		GetComponent<Rigidbody> ().velocity = ShotVector * Speed;
	}//OnEnable;

	// Update is called once per frame
	void Update () {
		//Stupid ass ticker;
		if(Time.time > DeathTime){
			ExplodeM ();
		}//Ifs;
		// Reassigned every frame, so the handler is in place before the explosion animation ends.
		Animals.AnimationCompleted = ExplosionAnimationCompleteDelegate;
	}//Update;
}//Class;
