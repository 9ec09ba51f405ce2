/*
 * This plays the attached sprite animation and audio source on start. After WaitTime seconds, a
 * coroutine returns the component to ObjectPool.
 */
using UnityEngine;
using System.Collections;

public class AnimationCompleteDisabler : MonoBehaviour {
	private tk2dSpriteAnimator Minator;
	public float WaitTime;
	void Start () {
		Minator = GetComponent<tk2dSpriteAnimator>();
		Minator.Play();
		GetComponent<AudioSource>().Play ();
		StartCoroutine(Destroyer());
	}
	void Update () {
	
	}
	private IEnumerator Destroyer(){
		yield return new WaitForSeconds(WaitTime);
		ObjectPool.Recycle<AnimationCompleteDisabler>(this);
	}
}
