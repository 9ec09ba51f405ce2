using UnityEngine;

public class PropSoundOnFloor : MonoBehaviour {
	public AudioClip ImpactSound;

	/// <summary>
	/// The impact sound plays on every contact with a floor, platform or back-plane tag, and needs
	/// an AudioSource on the object.
	/// </summary>
	void OnCollisionEnter(Collision JumperDetector){
		if (JumperDetector.gameObject.tag == "Floor" || JumperDetector.gameObject.tag == "Platform" ||
		    JumperDetector.gameObject.tag == "BackPlane" || JumperDetector.gameObject.tag == "BackPlatform") {
			GetComponent<AudioSource>().PlayOneShot(ImpactSound);
		}//Ifs;
	}//OnCollisionEnter;
	
	// Use this for initialization
	void Start () {
	}//Start;
	
	// Update is called once per frame
	void Update () {
		
	}//Update;
}//Class;
