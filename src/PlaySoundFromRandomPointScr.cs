/*
 * Starts this object's AudioSource looping from a random point in its clip when the object wakes,
 * then disables this component.
 */
using UnityEngine;

public class PlaySoundFromRandomPointScr : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
	GetComponent<AudioSource>().Stop();
	GetComponent<AudioSource>().loop = true;
	
	GetComponent<AudioSource>().Play();
	GetComponent<AudioSource>().time = Random.Range(0f, GetComponent<AudioSource>().clip.length);

	enabled=false;

	}




}
