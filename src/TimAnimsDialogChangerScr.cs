/*
 * Each frame points TimScr.Dialogger2 at the first non-null, enabled DialogScript in Dialoggers.
 * Earlier entries win, and nothing changes when none is enabled.
 */
using UnityEngine;

public class TimAnimsDialogChangerScr : MonoBehaviour {
	public TheTimsAnimsScr TimScr;

	public DialogScript[] Dialoggers;
	
	// Update is called once per frame
	void Update () {
		if(TimScr != null) {
			if(Dialoggers.Length > 0) {
				for (int i = 0; i < Dialoggers.Length; i++) {
					if(Dialoggers[i] != null && Dialoggers[i].enabled) {
						if(TimScr.Dialogger2 != Dialoggers[i]) {
							TimScr.Dialogger2 = Dialoggers[i];
						}
						break;
					}
				}
			}
		}
	}
}
