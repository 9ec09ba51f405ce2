/*
 * Each frame, while its enemy is active, alive, not in conversation and in combat, places itself
 * next to the enemy and switches its collider by combat state. In any other case it deactivates
 * itself.
 */
using UnityEngine;

/// <summary>
/// Weak-point marker that follows its enemy at Offset, its x mirrored by the player's side, and only
/// takes hits during certain combat states.
/// </summary>
public class ElDuroEyeBallScr : MonoBehaviour {

	[SerializeField]
	private EnemyHealthPointsScript EnemScr;
	private GameObject Enemt;
	public Vector3 Offset;





	/// <summary>
	/// Caches the enemy object, then detaches from the parent so that Update alone sets the
	/// position.
	/// </summary>
	private void Start(){
		Enemt = EnemScr.gameObject;
		transform.parent = null;
	}
	public void MakeElDuroFallM(){
		EnemScr.ElDuroMakeFallM();
	}


	private void Update () {
		if (Enemt != null) {
			if (!Enemt.GetComponent<DeadEnemyScript> ().enabled && !Enemt.GetComponent<NpcConversationScript> ().enabled) {
				if (Enemt.activeInHierarchy) {
					if (EnemScr.InCombat) {
						// Offset.x is used as given when PlayerLeft is true and is negated
						// otherwise.
						transform.position = Enemt.transform.position + new Vector3 (Offset.x * (EnemScr.PlayerLeft? 1f : -1f), Offset.y, Offset.z);
						
						// The collider is on in Prepping only while AttackingAll is set, always on
						// in AuxStateN1, and off in every other combat state.
						if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Prepping) {
							if (EnemScr.AttackingAll && !GetComponent<Collider> ().enabled) {
								GetComponent<Collider> ().enabled = !GetComponent<Collider> ().enabled;
							}
						} else if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.AuxStateN1) {
							if (!GetComponent<Collider> ().enabled) {
								GetComponent<Collider> ().enabled = !GetComponent<Collider> ().enabled;
							}
						} else {
							if (GetComponent<Collider> ().enabled) {
								GetComponent<Collider> ().enabled = !GetComponent<Collider> ().enabled;
							}
						}

					}
				} else {
					gameObject.SetActive (false);
				}
			} else {
				//DESACTIVATING IF THE ENEM IS DEAD!
				gameObject.SetActive(false);
			}
		} else {
			gameObject.SetActive (false);
		}
	}
}
