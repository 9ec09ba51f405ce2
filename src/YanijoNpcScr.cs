/*
 * Runs an NPC the player talks to and later picks up. Start hides it if a saved pref already marks
 * it as picked up. Each frame it first finds the player and their movement script. In Idle it
 * shows a solid or faded talk icon depending on whether the player is in the trigger, and on
 * interaction it faces the player and opens a dialog. The first talk saves FirstTalkPref. A later
 * talk saves PickedUpPref, hides the NPC and hands control to the carry manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class YanijoNpcScr : MonoBehaviour 
{

	GameObject PlayerS;
	Explore_Movement Explorer;

	public GameObject YaniObjt;
	tk2dSprite YanijoSprite;

	bool PlayerHere = false;
	public GameObject TransTalkIcon;
	public GameObject SolidTalkIcon;

	public enum Staters
	{
		Idle,
		Talking,
		Inactive
	}
	public Staters CurrState;

	public PrefsBuilderScript PickedUpPref;
	public VolcanoCarryNpcManagerScr CarryScr;
	public PrefsBuilderScript FirstTalkPref;
	public PrefsBuilderScript RePIckUpPref;

	DialogScript Dialogger; 

	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	void OnTriggerEnter(Collider Detektor)
	{
		// Until UberM finds the player, PlayerS is null and no collider matches.
		if (Detektor.gameObject == PlayerS)
		{
			PlayerHere = true;
		}
	}
	void OnTriggerExit(Collider Detektor)
	{
		if (Detektor.gameObject == PlayerS)
		{
			PlayerHere = false;
		}
	}
	void Start () 
	{
		PlayerHere = false;
		TransTalkIcon.SetActive(false);
		SolidTalkIcon.SetActive(false);
		YanijoSprite = YaniObjt.GetComponent<tk2dSprite>();
		Dialogger = GetComponent<DialogScript>();
		if (PlayerPrefs.GetInt(PickedUpPref.PrefName)!= PickedUpPref.PrefValue)
		{
			YaniObjt.SetActive(true);
			CurrState = Staters.Idle;
		}
		else
		{
			YaniObjt.SetActive(false);
			GetComponent<Collider>().enabled = false;
			CurrState = Staters.Inactive;
		}
	}
	
	void Update () 
	{
		UberM();
	}

	void UberM()
	{
		if (Explorer == null)
		{
			if (PlayerS == null)
			{
				PlayerS = Trackingtong.PlayerFindingMethod3();
			}
			else
			{
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		}
		else
		{	
			switch (CurrState)
			{
				case Staters.Idle:
				IdleM();
				break;
				case Staters.Talking:
				TalkingM();
				break;
			}
		}
	}

	void TalkingM()
	{
		// The dialog disabling itself marks the end of the conversation. The first-talk pref is
		// read at that point to decide the outcome.
		if ( !Dialogger.enabled)
		{
			if (PlayerPrefs.GetInt(FirstTalkPref.PrefName) == FirstTalkPref.PrefValue)
			{
				PlayerHere = false;
				PlayerPrefs.SetInt(PickedUpPref.PrefName,PickedUpPref.PrefValue);
				YaniObjt.SetActive(false);
				GetComponent<Collider>().enabled = false;
				CarryScr.CurrState = VolcanoCarryNpcManagerScr.Staters.Setting;
				CarryScr.enabled = true;
				CurrState = Staters.Inactive;
			}
			else
			{
				PlayerPrefs.SetInt(FirstTalkPref.PrefName,FirstTalkPref.PrefValue);
				CurrState = Staters.Idle;
			}

		}
	}

	void IdleM()
	{
		if (PlayerHere)
		{
			Trackingtong.ObjectCheckEnabler(SolidTalkIcon);
			Trackingtong.ObjectCheckDisabler(TransTalkIcon);
		}
		else
		{
			Trackingtong.ObjectCheckEnabler(TransTalkIcon);
			Trackingtong.ObjectCheckDisabler(SolidTalkIcon);
		}
		if (PlayerHere && Trackingtong.CheckIfCanInteract(Explorer))
		{
			// The sprite flips when the player stands at or to the right of the NPC.
			if (PlayerS.transform.position.x>=YaniObjt.transform.position.x)
			{
				YanijoSprite.FlipX = true;
			}
			else
			{
				YanijoSprite.FlipX = false;
			}
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;

			if (PlayerPrefs.GetInt(FirstTalkPref.PrefName) != FirstTalkPref.PrefValue)
			{
				// Dialogs needs at least two entries: index 0 for the first talk and index 1 for
				// later ones.
				Dialogger.Dialogs = Dialogs[0].Dialogs;
			}
			else
			{
				Trackingtong.DeactivateHandyM();
				Dialogger.Dialogs = Dialogs[1].Dialogs;
			}
			Trackingtong.ObjectCheckDisabler(TransTalkIcon);
			Trackingtong.ObjectCheckDisabler(SolidTalkIcon);
			Dialogger.enabled = true;
			CurrState = Staters.Talking;
		}
	}
}
