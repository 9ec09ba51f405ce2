/*
 * Hurts the player repeatedly while in contact. A collision with the player starts a loop that
 * deals damage, waits WaitTime seconds and repeats while a target remains. The target is cleared
 * on collision exit, or when the player leaves the collider bounds padded by 0.3 units.
 */
using UnityEngine;
using System.Collections;

public class ContinousDamageHazard : MonoBehaviour {
	
	public int Damage;
	public float WaitTime;
	PlayerHeatlhScript HealthToHit;
	public bool Pushes;
	public Vector2 PushVect;
	public float PushForce;
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	IEnumerator DamagePoints(){
		if(Pushes){
			Vector3 ObjPos = HealthToHit.gameObject.transform.position;
			Vector3 OtherPos = transform.position;
			// Each push axis is signed away from the hazard's position; for example, a player left
			// of and above it is pushed by (-PushVect.x, +PushVect.y).
			Trackingtong.PlayerDamageAndToss(HealthToHit.gameObject, Damage, new Vector3(
				PushVect.x * (ObjPos.x > OtherPos.x ? 1:-1),
				PushVect.y * (ObjPos.y > OtherPos.y ? 1:-1), 0), PushForce);
				
		}
		else{
			HealthToHit.CurrentHealth -= Damage;
			Trackingtong.SoundPlayerDamageM();
		}
		yield return new WaitForSeconds(WaitTime);
		if(HealthToHit != null){
			// The loop continues only while a target is still set; clearing HealthToHit ends it
			// after the current wait.
			StartCoroutine(DamagePoints());
		}
	}
	
	void OnCollisionEnter(Collision Tracker){
		if(Tracker.gameObject.tag == "Player"){
			HealthToHit = Tracker.gameObject.GetComponent<PlayerHeatlhScript>();
			// Stopping first keeps a repeat contact from running two damage loops at once.
			StopAllCoroutines();
			StartCoroutine(DamagePoints());
		}
	}
	
	void OnCollisionExit(Collision Tracker){
		if(Tracker.gameObject.tag == "Player"){
			HealthToHit = null;
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(HealthToHit != null){
			if(!Trackingtong.IfObjectInBounds(HealthToHit.gameObject, GetComponent<BoxCollider>().bounds.min.x - 0.3f, GetComponent<BoxCollider>().bounds.max.x + 0.3f, GetComponent<BoxCollider>().bounds.min.y - 0.3f, GetComponent<BoxCollider>().bounds.max.y + 0.3f)){
				HealthToHit = null;
			}
		}
	}
}
