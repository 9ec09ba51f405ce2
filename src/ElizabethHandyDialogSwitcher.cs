/*
 * Shows the pre object until HandyNpc becomes inactive, then swaps to the post object once and
 * disables itself.
 */
using UnityEngine;

public class ElizabethHandyDialogSwitcher : MonoBehaviour {

	public enum Staters{
		First, Second
	}
	public GameObject HandyNpc;
	public GameObject PreHandyObjt;
	public GameObject PostHandyObjt;
	public Staters CurrState;



	private void Start () {
		PreHandyObjt.SetActive (true);
		PostHandyObjt.SetActive (false);
		CurrState = Staters.First;
	}

	private void Update () {
		if (CurrState == Staters.First) {
			if (!HandyNpc.activeInHierarchy) {
				PreHandyObjt.SetActive (false);
				PostHandyObjt.SetActive (true);
				CurrState = Staters.Second;
				enabled = false;
			}
		}
	}
}
