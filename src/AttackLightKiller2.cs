using UnityEngine;

public class AttackLightKiller2 : MonoBehaviour {

	public float LightKillSpeed;
	public bool Dies;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Per-frame fade. At 0 the light returns to the pool only when Dies is set, and otherwise
		// stays active at zero.
		if (GetComponent<Light>().intensity > 0){
			GetComponent<Light>().intensity -= LightKillSpeed;
		}
		else if(GetComponent<Light>().intensity <= 0 && Dies){
			ObjectPool.Recycle<AttackLightKiller2>(this);
		}
	}
}
