using UnityEngine;

/// <summary>
/// The player's low-health mark: it is enabled while health is low. ExplorePotionManagerScr reads only
/// whether it is enabled, and then keeps the potion icon up in the Normal and Climbing states.
/// </summary>
public class LowHealthScript : MonoBehaviour {
}
