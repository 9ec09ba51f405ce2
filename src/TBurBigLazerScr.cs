using UnityEngine;

/// <summary>
/// The pooled shot of the big wall turret (MajorLazerScr) in the T-Bur fight. It flies along
/// MoveVect turned to RottVal on z, tosses the player it passes through, and on reaching T-Bur
/// hurts him (TburFightScr.MakeHurtM) and returns to the pool; a shot that hits nothing is
/// recycled after LifeTime seconds.
/// </summary>
public class TBurBigLazerScr : MonoBehaviour {

	public float RottVal;
	public Vector3 MoveVect;
	public float Speed, LifeTime, PushForce;
	public int Damage;
	private float MaxTime;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnTriggerEnter(Collider Detektor){
		if(Detektor.gameObject.tag == "Player"){
			Trackingtong.PlayerDamageAndToss(Detektor.gameObject, Damage, MoveVect, PushForce);
		} else if(Detektor.gameObject.GetComponent<TburFightScr>()){
			Detektor.gameObject.GetComponent<TburFightScr>().MakeHurtM();
			ObjectPool.Recycle(this);
		}
	}

	void OnEnable(){
		// MajorLazerScr writes each new aim on its LaserFab before spawning, which only a fresh
		// copy takes; a recycled shot reads it again from the nearest turret.
		MajorLazerScr[] Turrets = FindObjectsOfType<MajorLazerScr>();
		float Closest = -1f;
		for(int i = 0; i < Turrets.Length; i++){
			float Dist = Vector3.Distance(transform.position, Turrets[i].SpawnPointTrans.position);
			TBurBigLazerScr Fab = Turrets[i].LaserFab.GetComponent<TBurBigLazerScr>();
			if((Closest < 0 || Dist < Closest) && Fab != null){Closest = Dist; RottVal = Fab.RottVal; MoveVect = Fab.MoveVect;}
		}
		transform.rotation = Quaternion.Euler(0, 0, RottVal);
		MaxTime = Time.time + LifeTime;
	}

	void Update(){
		transform.position += MoveVect * Speed * Time.deltaTime;
		if(Time.time > MaxTime){ObjectPool.Recycle(this);}
	}
}
