/*
 * Shows in a TextMesh how many items in the player's inventory have ItemID 0, counted on enable.
 */
using UnityEngine;

public class AmountOfPotionsGetter : MonoBehaviour {
	private PlayerInventory Getter;

	private int Setter;
	private int Prestter;
	private bool Enabledos;

	void OnEnable () {
		Setter = 0;
		if(GameObject.FindWithTag("Player")){
			Getter = GameObject.FindWithTag("Player").GetComponent<PlayerInventory>();
		}
		if (Getter.Inventory.Count > 0) {
			for (int i = 0; i < Getter.Inventory.Count; i++) {
				if (Getter.Inventory [i].ItemID == 0) {
					Setter++;
					Prestter = Setter;
				}

				if (i == Getter.Inventory.Count) {
					Enabledos = false;
				}
			}
		}

		if (Getter.Inventory.Count == 0) {
			Setter = 0;
			Prestter = Setter;
		}
	}

	void Update () {
		GetComponent<TextMesh> ().text = Setter.ToString ();
		// The text is written once per enable, so the number shown changes only when the object is
		// enabled again.
		enabled = false;
	}
}
