/*
 * A serializable pair of name and clip, set in the inspector and read by index from AuClips lists.
 */
using UnityEngine;

[System.Serializable]
public class AudioClipsBuilder {

	public string ClipName;
	public AudioClip Clip;

}
