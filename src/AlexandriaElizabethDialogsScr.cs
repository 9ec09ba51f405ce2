/*
 * Swaps three scene objects around the flying queen's fight. The first is shown before she
 * appears, the second while she is active and the third after she is gone. If CheckPref is already
 * saved, the script jumps straight to the third.
 */
using UnityEngine;

public class AlexandriaElizabethDialogsScr : MonoBehaviour {

	public enum Staters {
		Intro,
		InFight,
		PostFight
	}
	public Staters CurrState;
	public PrefsBuilderScript CheckPref;
	public GameObject FlyingQueen;
	public GameObject FirstObjt;
	public GameObject SecondObjt;
	public GameObject ThirdObjt;

	void Start () {
		if (PlayerPrefs.GetInt (CheckPref.PrefName) == CheckPref.PrefValue) {
			FirstObjt.SetActive (false);
			ThirdObjt.SetActive (true);
			CurrState = Staters.PostFight;
		} else {
			CurrState = Staters.Intro;
		}
	}

	void Update () {
		switch (CurrState) {
		case Staters.Intro :
			if (FlyingQueen.activeInHierarchy) {
				FirstObjt.SetActive (false);
				SecondObjt.SetActive (true);
				CurrState = Staters.InFight;
			}
			break;
		case Staters.InFight :
			if (FlyingQueen.activeInHierarchy == false) {
				SecondObjt.SetActive (false);
				ThirdObjt.SetActive (true);
				CurrState = Staters.PostFight;
			}
			break;
		}
	}
}
