using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Waits until every pref in SwitchPrefs holds its value (the tree switches are all pressed), then
/// stops the player for Dialogs[0] and, when that dialog ends, writes DonePref and reports Done;
/// TreeBigElevatorStarterScr waits for Done before its lever can be used. A DonePref already set
/// starts it Done.
/// </summary>
public class TreeSwitchesEventManagerScr : MonoBehaviour
{
	public enum Staters { Awaiting, Talking, Done }
	public Staters CurrState;

	public List<PrefsBuilderScript> SwitchPrefs = new List<PrefsBuilderScript>();
	public PrefsBuilderScript DonePref;

	public GameObject DialogObjt;
	DialogScript Dialogger;
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

	GameObject PlayerS;
	Explore_Movement Explorer;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Start()
	{
		Dialogger = DialogObjt.GetComponent<DialogScript>();
		if (PlayerPrefs.GetInt(DonePref.PrefName) == DonePref.PrefValue)
		{
			CurrState = Staters.Done;
		}
		else
		{
			CurrState = Staters.Awaiting;
		}
	}

	void Update()
	{
		switch (CurrState)
		{
			case Staters.Awaiting:
				AwaitingM();
				break;
			case Staters.Talking:
				TalkingM();
				break;
			case Staters.Done:
				break;
		}
	}

	void AwaitingM()
	{
		if (Explorer == null)
		{
			if (PlayerS == null)
			{
				Trackingtong.PlayerFindingMethod2(ref PlayerS);
			}
			else
			{
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		}
		// Waits for the player to be free, so the dialog does not cut into another interaction.
		else if (Trackingtong.PrefListCheckerM(SwitchPrefs) && Explorer.Over_State == Explore_Movement.Player_States.Exploring)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[0].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.Talking;
		}
	}

	void TalkingM()
	{
		if (Dialogger.enabled == false)
		{
			PlayerPrefs.SetInt(DonePref.PrefName, DonePref.PrefValue);
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			CurrState = Staters.Done;
		}
	}
}
