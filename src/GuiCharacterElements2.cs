using UnityEngine;

/// <summary>
/// The player's second HUD layer, switched off and on with GuiCharacterElements by the store
/// (EvilStoreManagerScript) and the tree elevator (TreeElevatorUseScript).
/// </summary>
public class GuiCharacterElements2 : MonoBehaviour {
}
