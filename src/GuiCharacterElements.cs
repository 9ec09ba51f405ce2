using UnityEngine;

/// <summary>
/// The player's first HUD layer. Stores and the tree elevator switch it off while their own screens
/// are up (with GuiCharacterElements2 and 3); the potion icon (ExplorePotionManagerScr) draws at
/// GuiLayerDepth and the two depths below it, so it sits over this layer.
/// </summary>
public class GuiCharacterElements : MonoBehaviour {

	public int GuiLayerDepth;
}
