using UnityEngine;

/// <summary>
/// The music's beat, on the music box's beat track (the "BeatSoul" AudioSource, tag "BeatBox"),
/// which combat, Elizabeth's beat sprite and the skating minigame read. While this object's
/// AudioSource plays, a beat comes every two BeatDuration of the track's own play time (so it
/// stays in step when the track is synced to the music); at each beat Beated turns true and stays
/// true for BeatDuration, the window in which a hit counts as on the beat. Allegrante speeds the
/// beats up by that fraction (0.5 is half as fast again). A hit that lands on the beat turns Beated
/// off for the rest of the window when KillBeat is set. There is no sound analysis here: the band
/// count and the complex computation flag the music box and the minigame set are kept but change
/// nothing in this timing.
/// </summary>
public class SpectrumDetektor : MonoBehaviour {

	public bool Beated;
	public bool KillBeat;
	public float BeatDuration = 0.2f;
	public float Allegrante;
	public int NumberOfBands = 32;
	public bool ComplexCompuation;

	private AudioSource BeatSource;
	private int LastBeat = -1;
	private float BeatEndTime;

	void Awake () {
		BeatSource = GetComponent<AudioSource>();
	}

	void Update () {
		if (BeatSource.isPlaying) {
			int BeatNow = Mathf.FloorToInt(BeatSource.time * (1f + Allegrante) / (BeatDuration * 2f));
			if (BeatNow != LastBeat) {
				LastBeat = BeatNow;
				Beated = true;
				BeatEndTime = Time.time + BeatDuration;
			}
		} else {
			// A track played again starts on a beat.
			LastBeat = -1;
		}

		if (Beated && Time.time >= BeatEndTime) {
			Beated = false;
		}
	}
}
