/*
 * Plays a wind animation and sound. After each play completes, it waits TimeTillNext seconds and
 * replays at a random position from Vectors. The completion callback is assigned in Update, so it
 * is first in place on the first frame.
 */
using UnityEngine;
using System.Collections;

public class WindRandomScript : MonoBehaviour 
{
	public Vector3[] Vectors;
	public float TimeTillNext;
	public AudioClip WindSound;
	tk2dSpriteAnimator Animatoria;

	IEnumerator WaitTillNext ()
	{
		yield return new WaitForSeconds (TimeTillNext);
		int SelectPos = Random.Range(0,Vectors.Length);
		transform.position = Vectors[SelectPos];
		Animatoria.Play("Wind");
		GetComponent<AudioSource>().PlayOneShot(WindSound);
	}
	
	void CompletedPlay(tk2dSpriteAnimator Spriterra ,tk2dSpriteAnimationClip clip)
	{
		StartCoroutine(WaitTillNext() );
	}
	// Use this for initialization
	void Start () 
	{
		Animatoria = GetComponent<tk2dSpriteAnimator>();
		Animatoria.Play("Wind");
		GetComponent<AudioSource>().PlayOneShot(WindSound);
	}
	// Update is called once per frame
	void Update () 
	{
		Animatoria.AnimationCompleted = CompletedPlay;
	}
}
