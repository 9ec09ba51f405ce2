using UnityEngine;

/// <summary>
/// Pulses this object's Light along WaneCurve, one cycle every WaneTime seconds, around the
/// intensity it had on its first enable: intensity = base + ModOffset × curve. Offset shifts the
/// phase (WanersInitializerScr gives a group one shared Offset). The single-light form of
/// ComplexLightWanerScr's WaneM.
/// </summary>
public class LightWanerScr : MonoBehaviour {

	public float Offset = 0;
	public float ModOffset;
	public float WaneTime;
	public AnimationCurve WaneCurve;

	float BaseIntent;
	float Tir;
	float StartTime;
	float MaxTime;
	float Lerper;

	void Start () {
		BaseIntent = GetComponent<Light>().intensity;
	}

	void Update () {
		WaneM();
	}

	void WaneM(){
		Tir = Time.time + Offset;
		// MaxTime starts at 0, so the first call only sets up a cycle; a new one starts each time
		// one ends.
		if(Tir <= MaxTime){
			Lerper = Mathf.InverseLerp(StartTime, MaxTime, Tir);
			Lerper = WaneCurve.Evaluate(Lerper);
			GetComponent<Light>().intensity = BaseIntent + (ModOffset * Lerper);
		}else{
			StartTime = Tir;
			MaxTime = StartTime + WaneTime;
		}
	}
}
