using UnityEngine;

/// <summary>
/// An IMGUI texture and the rect it is drawn in, in the 1024x768 layout (HUD icons, store and card
/// pieces); callers resize Recter at run time.
/// </summary>
[System.Serializable]
public class IconAndRectBuild {

	public Rect Recter;
	public Texture2D Texturer;
}
