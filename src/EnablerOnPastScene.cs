/*
 * On Awake, compares the stored "PastScene" string with CompareSceneName and either deactivates
 * the whole object or keeps it and disables only this component; DoNothing changes neither.
 */
using UnityEngine;

public class EnablerOnPastScene : MonoBehaviour {

	public enum Enablers{
		EnableIfMatch, DisableIfMatch, DoNothing
	}
	public string CompareSceneName;
	public Enablers EnablerON;
	private void Awake () {
		string CurrPastScene = PlayerPrefs.GetString ("PastScene");
		switch (EnablerON) {
		// EnableIfMatch keeps the object only when the names match, and DisableIfMatch keeps it
		// only when they differ.
		case Enablers.EnableIfMatch:
			if (CurrPastScene == CompareSceneName) {
				enabled = false;
			} else {
				gameObject.SetActive (false);
			}
			break;

		case Enablers.DisableIfMatch:
			if (CurrPastScene == CompareSceneName) {
				gameObject.SetActive (false);
			} else {
				enabled = false;
			}
			break;
		}
	}
}
