using UnityEngine;

/// <summary>
/// A gate that moves up at RiseSpeed units per second while Rising is set; FloodManagerScr's
/// GateRiser sets it for GateRisingTime seconds.
/// </summary>
public class TriggerGatesScript : MonoBehaviour
{
	public bool Rising;
	public float RiseSpeed;

	void Update()
	{
		if (Rising)
		{
			transform.Translate(Vector3.up * RiseSpeed * Time.deltaTime);
		}
	}
}
