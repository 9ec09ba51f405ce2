using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unlocks combat options one at a time for the tutorials. Each option has a CombatObjtAblerScr prompt
/// that keeps the option's HUD object hidden until it is activated here; the prompt then fades in over
/// the object, flashes (showing the object and calling ActivateParticlerM) and fades out. CurrState is
/// Colapsing while any activated prompt is still up and FullyColapsed once they are all gone, which is
/// what the tutorials wait for before pointing the arrow at the new option.
/// </summary>
public class CombatLimitersManagerScr : MonoBehaviour {

	public enum Staters {
		FullyColapsed, Colapsing
	}
	public Staters CurrState;

	public CombatObjtAblerScr HammerAbler;
	public CombatObjtAblerScr PotionAbler;
	public CombatObjtAblerScr TalkAbler;
	public CombatObjtAblerScr SwordAbler;

	/// <summary>
	/// The star bursts played where a prompt flashes; a prompt booted with a number uses the burst of
	/// that index, so two prompts flashing together (the tutorial skips) get one each.
	/// </summary>
	public ParticleSystem[] Particlers;

	List<CombatObjtAblerScr> ShowingAblers = new List<CombatObjtAblerScr>();

	void Update () {
		if (CurrState == Staters.Colapsing) {
			// A prompt is gone once it is Done, or inactive: it turns itself off at the end of its
			// fade out, and at the start when its option was already unlocked.
			ShowingAblers.RemoveAll(Abler => Abler.CurrState == CombatObjtAblerScr.Staters.Done || !Abler.gameObject.activeInHierarchy);
			if (ShowingAblers.Count == 0) {
				CurrState = Staters.FullyColapsed;
			}
		}
	}

	public void ActivateOne (CombatObjtAblerScr Abler) {
		Abler.MakeBootM();
		ShowingAblerM(Abler);
	}

	public void ActivateOne (CombatObjtAblerScr Abler, int Spec) {
		Abler.MakeBootM(Spec);
		ShowingAblerM(Abler);
	}

	void ShowingAblerM (CombatObjtAblerScr Abler) {
		ShowingAblers.Add(Abler);
		CurrState = Staters.Colapsing;
	}

	public void ActivateParticlerM (Vector3 Pooser, Color Colort) {
		ActivateParticlerM(Pooser, Colort, 0);
	}

	public void ActivateParticlerM (Vector3 Pooser, Color Colort, int Spec) {
		Particlers[Spec].transform.position = Pooser;
		Particlers[Spec].startColor = Colort;
		Particlers[Spec].Play();
	}
}
