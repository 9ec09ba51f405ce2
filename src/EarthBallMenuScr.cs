/*
 * Spins the object about the negative z axis at RottSpeed degrees per second while in the Rotting
 * state; in Idle it stays still.
 */
using UnityEngine;

public class EarthBallMenuScr : MonoBehaviour {

	public enum Staters{
		Idle, Rotting
	}
	public float RottSpeed;
	public Staters CurrState;





	private void Start () {
		
	}
	private void Update () {
		switch (CurrState) {
		case Staters.Idle:
			// DOING NOTHING!
			break;

		case Staters.Rotting:
			transform.Rotate (RottSpeed * -Vector3.forward * Time.deltaTime);
			break;
		}

	}
}
