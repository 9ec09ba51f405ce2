/*
 * Holds a moving platform frozen until the ghost lamp in its children reaches the Smoked state. It
 * then restores the rigidbody's original constraints, activates the platform and disables this
 * script.
 */
using UnityEngine;

public class CandlePlatScr : MonoBehaviour
{
	private MovingPlatformScript PlatScr;

	private GhostLampScript LampScr;

	private RigidbodyConstraints Constraints;

	private bool Started;

	private void Awake()
	{
		PlatScr = GetComponent<MovingPlatformScript>();
		PlatScr.Active = false;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		// Saved here so LateUpdate can put them back once FreezeAll is lifted.
		Constraints = GetComponent<Rigidbody>().constraints;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		LampScr = GetComponentInChildren<GhostLampScript>();
		Started = true;
	}

	private void LateUpdate()
	{
		if (LampScr.CurrLampState == GhostLampScript.LampStates.Smoked)
		{
			GetComponent<Rigidbody>().constraints = Constraints;
			PlatScr.Active = true;
			enabled = false;
		}
		else
		{
			// Reapplied every frame for as long as the lamp is not smoked.
			LampScr.gameObject.GetComponent<BoxCollider>().size = new Vector3(6.5f, 0.5f, 10f);
		}
	}
}
