/*
 * Carries the player along world +x at MoveSpeed per second while the trigger reports the player
 * inside and the parent PlatformScript says the player is on it. The player object is taken from
 * that platform's Checker the first time it is set. The sound methods loop or stop BeltSound on
 * every child AudioSource.
 */
using UnityEngine;

public class ConveyorBeltMoverScr : MonoBehaviour {

	GameObject PlayerS;
	PlatformScript Platter;
	public float MoveSpeed;
	public AudioClip BeltSound;
	public bool PlayerHere;
	
	void OnTriggerEnter(Collider Detektor){
		if(Detektor.gameObject.tag == "Player"){
			if(PlayerHere == false){
				PlayerHere = true;
			}
		}
	}
	/// <summary>
	/// Stay also sets the flag, so a player already inside when OnEnable cleared it is detected
	/// again.
	/// </summary>
	void OnTriggerStay(Collider Detektor){
		if(Detektor.gameObject.tag == "Player"){
			if(PlayerHere == false){
				PlayerHere = true;
			}
		}
	}
	
	void OnTriggerExit(Collider Detektor){
		if(Detektor.gameObject.tag == "Player"){
			if(PlayerHere == true){
				PlayerHere = false;
			}
		}
	}
	
	void Start(){
		// Without a PlatformScript in the parents, Platter stays null and the player is never
		// picked up.
		if(transform.GetComponentInParent<PlatformScript>()){
			Platter = transform.GetComponentInParent<PlatformScript>();
		}
	}
	
	void OnEnable(){
		PlayerHere = false;
	}
	
	void Update () {
		MovePlayerM();
	}
	
	public void PlaySoundM(){
		AudioSource[] Sorcers = GetComponentsInChildren<AudioSource>();
		if(Sorcers.Length > 0){
			PlayerTrackingFunctions Loneliness = new PlayerTrackingFunctions();
			for(int i = 0; i < Sorcers.Length; i++){
				Loneliness.PlayLoopedOnSpecific(Sorcers[i], BeltSound);
			}
		}
	}
	
	public void StopSoundM(){
		AudioSource[] Sorcers = GetComponentsInChildren<AudioSource>();
		if(Sorcers.Length > 0){
			PlayerTrackingFunctions Loneliness = new PlayerTrackingFunctions();
			for(int i = 0; i < Sorcers.Length; i++){
				Loneliness.AuSourceStopper(Sorcers[i]);
			}
		}
	}
	
	void MovePlayerM(){
		// The player is found on one frame and moved from the next; movement needs both the
		// trigger flag and the platform's own check.
		if(PlayerS == null){
			if(Platter != null){
				if(Platter.Checker != null){
					PlayerS = Platter.Checker.gameObject;
				}
			}
		}
		else if(PlayerHere == true && Platter.PlayerOnThis){
			PlayerS.transform.Translate(Vector3.right * MoveSpeed * Time.deltaTime, Space.World);
		}
	}
}
