/*
 * Serializable name and audio clip pair, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class MainCharacterSounds 
{
	public string ClipName;
	public AudioClip Clip;
}
