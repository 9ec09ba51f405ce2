using UnityEngine;

/// <summary>
/// Plays AnimToPlay on this object's animator each time the object is enabled. The dialog
/// platform spawner writes AnimToPlay before it spawns or restyles a platform box.
/// </summary>
public class PlayAnimOnEnableScr : MonoBehaviour {

	public string AnimToPlay = string.Empty;
	private tk2dSpriteAnimator Minator;

	void OnEnable(){
		if(Minator == null){Minator = GetComponent<tk2dSpriteAnimator>();}
		// An empty name means nothing was picked yet; DialogPlatformScr makes the same check.
		if(AnimToPlay != string.Empty){Minator.Play(AnimToPlay);}
	}
}
