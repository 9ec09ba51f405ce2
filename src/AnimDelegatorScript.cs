/*
 * Whenever the sibling sprite animator finishes a clip, this plays the clip named in DelegateAnim.
 * The completion handler is reassigned every frame.
 */
using UnityEngine;

public class AnimDelegatorScript : MonoBehaviour {
	private tk2dSpriteAnimator Amminator;
	public string DelegateAnim;
	
	void Start () {
		Amminator = GetComponent<tk2dSpriteAnimator>();
	}
	void Update () {
		Amminator.AnimationCompleted = AnimDelegator;
	}
	void AnimDelegator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
		if (DelegateAnim != null) {
			Amminator.Play(DelegateAnim);
		}
	}
}
