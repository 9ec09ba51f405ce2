/*
 * Fades out and removes a castle door once a room-cleared pref is saved, and saves a second pref
 * so the door stays gone on later loads. Awake picks one of three outcomes from the two prefs.
 * Only the fade path leaves the script enabled: Update moves FadeAwaiting to Fading after a delay,
 * and Fading to Done once the sprite is nearly transparent.
 */
using System.Collections.Generic;
using UnityEngine;

public class AfterMirrorsRoomFaderScr : MonoBehaviour {
	public PrefsBuilderScript ClearedRoomPref;
	public PrefsBuilderScript FadedDoorPref;
	public GameObject DoorObjt;
	private CastleSideDoorScr DoorScr;
	private tk2dSprite DoorSpriter;

	public enum Staters { Inactive, FadeAwaiting, Fading, Done };
	public Staters CurrState;
	public List<FloatsBuilder> Values = new List<FloatsBuilder> ();

	private void Awake() {
		DoorScr = DoorObjt.GetComponent<CastleSideDoorScr> ();
		DoorSpriter = DoorObjt.GetComponent<tk2dSprite> ();
		if (PlayerPrefs.GetInt (ClearedRoomPref.PrefName) != ClearedRoomPref.PrefValue) {
			CurrState = Staters.Inactive;
			enabled = false;
		} else {
			if (PlayerPrefs.GetInt (FadedDoorPref.PrefName) == FadedDoorPref.PrefValue) {
				DoorObjt.SetActive (false);
				CurrState = Staters.Done;
				enabled = false;
			} else {
				// The door's script, its action icon and every child collider are switched off for
				// the wait and the fade.
				DoorScr.enabled = false;
				DoorScr.ActionIcon.SetActive (false);
				Collider[] Placeholders = DoorObjt.GetComponentsInChildren<Collider> ();
				if (Placeholders.Length > 0) {
					for (int i = 0; i < Placeholders.Length; i++) {
						if (Placeholders [i] != null) {
							Placeholders [i].enabled = false;
						}
					}
				}
				// Values[0] becomes the fade start time: Awake at 5 s with Values[3] of 2 starts
				// the fade after 7 s.
				Values[2].ParamValue = Time.time;
				Values[1].ParamValue = Values[2].ParamValue;
				Values[0].ParamValue = Values[1].ParamValue + Values [3].ParamValue;
				CurrState = Staters.FadeAwaiting;
			}
		}
	}

	private void Update() {
		UberM ();
	}

	private void UberM(){
		switch (CurrState) {
		case Staters.FadeAwaiting:
			FadeWaitingM ();
			break;
		case Staters.Fading:
			FadingM ();
			break;
		case Staters.Done:
			break;
		}
	}

	private void FadingM(){
		if (DoorSpriter.color.a <= 0.0075f) {
			PlayerPrefs.SetInt(FadedDoorPref.PrefName, FadedDoorPref.PrefValue);
			DoorObjt.SetActive (false);
			CurrState = Staters.Done;
		} else {
			Color StrHolder = DoorSpriter.color;
			// Values[5] is SmoothDamp's velocity, carried between frames, and Values[4] is its
			// smoothing time. Alpha eases toward zero, and the 0.0075 cutoff above ends the fade.
			StrHolder.a = Mathf.SmoothDamp (StrHolder.a, 0f, ref Values [5].ParamValue, Values[4].ParamValue);
			DoorSpriter.color = StrHolder;
		}
	}

	private void FadeWaitingM(){
		Values[2].ParamValue = Time.time;
		if (Values [2].ParamValue > Values [0].ParamValue) {
			CurrState = Staters.Fading;
		}
	}
}
