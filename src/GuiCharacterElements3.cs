using UnityEngine;

/// <summary>
/// The player's third HUD layer, switched off and on with GuiCharacterElements by the store
/// (EvilStoreManagerScript) and the tree elevator (TreeElevatorUseScript).
/// </summary>
public class GuiCharacterElements3 : MonoBehaviour {
}
