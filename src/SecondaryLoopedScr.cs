using UnityEngine;

/// <summary>
/// On the "Secondary Loop Source". PlayerTrackingFunctions sets Playing before it starts a looped clip
/// there, and only sets Fading to stop it: while Playing the source plays at a tenth of the saved SFX
/// volume, and while Fading its volume falls by FadeSpeed per second until the source is stopped.
/// </summary>
public class SecondaryLoopedScr : MonoBehaviour {

	public enum Staters {
		Playing, Fading
	}
	public Staters CurrState;

	public float FadeSpeed;
	AudioSource Sourcer;

	void Start () {
		Sourcer = GetComponent<AudioSource>();
	}

	void Update () {
		switch (CurrState) {
		case Staters.Playing:
			Sourcer.volume = 0.1f * PlayerPrefs.GetFloat("SFXVolume");
			break;
		case Staters.Fading:
			if (Sourcer.isPlaying) {
				Sourcer.volume -= FadeSpeed * Time.deltaTime;
				if (Sourcer.volume <= 0f) {
					Sourcer.Stop();
				}
			}
			break;
		}
	}
}
