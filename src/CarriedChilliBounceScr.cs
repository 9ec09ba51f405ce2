/*
 * Bobs the object's local Y along an animation curve and restarts the curve every CurveTime
 * seconds.
 */
using UnityEngine;

public class CarriedChilliBounceScr : MonoBehaviour
{
	private float StartTime;

	private float MaxTime;

	public float CurveTime;

	public float CurveOffset;

	public AnimationCurve Curver;

	private float Yolder;

	private void Start()
	{
		Yolder = base.transform.localPosition.y;
		StartTime = Time.time;
		MaxTime = StartTime + CurveTime;
	}

	private void Update()
	{
		if (Time.time > MaxTime)
		{
			StartTime = Time.time;
			MaxTime = StartTime + CurveTime;
		}
		else
		{
			// InverseLerp turns elapsed time into a value from 0 to 1. Halfway through a cycle, Y
			// equals Yolder plus CurveOffset times Curver(0.5).
			base.transform.localPosition = new Vector3(base.transform.localPosition.x, Yolder + CurveOffset * Curver.Evaluate(Mathf.InverseLerp(StartTime, MaxTime, Time.time)), base.transform.localPosition.z);
		}
	}
}
