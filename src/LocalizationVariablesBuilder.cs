using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One localizable entry. ActualString joins lines with spaces. StringWithSets puts //NL between
/// lines and //ED at the end of each set.
/// </summary>
[System.Serializable]
public class DialogActorLocalizationHolder
{
	public string Name;
	public string ActualString;
	public string StringWithSets;

	/// <summary>
	/// Fields start empty, never null.
	/// </summary>
	public DialogActorLocalizationHolder()
	{
		Name = string.Empty;
		ActualString = string.Empty;
		StringWithSets = string.Empty;
	}

	/// <summary>
	/// Lines "A", "B", "C" give ActualString "A B C" and StringWithSets "A//NLB//NLC//ED".
	/// </summary>
	public DialogActorLocalizationHolder(DialogBuilder InputDialog)
	{
		Name = InputDialog.Name;
		ActualString = string.Empty;
		ActualString = ActualString + InputDialog.Line1 + " ";
		ActualString = ActualString + InputDialog.Line2 + " ";
		ActualString += InputDialog.Line3;
		StringWithSets = string.Empty;
		StringWithSets = StringWithSets + InputDialog.Line1 + "//NL";
		StringWithSets = StringWithSets + InputDialog.Line2 + "//NL";
		StringWithSets = StringWithSets + InputDialog.Line3 + "//ED";
	}

	/// <summary>
	/// Three options of four lines each. Every option closes with //ED, so one entry holds three
	/// sets. ActualString ends with a trailing space.
	/// </summary>
	public DialogActorLocalizationHolder(GameObject FromObjt, RandomGossipScript InputDialog)
	{
		Name = FromObjt.name;
		ActualString = string.Empty;
		ActualString = ActualString + InputDialog.Opt1Line1 + " ";
		ActualString = ActualString + InputDialog.Opt1Line2 + " ";
		ActualString = ActualString + InputDialog.Opt1Line3 + " ";
		ActualString = ActualString + InputDialog.Opt1Line4 + " ";
		ActualString = ActualString + InputDialog.Opt2Line1 + " ";
		ActualString = ActualString + InputDialog.Opt2Line2 + " ";
		ActualString = ActualString + InputDialog.Opt2Line3 + " ";
		ActualString = ActualString + InputDialog.Opt2Line4 + " ";
		ActualString = ActualString + InputDialog.Opt3Line1 + " ";
		ActualString = ActualString + InputDialog.Opt3Line2 + " ";
		ActualString = ActualString + InputDialog.Opt3Line3 + " ";
		ActualString = ActualString + InputDialog.Opt3Line4 + " ";

		StringWithSets = string.Empty;
		StringWithSets = StringWithSets + InputDialog.Opt1Line1 + "//NL";
		StringWithSets = StringWithSets + InputDialog.Opt1Line2 + "//NL";
		StringWithSets = StringWithSets + InputDialog.Opt1Line3 + "//NL";
		StringWithSets = StringWithSets + InputDialog.Opt1Line4 + "//ED";
		StringWithSets = StringWithSets + InputDialog.Opt2Line1 + "//NL";
		StringWithSets = StringWithSets + InputDialog.Opt2Line2 + "//NL";
		StringWithSets = StringWithSets + InputDialog.Opt2Line3 + "//NL";
		StringWithSets = StringWithSets + InputDialog.Opt2Line4 + "//ED";
		StringWithSets = StringWithSets + InputDialog.Opt3Line1 + "//NL";
		StringWithSets = StringWithSets + InputDialog.Opt3Line2 + "//NL";
		StringWithSets = StringWithSets + InputDialog.Opt3Line3 + "//NL";
		StringWithSets = StringWithSets + InputDialog.Opt3Line4 + "//ED";
	}

	/// <summary>
	/// Type 0 to 3 selects the paying, successful, failed or regretted pair. Any other value leaves
	/// both strings empty.
	/// </summary>
	public DialogActorLocalizationHolder(GameObject FromObjt,SaveBoothDialogManager InputDialog,int Type)
	{
		Name = FromObjt.name;
		ActualString = string.Empty;
		StringWithSets = string.Empty;
		switch(Type)
		{
		case 0:
			ActualString = ActualString + InputDialog.PayingLine1 + " ";
			ActualString = ActualString + InputDialog.PayingLine2 + " ";
			StringWithSets = StringWithSets + InputDialog.PayingLine1 + "//NL";
			StringWithSets = StringWithSets + InputDialog.PayingLine2 + "//ED";
			break;
		case 1:
			ActualString = ActualString + InputDialog.SuccesfulLine1 + " ";
			ActualString = ActualString + InputDialog.SuccesfulLine2 + " ";
			StringWithSets = StringWithSets + InputDialog.SuccesfulLine1 + "//NL";
			StringWithSets = StringWithSets + InputDialog.SuccesfulLine2 + "//ED";
			break;
		case 2:
			ActualString = ActualString + InputDialog.FailedLine1 + " ";
			ActualString = ActualString + InputDialog.FailedLine2 + " ";
			StringWithSets = StringWithSets + InputDialog.FailedLine1 + "//NL";
			StringWithSets = StringWithSets + InputDialog.FailedLine2 + "//ED";
			break;
		case 3:
			ActualString = ActualString + InputDialog.RegretedLine1 + " ";
			ActualString = ActualString + InputDialog.RegretedLine2 + " ";
			StringWithSets = StringWithSets + InputDialog.RegretedLine1 + "//NL";
			StringWithSets = StringWithSets + InputDialog.RegretedLine2 + "//ED";
			break;
		}
	}
}

[System.Serializable]
public class DialogActorLocalizationHolderListBuilder
{
	/// <summary>
	/// Unity serializes enums by index. Inserting or reordering values changes what saved data
	/// means, so new values go at the end.
	/// </summary>
	public enum ComesFrom
	{
		DialogScript,NpcScript,
		AngryMobManager,
		ArenaCageManager,
		ArenaFirstScript,
		BachaqueroManagerScr,
		BoosFirstEncounterDialog,
		BroBlowieManagerScr,
		BroBlowieNpcScr,
		CheeringDialogManagerScr,
		ChilliNpcScr,
		DrinksBlowieScript,
		ElTerrybleSalseroScr,
		EndsHallwayIntroManagerScr,
		EnemyBribeScr,
		FactoryBigDoorCutsceneScr,
		FactoryFirstDoorCutsceneManager,
		FactoryLightsFailScr,
		FifthTutorialManagerScr,
		FirstTutorialManagerScr,
		FloodedTreeTalkPromptScr,
		FourthTutorialManagerScr,
		GraveyardRaceManagerScr,
		GrayKidFightManager,
		HandyMirrorCutSceneManager,
		HeroesDropManagerScr,
		IceStoneCutsceneManagerScr,
		KitchenDrinksMixScript,
		LosTerryblesBossScr,
		MainLabFirstSceneManager,
		MainLabSecondSceneManager,
		MrStitchesFightManagerScr,
		NeddleRoOmIntroManager,
		NightCutscenemanagerScr,
		NightFightManagerScr,
		PlayerDialogHolder,
		PlayerDialogSwitcher,
		PuzzleFightManagerScr,
		PuzzlemamPuzzle1Script,
		SalsaMinigameDialogScr,
		SalserissimoManagerScr,
		SalseroFinalSceneManager,
		SalseroPuzzlemanScr,
		SecondTutorialManagerScr,
		ShieldIntroManagerScr,
		ShieldRaceManagerScr,
		ShieldSceneGangCutsceneManagerScr,
		ShieldSceneIntroCutsceneManagerScr,
		SideChilliNpcSCr,
		SixthTutorialManagerScr,
		SlingSceneCutsceneManagerScr,
		StitchesFinalFightManager,
		StitchesRoomManagerScr,
		StoryIceCompManager,
		TBurFightManager,
		TheChattersBossScr,
		TheEndsFightManagerScr,
		TheGlitchedTransitionScr,
		ThirdTutorialManagerScr,
		TimsReturningManagerScr,
		TreeHubEndCutsceneManager,
		TreeHubSceneManagerScr,
		TreeSwitchesEventManagerScr,
		VolcanoBillboardCutsceneScr,
		VonGregFightManager,
		YanijoNpcScr,
		RandomGossipScript,
		SaveBoothDialogScript
	}
	public ComesFrom FromScript;
	public List<DialogActorLocalizationHolder> Dialogs = new List<DialogActorLocalizationHolder> ();

	public DialogActorLocalizationHolderListBuilder()
	{
		FromScript = ComesFrom.DialogScript;
		Dialogs = new List<DialogActorLocalizationHolder> ();
	}

	public DialogActorLocalizationHolderListBuilder(GameObject FromObjt,RandomGossipScript BaseScript)
	{
		FromScript = ComesFrom.RandomGossipScript;
		Dialogs = new List<DialogActorLocalizationHolder> ();
		// Adds an entry only if at least one of the twelve lines differs from string.Empty. A null
		// line counts as filled.
		if (BaseScript.Opt1Line1 != string.Empty || BaseScript.Opt1Line2 != string.Empty || BaseScript.Opt1Line3 != string.Empty || BaseScript.Opt1Line4 != string.Empty ||
			BaseScript.Opt2Line1 != string.Empty || BaseScript.Opt2Line2 != string.Empty || BaseScript.Opt2Line3 != string.Empty || BaseScript.Opt2Line4 != string.Empty ||
			BaseScript.Opt3Line1 != string.Empty || BaseScript.Opt3Line2 != string.Empty || BaseScript.Opt3Line3 != string.Empty || BaseScript.Opt3Line4 != string.Empty) 
		{
			Dialogs.Add (new DialogActorLocalizationHolder(FromObjt,BaseScript));
		}
	}

	public DialogActorLocalizationHolderListBuilder(GameObject FromObjt,SaveBoothDialogManager BaseScript)
	{
		FromScript = ComesFrom.DialogScript;
		Dialogs = new List<DialogActorLocalizationHolder> ();
		// Always adds four entries, one per Type, even when their lines are empty.
		Dialogs.Add(new DialogActorLocalizationHolder(FromObjt,BaseScript,0));
		Dialogs.Add(new DialogActorLocalizationHolder(FromObjt,BaseScript,1));
		Dialogs.Add(new DialogActorLocalizationHolder(FromObjt,BaseScript,2));
		Dialogs.Add(new DialogActorLocalizationHolder(FromObjt,BaseScript,3));
	}

	public DialogActorLocalizationHolderListBuilder(DialogScript BaseScript)
	{
		FromScript = ComesFrom.DialogScript;
		Dialogs = new List<DialogActorLocalizationHolder> ();
		if (BaseScript.Dialogs.Count > 0) 
		{
			for (int i = 0; i < BaseScript.Dialogs.Count; i++)
			{
				// The check receives the whole list, not entry i. If any entry in it is blank or a
				// stock line, nothing from that list is added. Otherwise every entry is added.
				if (!CheckIfNotBaseDialogM (BaseScript.Dialogs)) 
				{
					Dialogs.Add (new DialogActorLocalizationHolder(BaseScript.Dialogs[i]));
				}
			}
		}
	}

	public DialogActorLocalizationHolderListBuilder(NpcConversationScript BaseScript)
	{
		FromScript = ComesFrom.NpcScript;
		Dialogs = new List<DialogActorLocalizationHolder> ();
		if (BaseScript.DialogsArray.Count > 0) 
		{
			for (int i = 0; i < BaseScript.DialogsArray.Count; i++)//DialogsArray
			{
				if (BaseScript.DialogsArray[i].Dialogs.Count > 0)
				{
					for (int j = 0; j < BaseScript.DialogsArray[i].Dialogs.Count; j++)
					{
						// Same rule per inner list: one blank or stock entry excludes that whole
						// list.
						if (!CheckIfNotBaseDialogM (BaseScript.DialogsArray[i].Dialogs)) 
						{
							Dialogs.Add (new DialogActorLocalizationHolder(BaseScript.DialogsArray[i].Dialogs[j]));
						}
					}
				}
			}
		}
	}

	public DialogActorLocalizationHolderListBuilder(ComesFrom Source,List<DialogPrefChooserScript> DialogList)
	{
		FromScript = ComesFrom.NpcScript;
		Dialogs = new List<DialogActorLocalizationHolder> ();
		if (DialogList.Count > 0) 
		{
			for (int i = 0; i < DialogList.Count; i++)//DialogsArray
			{
				if (DialogList[i].Dialogs.Count > 0) 
				{
					for (int j = 0; j < DialogList[i].Dialogs.Count; j++)
					{
						// Same all-or-nothing rule for each chooser's list.
						if (!CheckIfNotBaseDialogM (DialogList[i].Dialogs)) 
						{
							Dialogs.Add (new DialogActorLocalizationHolder(DialogList[i].Dialogs[j]));
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// True when any entry has all three lines empty or matches a stock tutorial phrase in any one
	/// line. Matching is case-sensitive Contains. A null line throws unless all three are empty
	/// strings.
	/// </summary>
	bool CheckIfNotBaseDialogM(List<DialogBuilder> DiagsArray)
	{
		bool ToReturn = false;
		if (DiagsArray.Count > 0) 
		{
			for (int i = 0; i < DiagsArray.Count; i++) 
			{
				bool ToCheck = false;
				if (DiagsArray [i].Line1 == string.Empty && DiagsArray [i].Line2 == string.Empty && DiagsArray [i].Line3 == string.Empty) 
				{
					ToCheck = true;
				}
				// Phrases must match the stored text exactly, spelling included.
				if (DiagsArray [i].Line1.Contains ("Sup man, remember the basics") || 
					DiagsArray [i].Line2.Contains ("of combat? You press A or") || 
					DiagsArray [i].Line3.Contains ("Enter wjile selecting the handle")) 
				{
					ToCheck = true;
				}
				if (DiagsArray [i].Line1.Contains ("don't understand? don't worry") || 
					DiagsArray [i].Line2.Contains ("I'm sure someone out there ") || 
					DiagsArray [i].Line3.Contains ("does.")) 
				{
					ToCheck = true;
				}
				if (DiagsArray [i].Line1.Contains ("This way there is a Human,") || 
					DiagsArray [i].Line2.Contains ("a HUMAN VILLAGE, things like") || 
					DiagsArray [i].Line3.Contains ("you aren't welcomed there")) 
				{
					// These lines count as stock everywhere except while "Forest Scene Cave" is
					// the loaded scene.
					if (Application.loadedLevelName != "Forest Scene Cave") 
					{
						ToCheck = true;
					}
				}
				if (DiagsArray [i].Line1.Contains ("so why don't you just turn back") || 
					DiagsArray [i].Line2.Contains ("there is nothing for you there.")) 
				{
					if (Application.loadedLevelName != "Forest Scene Cave") 
					{
						ToCheck = true;
					}
				}
				if (DiagsArray [i].Line1.Contains ("You looking for the elevator") || 
					DiagsArray [i].Line2.Contains ("key? Some weird fella just") || 
					DiagsArray [i].Line3.Contains ("came for the same thing.")) 
				{
					// Likewise kept only while "Forest Scene 7" is loaded.
					if (Application.loadedLevelName != "Forest Scene 7") 
					{
						ToCheck = true;
					}
				}
				if (DiagsArray [i].Line1.Contains ("Though the guy who has it is") || 
					DiagsArray [i].Line2.Contains ("in the bathroom, you can go") || 
					DiagsArray [i].Line3.Contains ("ask him.")) 
				{
					if (Application.loadedLevelName != "Forest Scene 7") 
					{
						ToCheck = true;
					}
				}
				// The first hit ends the scan.
				if (ToCheck) 
				{
					ToReturn = true;
					break;
				}
			}
		}
		return ToReturn;
	}
}
