using UnityEngine;

/// <summary>
/// Holds the object (the player's battle HUD) at world height Posy while Fixeed, whatever its parent
/// does; Explore_Movement sets both when it locks and unlocks the combat HUD.
/// </summary>
public class FixInY : MonoBehaviour {

	public float Posy;
	public bool Fixeed;

	void LateUpdate () {
		if (Fixeed) {
			transform.position = new Vector3(transform.position.x, Posy, transform.position.z);
		}
	}
}
