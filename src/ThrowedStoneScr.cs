/*
 * Plays a landing sound on the first contact with a Floor-tagged collider and, while resting on
 * the floor, pulls linear and angular velocity toward zero by the fraction LerpSpeed each contact
 * step. TouchedDown is never cleared, so the sound plays once per component lifetime.
 */
using UnityEngine;

public class ThrowedStoneScr : MonoBehaviour {
	private bool TouchedDown;
	public AudioClip LandSound;
	public float LerpSpeed;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnCollisionEnter(Collision Detektor) {
		if (Detektor.gameObject.tag == "Floor") {
			if(!TouchedDown) {
				Trackingtong.PlayOneShotOnSecondary(LandSound);
				TouchedDown = true;
			}
		}
	}
	
	void OnCollisionStay(Collision Detektor) {
		if (Detektor.gameObject.tag == "Floor") {
			GetComponent<Rigidbody>().velocity = Vector3.Lerp(GetComponent<Rigidbody>().velocity,Vector3.zero,LerpSpeed);
			GetComponent<Rigidbody>().angularVelocity = Vector3.Lerp(GetComponent<Rigidbody>().angularVelocity,Vector3.zero,LerpSpeed);
		}
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
