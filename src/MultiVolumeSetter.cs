using UnityEngine;

/// <summary>
/// Keeps all the audio sources on an object and its children (the player's) at Voler, which starts at
/// a tenth of the saved SFX volume; PlayerTrackingFunctions sets Voler whenever it sets the SFX volumes
/// (options and fades).
/// </summary>
public class MultiVolumeSetter : MonoBehaviour {

	public float Voler;
	AudioSource[] Sources;

	void Awake () {
		Voler = 0.1f * PlayerPrefs.GetFloat("SFXVolume");
	}

	void Start () {
		Sources = GetComponentsInChildren<AudioSource>();
	}

	void Update () {
		for (int i = 0; i < Sources.Length; i++) {
			Sources[i].volume = Voler;
		}
	}
}
