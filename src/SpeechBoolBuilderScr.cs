using UnityEngine;

/// <summary>
/// A once-only speech trigger: fires from dialog NumberHolder on, at the start or at the end of the
/// line as DetectType says; Booler records that it has fired.
/// </summary>
[System.Serializable]
public class SpeechBoolBuilderScr {

	public bool Booler;
	public int NumberHolder;
	public DialogScript.SoundDetectTypes DetectType;
}
