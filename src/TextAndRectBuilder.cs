using UnityEngine;

/// <summary>
/// An IMGUI label: the text, the rect it is drawn in and its style.
/// </summary>
[System.Serializable]
public class TextAndRectBuilder {

	public Rect DrawRect;
	public string ParamText;
	public GUIStyle TextStyle;
}
