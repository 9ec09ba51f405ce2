/*
 * Serializable pairing of a texture with a Rect, editable in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class CrowdDrawerBuilder {

	public Texture2D Spritter;
	public Rect DrawRect;

}
