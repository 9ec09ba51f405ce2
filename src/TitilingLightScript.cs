using UnityEngine;
using System.Collections;

/// <summary>
/// Alternates on and off forever: each timer coroutine starts the other, so only one of the two is
/// ever running.
/// </summary>
public class TitilingLightScript : MonoBehaviour {
	//saying that private Light will problably only work on one light at a time.
	public float OnMinTime;
	public float OnMaxTime;
	public float OffMinTime;
	public float OffMaxTime;
	private Light Bulb;
	public float Intensity;
	public GameObject Filter;
	public AudioClip[] FlickeringSounds;

	public Light SecondaryLight;
	public float SecondaryLightIntensity;

	// Use this for initialization
	void Start () {
		Bulb = GetComponent<Light> ();
		// A zero intensity in the scene keeps the inspector Intensity value, so a light placed
		// dark can still come on.
		if (Bulb.intensity > 0) {
			Intensity = Bulb.intensity;
		}
		if (SecondaryLight != null) { 
			if (SecondaryLight.intensity > 0) {
				SecondaryLightIntensity = SecondaryLight.intensity;
			}
		}
		StartCoroutine (Ontimer ());
	}
	//ok, turn off, determines time thats going to be spent off
	IEnumerator Ontimer()
	{
		// Random.Range on floats includes both ends, so equal min and max give a fixed interval.
		yield return new WaitForSeconds (Random.Range (OnMinTime, OnMaxTime));
		Bulb.intensity = 0;
		if (Filter != null) {
			Filter.SetActive (false);
		}
		if (SecondaryLight != null) {
			SecondaryLight.intensity = 0;
		}
		if (GetComponent<AudioSource> () != null) {
			// Needs at least one clip in FlickeringSounds whenever an AudioSource is present, or
			// the index is out of range.
			GetComponent<AudioSource>().PlayOneShot (FlickeringSounds[Random.Range(0, FlickeringSounds.Length)]);
		}
		StartCoroutine (OffTimer ());
	}
	//ok evaluate off, determine time off
	IEnumerator OffTimer()
	{
		yield return new WaitForSeconds (Random.Range (OffMinTime, OffMaxTime));
		Bulb.intensity = Intensity;
		if (Filter != null) {
			Filter.SetActive (true);
		}
		if (SecondaryLight != null) {
			SecondaryLight.intensity = SecondaryLightIntensity;
		}
		if (GetComponent<AudioSource> () != null) {
			GetComponent<AudioSource>().PlayOneShot (FlickeringSounds[Random.Range(0, FlickeringSounds.Length)]);
		}
		StartCoroutine (Ontimer ());
	}
	// Update is called once per frame
	void Update () {
	
	}
}
