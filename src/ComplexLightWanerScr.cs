/*
 * Pulses two lights and any particle emitters along WaneCurve, in cycles of WaneTime seconds, all
 * scaled by an overall fade factor OverLerper. Start records the base intensities and emission
 * rates and zeroes them. When CurrState is set to FadingIn, OverLerper ramps to 1 and the state
 * moves to Waning; FadingOut ramps it to 0 and returns to Inactive. WaneM updates the outputs in
 * every state except Inactive.
 */
using UnityEngine;

public class ComplexLightWanerScr : MonoBehaviour {
	
	public enum Staters{Inactive, FadingIn, Waning, FadingOut}
	public float OverLerpSpeed;
	float Tir;
	public float Offset = 0;
	float BaseIntent;
	
	float BaseIntent2;
	//Waning Calc
	public float ModOffset;
	public float WaneTime;
	float StartTime;
	float MaxTime;
	
	//Particle Settings
	public ParticleSystem[] WaneParticles;
	public Light OtherLight;
	float[] ParticleBasers;
	float[] ParticlesOffsits;
	float OverLerper;
	
	float Lerper;
	public AnimationCurve WaneCurve;
	
	public Staters CurrState;
	
	void Start () {
		Tir = Time.time;
		BaseIntent = GetComponent<Light>().intensity;
		GetComponent<Light>().intensity = 0;
		
		BaseIntent2 = OtherLight.intensity;
		OtherLight.intensity = 0;
		
		if(WaneParticles.Length > 0){
			ParticleBasers = new float[WaneParticles.Length];
			ParticlesOffsits = new float[WaneParticles.Length];
			for(int i = 0; i < WaneParticles.Length; i++){
				ParticleBasers[i] = WaneParticles[i].emissionRate;
				WaneParticles[i].emissionRate = 0f;
				// Each emitter's swing is its rate × (1 − ModOffset's fraction of BaseIntent); for
				// example, rate 20, BaseIntent 2 and ModOffset 0.5 give 20 × 0.75 = 15. The base
				// is then zeroed, so emission comes only from the curve-driven part.
				ParticlesOffsits[i] = ParticleBasers[i] * (1-Mathf.InverseLerp(0f,BaseIntent,ModOffset));
				ParticleBasers[i] = 0f;
			}
		}
		
		CurrState = Staters.Inactive;
	}
	
	void Update () {
		UberM();
	}
	
	void UberM(){
		switch(CurrState){
		case Staters.Inactive:
			break;
		case Staters.FadingIn:
			WaneM();
			FadingInM();
			break;
		case Staters.Waning:
			WaneM();
			break;
		case Staters.FadingOut:
			WaneM();
			FadingOutM();
			break;
		}
	}
	
	void FadingOutM(){
		if(OverLerper > 0f){
			// Ramps are scaled by deltaTime, so OverLerpSpeed is a fraction per second.
			OverLerper -= OverLerpSpeed * Time.deltaTime;
		}else{
			OverLerper = 0f;
			CurrState = Staters.Inactive;
		}
	}
	
	void FadingInM(){
		if(OverLerper < 1f){
			OverLerper += OverLerpSpeed * Time.deltaTime;
		}
		else{
			OverLerper = 1f;
			CurrState = Staters.Waning;
		}
	}
	
	void WaneM(){
		Tir = Time.time + Offset;
		// Once the time passes MaxTime, a new cycle starts from now and outputs skip that frame;
		// MaxTime starts at 0, so the first call only starts a cycle.
		if(Tir <= MaxTime){
			Lerper = Mathf.InverseLerp(StartTime, MaxTime, Tir);
			Lerper = WaneCurve.Evaluate(Lerper);
			
			// Example: BaseIntent 1, ModOffset 0.5, curve value 1 and OverLerper 0.5 give (1 +
			// 0.5) × 0.5 = 0.75.
			GetComponent<Light>().intensity = (BaseIntent + (ModOffset * Lerper)) * OverLerper;
			OtherLight.intensity = (BaseIntent2 + (ModOffset * Lerper)) * OverLerper;
			if(WaneParticles.Length > 0){
				for(int i = 0; i < WaneParticles.Length; i++){
					WaneParticles[i].emissionRate = (ParticleBasers[i] + (ParticlesOffsits[i] * Lerper)) * OverLerper;
				}
			}
			
		}else{
			StartTime = Tir;
			MaxTime = StartTime + WaneTime;
		}
	}
}
