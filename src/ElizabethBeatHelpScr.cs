/*
 * Finds the BeatBox SpectrumDetektor by tag, retrying each frame until one exists, then shows
 * BeatSprite or NonBeatSprite according to its Beated flag.
 */
using UnityEngine;

public class ElizabethBeatHelpScr : MonoBehaviour {
	private SpectrumDetektor Beater;
	private tk2dSprite Spritter;
	public string NonBeatSprite;
	public string BeatSprite;
	private float TimeHolder;
	public float TimeToHold;



	private void Start () {
		Spritter = GetComponent<tk2dSprite> ();
	}
	private void Update () {
		UberM ();
	}

	private void UberM(){
		if (Beater == null) {
			if (GameObject.FindGameObjectWithTag ("BeatBox")) {
				Beater = GameObject.FindGameObjectWithTag ("BeatBox").GetComponent<SpectrumDetektor> ();
			}
		} else {
			if (!Beater.Beated) {
				MakeSprite (NonBeatSprite);
			} else {
				MakeSprite (BeatSprite);
			}
		}
	}
	private void MakeSprite(string Namer){
		// After a sprite change, further changes are blocked for TimeToHold seconds, so a brief
		// beat still shows for that long. Asking for the sprite already shown leaves the timer
		// alone.
		if (Time.time >= TimeHolder) {
			if (Spritter.CurrentSprite.name != Namer) {
				Spritter.SetSprite (Namer);
				TimeHolder = Time.time + TimeToHold;
			}
		}
	}
}
