/*
 * Turns off the darkness objects and this object once no lamp is Off and the last lamp is On. The
 * scan stops at the first Off lamp, and with no lamps IsDark stays as set.
 */
using UnityEngine;

public class DarknessKillerByCandles : MonoBehaviour {

	public GameObject[] DarknessObjects;
	public GhostLampScript[] Lamps;
	public bool IsDark = true;

	// Update is called once per frame
	void Update () {
		for (int i = 0; i < Lamps.Length; i ++) {
			if( Lamps[i].CurrLampState == GhostLampScript.LampStates.Off){
				break;
			}
			else{
				if( i == Lamps.Length - 1 && Lamps[i].CurrLampState == GhostLampScript.LampStates.On){
					IsDark = false;

				}
			}
		}

		if (IsDark == false) {
			for( int i = 0; i < DarknessObjects.Length; i ++ ){
				DarknessObjects[i].SetActive(false);
			}
			this.gameObject.SetActive(false);
		}
	}
}
