using UnityEngine;

/// <summary>
/// The volcano's killer salsa: it stays put until the countdown (CameraCountDownScr) runs out and
/// sets it Rising, then climbs RiseSpeed units per second for good.
/// </summary>
public class KillerSalsaScr : MonoBehaviour
{
	public enum Staters { Waiting, Rising }
	public Staters CurrState;

	public float RiseSpeed;

	void Update()
	{
		switch (CurrState)
		{
			case Staters.Waiting:
				break;
			case Staters.Rising:
				transform.Translate(Vector3.up * RiseSpeed * Time.deltaTime, Space.World);
				break;
		}
	}
}
