/*
 * Tracks a fixed number of platforms, each paired by index with a shadow, and handles the interact
 * input for grabbing or placing them. Awake sizes the arrays from the spawner's MaxPlats, so
 * Spawner and every Shadows entry must already be assigned. Each frame, once the player's
 * Explore_Movement is found, empty slots are filled from objects tagged Platform, and their
 * DialogPlatformScr components are cached. Input is then handled and shadows are pointed at the
 * active platforms. If any platform reports CanPickup, the first such one goes to the spawner to
 * be grabbed; if none does, every inactive platform is passed to the spawner instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogPlatsManagerScr : MonoBehaviour {

	public TheEndsFightManagerScr OverManager;
	/// <summary>
	/// Becomes true once the grabbed platform is OverManager's InitialPlat; the grab itself happens
	/// either way.
	/// </summary>
	public bool GrabbedFirst;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public DialogPlatsSpawnerScr Spawner;

	public GameObject[] Platters;

	public GameObject[] Shadows;
	public Player3DShadowScr[] ShadowsScrs;

	public DialogPlatformScr[] PlatScripters;

	private Explore_Movement Explorer;

	private bool Limited;

	/// <summary>
	/// Written by CheckIfOneIsGrabableM and used right after it to pick the platform handed to the
	/// spawner.
	/// </summary>
	private int PlatNumber;

	void Awake () {
		MakeArrayM ();
	}

	// Update is called once per frame
	void Update () {

		UberM ();

	}

	void UberM () {
		if (Explorer == null) {
			Explorer = Trackingtong.ExploreFiller(Explorer);
		} else {
			// Nothing else runs until every slot holds a platform.
			if (CheckIfArrayFullM() == true) {
				CheckIfScriptersFullM();
				PressControlM();

				PlatsShadowSettingM();
			}
		}
	}

	void PlatsShadowSettingM () {
		// Set true as soon as one platform is active, so false here means no platform is active
		// and every shadow is turned off.
		bool AllInactive = false;
		for (int k = 0; k < Platters.Length; k++) {
			if (Platters[k] != null) {
				if (Platters[k].activeInHierarchy == true) {
					AllInactive = true;
					break;
				}
			}
		}

		if (AllInactive == false) {
			Trackingtong.ObjectCheckDisabler(Shadows);
		} else {
			for (int k = 0; k < Platters.Length; k++) {
				if (Platters[k] != null) {
					if (Platters[k].activeInHierarchy == true) {
						// Shadows are matched to platforms by index, so Shadows needs at least as
						// many entries as Platters.
						if (ShadowsScrs[k].Target != Platters[k]) {
							ShadowsScrs[k].Target = Platters[k];
						}
						Trackingtong.ObjectCheckEnabler(Shadows[k]);
					} else {
						Trackingtong.ObjectCheckDisabler(Shadows[k]);
					}
				} else {
					Trackingtong.ObjectCheckDisabler(Shadows[k]);
				}
			}
		}
	}
	
	void PressControlM () {
		if (Input.GetButton("joystick button 2") == false && Limited == true) {
			Limited = false;
		}

		if (Trackingtong.CheckIfCanInteractNoStill(Explorer)) {
			// The scan stores the grabbable index in PlatNumber; CheckWhichIsGrabableM repeats the
			// same scan, so both find the same platform.
			if (CheckIfOneIsGrabableM()) {
				if (GrabbedFirst == false) {
					if (OverManager != null) {
						if (CheckWhichIsGrabableM() == OverManager.InitialPlat) {
							GrabbedFirst = true;
							Spawner.PlatGrabberM (Platters[PlatNumber]);
						} else {
							Spawner.PlatGrabberM (Platters[PlatNumber]);
						}
					} else {
						Spawner.PlatGrabberM (Platters[PlatNumber]);
					}
				} else {
					Spawner.PlatGrabberM (Platters[PlatNumber]);
				}
			} else {
				// Nothing is grabbable, so every inactive platform is offered to the spawner to
				// place.
				List<GameObject> InactPlats = new List<GameObject>();
				for (int k = 0; k < Platters.Length; k++) {
					if (Platters[k].activeInHierarchy == false) {
						InactPlats.Add(Platters[k]);
					}
				}
				Spawner.SpawnGrabbedPlatM(InactPlats);
			}

			Limited = true;
		}
	}

	GameObject CheckWhichIsGrabableM () {
		GameObject Platter = null;
		for (int k = 0; k < PlatScripters.Length; k++) {
			if (PlatScripters[k] != null && PlatScripters[k].CanPickup) {
				if (PlatScripters[k].gameObject.activeInHierarchy) {
					Platter = PlatScripters[k].gameObject;
					break;
				}
			}
		}
		return Platter;
	}

	bool CheckIfOneIsGrabableM () {
		bool Yea = false;
		for (int k = 0; k < PlatScripters.Length; k++) {
			if (PlatScripters[k] != null && PlatScripters[k].CanPickup) {
				if (PlatScripters[k].gameObject.activeInHierarchy) {
					PlatNumber = k;
					Yea = true;
					break;
				}
			}
		}
		return Yea;
	}

	void CheckIfScriptersFullM () {
		for (int k = 0; k < Platters.Length; k++) {
			if (Platters[k] != null) {
				PlatScripters [k] = Platters [k].GetComponent<DialogPlatformScr>();
			}
		}
	}

	/// <summary>
	/// Fills each empty slot with the first tagged Platform object not already held in the array. A
	/// final pass decides the result, because there may be fewer tagged objects than slots: with 3
	/// slots and 2 tagged platforms, the third slot stays null and this returns false.
	/// </summary>
	bool CheckIfArrayFullM () {
		bool Yaar = true;
		for (int i = 0; i < Platters.Length; i++) {
			if (Platters[i] == null) {
				Yaar = false;
			}
		}

		if (Yaar == false) {
			GameObject[] BalisAlt = GameObject.FindGameObjectsWithTag("Platform");
			for (int i = 0; i < Platters.Length; i++) {
				if (Platters[i] == null) {
					for (int k = 0; k < BalisAlt.Length; k++) {
						bool AlreadyInUse = false;
						for (int j = 0; j < Platters.Length; j++) {
							if (Platters[j] == BalisAlt[k]) {
								AlreadyInUse = true;
								break;
							}
						}

						if (AlreadyInUse == false) {
							Platters[i] = BalisAlt[k];
							Yaar = true;
							break;
						}
					}
				}
			}
		}
		
		for (int i = 0; i < Platters.Length; i++) {
			if (Platters[i] == null) {
				Yaar = false;
			}
		}
		return Yaar;
	}

	void MakeArrayM () {
		// One slot per platform the spawner allows; PlatScripters is kept the same length so both
		// can use the same index.
		Platters = new GameObject[Spawner.MaxPlats];
		PlatScripters = new DialogPlatformScr[Platters.Length];
		ShadowsScrs = new Player3DShadowScr[Shadows.Length];
		for (int k = 0; k < ShadowsScrs.Length; k++) {
			ShadowsScrs[k] = Shadows[k].GetComponent<Player3DShadowScr>();
		}
	}
}
