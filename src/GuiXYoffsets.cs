using UnityEngine;

/// <summary>
/// An IMGUI offset, in the 1024x768 layout, from a dialog bubble's base position.
/// </summary>
[System.Serializable]
public class GuiXYoffsets {

	public float OffsetX;
	public float OffsetY;
}
