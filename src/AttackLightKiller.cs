using UnityEngine;

public class AttackLightKiller : MonoBehaviour {

public float LightKillSpeed;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	// Drops by LightKillSpeed per frame, not per second, so fade time depends on frame rate. At 0
	// the object deactivates.
	if (GetComponent<Light>().intensity > 0){
			GetComponent<Light>().intensity -= LightKillSpeed;
		}
	else if(GetComponent<Light>().intensity <= 0){
			gameObject.SetActive(false);
		}
	}
}
