/*
 * Switches three dialog objects to match the fight's progress. If the saved pref already shows the
 * fight as finished, it shows only PostFight and disables itself at Start. Otherwise it shows
 * PreFight until the manager's non-combat flow is Done. After that it shows DuringFight in
 * BackActive, then PostFight in FinalTalkingM, where it stops updating.
 */
using UnityEngine;

public class SalseroEliDialogsManagerScr : MonoBehaviour {

	public PrefsBuilderScript FightPref;

	public SalserissimoManagerScr ManagerScr;

	public GameObject PreFight;
	public GameObject DuringFight;
	public GameObject PostFight;
	

	// Use this for initialization
	void Start () {
		
		// A saved value equal to FightPref.PrefValue marks the fight as already finished.
		if(PlayerPrefs.GetInt(FightPref.PrefName) == FightPref.PrefValue)
		{
			PreFight.SetActive(false);
			DuringFight.SetActive(false);
			PostFight.SetActive(true);
			enabled =false;
		}
		else{
			PreFight.SetActive(true);
			DuringFight.SetActive(false);
			PostFight.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(ManagerScr.CurrNonCombatState == SalserissimoManagerScr.NonCombatStates.Done)
		{
			switch(ManagerScr.OverCombatState)
			{
				case SalserissimoManagerScr.OverCombatStates.BackActive:
					PreFight.SetActive(false);
					DuringFight.SetActive(true);
					PostFight.SetActive(false);
					break;
				case SalserissimoManagerScr.OverCombatStates.FinalTalkingM:
					PreFight.SetActive(false);
					DuringFight.SetActive(false);
					PostFight.SetActive(true);
					enabled = false;
					break;
			}
		}
	}
}
