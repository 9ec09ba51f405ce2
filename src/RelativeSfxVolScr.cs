using UnityEngine;

/// <summary>
/// Plays this object's audio sources at a share (Multer) of the SFX volume. MaxSfxVol starts at a tenth
/// of the saved SFX volume and PlayerTrackingFunctions sets it whenever it sets the SFX volumes (options
/// and fades), as it does AreaRelativeSfxVolScr.TargetVol.
/// </summary>
public class RelativeSfxVolScr : MonoBehaviour {

	public float MaxSfxVol;
	[Range(0,1)]public float Multer = 1f;
	AudioSource[] Sources;

	void Awake () {
		MaxSfxVol = 0.1f * PlayerPrefs.GetFloat("SFXVolume");
	}

	void Start () {
		Sources = GetComponents<AudioSource>();
	}

	void Update () {
		for (int i = 0; i < Sources.Length; i++) {
			Sources[i].volume = MaxSfxVol * Multer;
		}
	}
}
