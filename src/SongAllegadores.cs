using UnityEngine;

/// <summary>
/// Beat settings for one skating minigame track: the hits needed per trick and the beat detector's
/// band count and beat length while that track plays.
/// </summary>
[System.Serializable]
public class SongAllegadores {

	public AudioClip Track;
	public int BeatsPerTrick;
	public float Bands;
	public float BeatDuration;
}
