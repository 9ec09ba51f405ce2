using UnityEngine;

/// <summary>
/// The player's low-health mark. ExplorePotionManagerScr reads only whether it is enabled, and then
/// keeps the potion icon up in the Exploring and Climbing states; nothing in the code switches it on
/// or off.
/// </summary>
public class LowHealthScript : MonoBehaviour {
}
