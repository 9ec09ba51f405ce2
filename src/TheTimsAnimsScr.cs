using UnityEngine;

/// <summary>
/// Keeps track of which of the Tims' two personalities is in front. While one of its dialogs
/// (Dialogger, or Dialogger2, which TimAnimsDialogChangerScr keeps pointing at the running one)
/// shows a line spoken by a name in TimNames or TimboldtNames, that personality takes over.
/// Others may ask for a takeover by writing TakingOver; it is carried out on the next frame and
/// TakingOver goes back to NotInCharge. CurrOverState is OnFront while one of the dialogs runs and
/// OffFront once they have ended after the Tims talked.
/// </summary>
public class TheTimsAnimsScr : MonoBehaviour {

	public enum Personalities {
		NotInCharge,
		TimOver,
		TimboldtOver
	}

	public DialogScript Dialogger;
	public DialogScript Dialogger2;
	public string[] TimNames;
	public string[] TimboldtNames;

	public DialogScript.CallOVerStates CurrOverState;
	public Personalities AtCurrOver;
	public Personalities TakingOver;
	public bool TalkedOnce;

	void Update () {
		SpeakerCheckM(Dialogger);
		SpeakerCheckM(Dialogger2);

		if (TakingOver != Personalities.NotInCharge) {
			AtCurrOver = TakingOver;
			TakingOver = Personalities.NotInCharge;
		}

		if ((Dialogger != null && Dialogger.enabled) || (Dialogger2 != null && Dialogger2.enabled)) {
			CurrOverState = DialogScript.CallOVerStates.OnFront;
		}
		else if (TalkedOnce) {
			CurrOverState = DialogScript.CallOVerStates.OffFront;
		}
	}

	void SpeakerCheckM (DialogScript Checker) {
		if (Checker != null && Checker.enabled) {
			string Namer = Checker.Dialogs[Checker.CurrentDialog].Name;
			if (NamerCheckerM(TimNames, Namer)) {
				TalkedOnce = true;
				TakingOver = Personalities.TimOver;
			}
			else if (NamerCheckerM(TimboldtNames, Namer)) {
				TalkedOnce = true;
				TakingOver = Personalities.TimboldtOver;
			}
		}
	}

	bool NamerCheckerM (string[] NamesArr, string CurrName) {
		bool Checkur = false;
		for (int i = 0; i < NamesArr.Length; i++) {
			if (NamesArr[i] == CurrName) {
				Checkur = true;
			}
		}
		return Checkur;
	}
}
