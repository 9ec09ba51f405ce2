/*
 * Plays PlayClip whenever the component is enabled and disables itself once the animator reports
 * the clip completed, so re-enabling replays it.
 */
using UnityEngine;

public class ScreechPlayerScript : MonoBehaviour {
    public string PlayClip;

    private tk2dSpriteAnimator Scheechinator;
    
	void DisablerDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
        enabled = false;
	}

	void OnEnable() {
		if (Scheechinator == null) { Scheechinator = GetComponent<tk2dSpriteAnimator>(); }
		Scheechinator.Play(PlayClip);
	}
	
	void Update () {
		Scheechinator.AnimationCompleted = DisablerDelegate;
	}
}
