using UnityEngine;

/// <summary>
/// A help entry of the game-over menu: an icon with its rect and up to three lines of text laid out
/// around LinesBaseRect.
/// </summary>
[System.Serializable]
public class PauseGUiBuilderScr {

	public Rect IconRect;
	public Texture DrawIcon;
	public string[] Lines;
	public Rect LinesBaseRect;
}
