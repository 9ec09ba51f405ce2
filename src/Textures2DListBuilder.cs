using UnityEngine;

/// <summary>
/// One word of the combat starter effect: its upper and lower half frames, drawn in turn, and the
/// size of the word's rect.
/// </summary>
[System.Serializable]
public class Textures2DListBuilder {

	public Texture[] UpperTextures;
	public Texture[] LowerTextures;
	public Rect WordSizeRect;
}
