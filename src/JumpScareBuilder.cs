/*
 * Serializable data for one scare: a name, a sound clip and a set of images.
 */
using UnityEngine;

[System.Serializable]
public class JumpScareBuilder
{
    public string ScareName;
    public AudioClip ScareSound;
    public Texture2D[] ScareImages;
}
