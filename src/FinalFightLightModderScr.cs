/*
 * Dims and pulses a set of lights from two inputs: how far the main camera's x position sits from
 * a center line, and a randomly timed wane cycle shaped by an animation curve. Start stores each
 * light's intensity as its base, so Start must run before the first Update that has a camera.
 * Update finds the camera lazily and then rebuilds every intensity from that base, so changes
 * never add up over frames.
 */
using UnityEngine;

/// <summary>
/// Final fight light modder scr.
/// </summary>
public class FinalFightLightModderScr : MonoBehaviour
{
	[Range(0f, 1f)]public float ModOffset;
	public float CenterX;
	public float MinX;
	public float MaxX;
	float Lerper;
	float Lerper2;

	private Transform CameraObjt;

	public Light[] Lights;
	private float[] LightsIntents;
	public float MinWaneTime;
	public float MaxWaneTime;
	private float MaxTimeHolder;
	private float StartTimeHolder;
	private float Tir;
	[Range(0f, 1f)]public float MinWaneOffset;
	[Range(0f, 1f)]public float MaxWaneOffset;
	private float WaneOffsetHolder;
	public AnimationCurve WaneCurve;

	void Start()
	{
		// Index l here matches index l in Lights, and Update relies on that pairing.
		LightsIntents=new float[Lights.Length];
		for(int l=0; l<Lights.Length; l++)
		{
			LightsIntents[l]=Lights[l].intensity;
		}
	}
	// Update is called once per frame
	void Update()
	{
		if(CameraObjt==null)
		{
			CameraObjt=GameObject.FindWithTag("MainCamera").transform;
		}
		else
		{
			Tir=Time.time;
			// When the current cycle ends, a new one starts now and lasts a random MinWaneTime to
			// MaxWaneTime, with a new random strength.
			if(Tir>MaxTimeHolder)
			{
				StartTimeHolder=Tir;
				MaxTimeHolder=StartTimeHolder+Random.Range(MinWaneTime, MaxWaneTime);
				WaneOffsetHolder=Random.Range(MinWaneOffset, MaxWaneOffset);
			}
			else
			{
				// This is progress through the cycle (0 at start, 1 at end) mapped through
				// WaneCurve; on the frame a cycle restarts the previous value is kept.
				Lerper2=WaneCurve.Evaluate(Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir));
			}
			if(CameraObjt.position.x>=CenterX)
			{
				Lerper=Mathf.InverseLerp(CenterX, MaxX, CameraObjt.position.x);
			}
			else
			{
				// Both InverseLerp calls clamp, giving 0 at CenterX and 1 at or past MinX or MaxX
				// on either side.
				Lerper=Mathf.InverseLerp(CenterX, MinX, CameraObjt.position.x);
			}

			for(int l=0; l<Lights.Length; l++)
			{
				// Worked example: base 2, ModOffset 0.5, Lerper 1, WaneOffsetHolder 0.2, Lerper2
				// 0.5 gives 2 - 1 + 0.2 = 1.2.
				Lights[l].intensity=LightsIntents[l]-((LightsIntents[l]*ModOffset)*Lerper)+((LightsIntents[l]*WaneOffsetHolder)*Lerper2);
			}
		}
	}
}
