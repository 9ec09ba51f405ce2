using UnityEngine;

public class CountdownStopperScr : MonoBehaviour {
	
	public CameraCountDownScr Counter;
	
	// Use this for initialization
	void Start () {
		// Turns the countdown off once at start; nothing here turns it back on.
		Counter.enabled = false;
	}
	

}
