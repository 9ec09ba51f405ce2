/*
 * Collects the dialog data of one scene object into a localization record and defines the small
 * serializable containers that go with it. TextDialogScriptableBuilder stores a language, a scene
 * name and an object instance number, then probes the given GameObject for a fixed series of
 * dialog-bearing component types. Each match adds one DialogActorLocalizationHolderListBuilder to
 * InstanceDialogs, and the checks run one after another, so the order of entries follows the order
 * of the checks below rather than the order of components on the object. When probing is done,
 * every entry whose Dialogs list is empty is removed. The remaining classes hold lists of dialog
 * builders with plain text, and letter-to-audio-clip pairs.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Serializable lets Unity store this object's fields, and CreateAssetMenu adds an entry under the
/// editor's Create menu that makes a new asset of this type with the default file name given.
/// </summary>
[System.Serializable]
[CreateAssetMenu(fileName = "Base Text Holder", menuName = "Custom Objects/Localization Text Holder")]
public class TextDialogScriptableBuilder : ScriptableObject
{
    //This holds whatever the object currently being looked at, when you use the Localization Player Pref Manager window. 
    //if any natural NPCs are found inside the scripts, it will build them to the List below.

    public string Language;
    /// <summary>
    /// Stored exactly as passed to the building constructor; nothing here checks that a scene by
    /// this name exists.
    /// </summary>
    public string SceneName;
    /// <summary>
    /// Recorded as given, alongside SceneName, to tell apart objects in the same scene; the
    /// constructor does not derive or validate it.
    /// </summary>
    public int SceneObjectInstance;
    /// <summary>
    /// One entry per dialog source found on the object; after the building constructor finishes, no
    /// entry has an empty Dialogs list.
    /// </summary>
    public List<DialogActorLocalizationHolderListBuilder> InstanceDialogs = new List<DialogActorLocalizationHolderListBuilder>();


    /// <summary>
    /// Gives every field an empty starting value, so an instance made without a source object holds
    /// no language, scene or dialog entries.
    /// </summary>
    public TextDialogScriptableBuilder()
    {
        Language = string.Empty;
        SceneName = string.Empty;
        SceneObjectInstance = 0;
        InstanceDialogs = new List<DialogActorLocalizationHolderListBuilder>();
    }

    /// <summary>
    /// BuildFromObjt must refer to a real GameObject, because a null reference fails at the first
    /// GetComponent call below. The other three arguments are copied into the fields unchanged.
    /// </summary>
    public TextDialogScriptableBuilder(string BuildLanguage, string CurrentScene, int ObjectInstance, GameObject BuildFromObjt)
    {
        Language = BuildLanguage;
        SceneName = CurrentScene;
        SceneObjectInstance = ObjectInstance;

        // Replaces the list from the field initializer with a fresh empty one, so every entry
        // added below comes from BuildFromObjt alone.
        InstanceDialogs = new List<DialogActorLocalizationHolderListBuilder>();


        //Start by finding the NPC Dialog Scripts, where they're the normal scripts.
        if (BuildFromObjt.GetComponent<DialogScript>())
        {
            // The if test relies on Unity's implicit bool conversion of the returned component,
            // which is true only when that component is present on the object. The holder is built
            // from the component itself rather than from a list.
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(BuildFromObjt.GetComponent<DialogScript>()));
        }
        // Tested independently of DialogScript, so an object that has both components produces two
        // entries, DialogScript's first.
        if (BuildFromObjt.GetComponent<NpcConversationScript>())
        {
            // Uses the holder overload that takes an NpcConversationScript directly, like the
            // DialogScript case above.
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(BuildFromObjt.GetComponent<NpcConversationScript>()));
        }


        //Ones that have lists of DialogPrefChoosers go here:
        DialogActorLocalizationHolderListBuilder.ComesFrom ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.DialogScript;
        // Starts as an empty list; each branch below points it at a component's own list just
        // before building a holder, so no branch depends on what an earlier branch assigned.
        List<DialogPrefChooserScript> ObtDialogs = new List<DialogPrefChooserScript>();
        // From here on each branch follows one pattern: test for the component, tag the source,
        // take its list of DialogPrefChooserScript and add one holder. Several of these components
        // may sit on the same object, and each match adds its own entry.
        if (BuildFromObjt.GetComponent<AngryMobManager>())
        {
            // Every list-based branch, whatever component it reads, tags its holder with the
            // AngryMobManager source value, so the tag alone does not say which component supplied
            // the list.
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            // The list is handed to the holder constructor as it is read from the component, with
            // no filtering at this point; an empty list is dealt with by the cleanup loop at the
            // end.
            ObtDialogs = BuildFromObjt.GetComponent<AngryMobManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        // Same test-read-add pattern as the branch above, with the same source tag.
        if (BuildFromObjt.GetComponent<ArenaCageManager>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<ArenaCageManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<ArenaFirstScript>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<ArenaFirstScript>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<BachaqueroManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<BachaqueroManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<BoosFirstEncounterDialog>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            // This component keeps its list in the DialogsArray field rather than Dialogs; since
            // the value is assigned to a List of DialogPrefChooserScript, that field must be of a
            // compatible list type.
            ObtDialogs = BuildFromObjt.GetComponent<BoosFirstEncounterDialog>().DialogsArray;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<BroBlowieManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<BroBlowieManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<ChilliNpcScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<ChilliNpcScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<DrinksBlowieScript>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<DrinksBlowieScript>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<ElTerrybleSalseroScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<ElTerrybleSalseroScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<EndsHallwayIntroManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<EndsHallwayIntroManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<FactoryBigDoorCutsceneScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<FactoryBigDoorCutsceneScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<FactoryFirstDoorCutsceneManager>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<FactoryFirstDoorCutsceneManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<FactoryLightsFailScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<FactoryLightsFailScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<FifthTutorialManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<FifthTutorialManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<FirstTutorialManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<FirstTutorialManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<FloodedTreeTalkPromptScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<FloodedTreeTalkPromptScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<FourthTutorialManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<FourthTutorialManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<GraveyardRaceManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<GraveyardRaceManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<GrayKidFightManager>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<GrayKidFightManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<HandyMirrorCutSceneManager>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<HandyMirrorCutSceneManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<HeroesDropManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<HeroesDropManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<IceStoneCutsceneManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<IceStoneCutsceneManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<KitchenDrinksMixScript>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<KitchenDrinksMixScript>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<LosTerryblesBossScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<LosTerryblesBossScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<MainLabFirstSceneManager>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<MainLabFirstSceneManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<MainLabSecondSceneManager>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<MainLabSecondSceneManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<MrStitchesFightManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<MrStitchesFightManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        // This one component yields two entries instead of one, built from two separate lists on
        // it.
        if (BuildFromObjt.GetComponent<NeddleRoOmIntroManager>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            // The first of the two lists goes in first, so in InstanceDialogs the AminoDialogs
            // entry always comes directly before the LordDialogs entry from the same component.
            ObtDialogs = BuildFromObjt.GetComponent<NeddleRoOmIntroManager>().AminoDialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
            // Reassigning ObtDialogs before the second Add means the second holder receives
            // LordDialogs, not the list used for the first holder.
            ObtDialogs = BuildFromObjt.GetComponent<NeddleRoOmIntroManager>().LordDialogs;
            // Either of these two entries can still be dropped by the cleanup loop if its list is
            // empty, leaving just one.
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<NightCutscenemanagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<NightCutscenemanagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<NightFightManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<NightFightManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<PlayerDialogSwitcher>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            // Read from the Dialoggers field; otherwise handled like the other list branches.
            ObtDialogs = BuildFromObjt.GetComponent<PlayerDialogSwitcher>().Dialoggers;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<PuzzleFightManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<PuzzleFightManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<PuzzlemamPuzzle1Script>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<PuzzlemamPuzzle1Script>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<SalsaMinigameDialogScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            // Like BoosFirstEncounterDialog, this component keeps its list in a field named
            // DialogsArray.
            ObtDialogs = BuildFromObjt.GetComponent<SalsaMinigameDialogScr>().DialogsArray;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<SalserissimoManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<SalserissimoManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<SalseroFinalSceneManager>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<SalseroFinalSceneManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<SalseroPuzzlemanScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<SalseroPuzzlemanScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<SecondTutorialManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<SecondTutorialManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<ShieldIntroManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<ShieldIntroManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<ShieldRaceManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<ShieldRaceManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<ShieldSceneGangCutsceneManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<ShieldSceneGangCutsceneManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<ShieldSceneIntroCutsceneManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<ShieldSceneIntroCutsceneManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<SideChilliNpcSCr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<SideChilliNpcSCr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<SixthTutorialManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<SixthTutorialManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<SlingSceneCutsceneManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<SlingSceneCutsceneManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<StitchesFinalFightManager>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<StitchesFinalFightManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<StitchesRoomManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<StitchesRoomManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<TBurFightManager>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<TBurFightManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<TheChattersBossScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<TheChattersBossScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<TheEndsFightManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<TheEndsFightManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<TheGlitchedTransitionScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<TheGlitchedTransitionScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<ThirdTutorialManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<ThirdTutorialManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<TimsReturningManagerScr>())
        {
            // Tagged like every other list branch above.
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            // This component exposes a single dialog rather than a list, so it is wrapped in
            // ObtDialogs as a one-item list. A new list is made here so the list assigned by an
            // earlier branch is left as it was.
            ObtDialogs = new List<DialogPrefChooserScript>();
            ObtDialogs.Add(BuildFromObjt.GetComponent<TimsReturningManagerScr>().AfterTimDialog);
            // The one-item list built above is passed through the same list constructor as the
            // branches that read a whole list.
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<TreeHubEndCutsceneManager>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<TreeHubEndCutsceneManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<TreeHubSceneManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<TreeHubSceneManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<TreeSwitchesEventManagerScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<TreeSwitchesEventManagerScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<VolcanoBillboardCutsceneScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<VolcanoBillboardCutsceneScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<VonGregFightManager>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<VonGregFightManager>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        if (BuildFromObjt.GetComponent<YanijoNpcScr>())
        {
            ObtFrom = DialogActorLocalizationHolderListBuilder.ComesFrom.AngryMobManager;
            ObtDialogs = BuildFromObjt.GetComponent<YanijoNpcScr>().Dialogs;
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(ObtFrom, ObtDialogs));
        }
        // These last two checks use a third holder overload that takes the GameObject together
        // with the component, and they set no source tag of their own.
        if (BuildFromObjt.GetComponent<RandomGossipScript>())
        {
            // The holder receives both the object and the component, so whatever it reads from
            // them is decided inside that constructor.
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(BuildFromObjt, BuildFromObjt.GetComponent<RandomGossipScript>()));
        }
        if (BuildFromObjt.GetComponent<SaveBoothDialogManager>())
        {
            // Same overload as the RandomGossipScript case, so one object carrying both components
            // adds two entries in this order.
            InstanceDialogs.Add(new DialogActorLocalizationHolderListBuilder(BuildFromObjt, BuildFromObjt.GetComponent<SaveBoothDialogManager>()));
        }



        //This next part makes it so that if you have a list of dialog that isn't DialogPrefChooserScript, then it won't include
        //those scenes that don't have it

        if (InstanceDialogs.Count > 0)
        {
            // Removing from a list while walking it by index needs care: after RemoveAt the next
            // entry moves into slot i. Example with Dialogs counts [0, 0, 3]: i=0 removes and
            // steps back to -1, the loop raises it to 0, which now holds the second 0 and removes
            // it too, then i=0 holds 3 and it stays.
            for (int i = 0; i < InstanceDialogs.Count; i++)
            {
                // A list count cannot be negative, so this test is true exactly when the entry's
                // Dialogs list is empty.
                if (InstanceDialogs[i].Dialogs.Count <= 0)
                {
                    InstanceDialogs.RemoveAt(i);
                    // Steps back one so the loop's increment lands on the same index again, which
                    // now holds the entry that followed the removed one; without it, two empty
                    // entries in a row would leave the second one in place.
                    i -= 1;
                }
            }
        }
    }
}



/// <summary>
/// A ScriptableObject that can be kept as an asset and holds an ordered list of dialog builder
/// entries; a new instance starts with an empty list from the field initializer.
/// </summary>
public class BaseDialogScrObjtBuilder : ScriptableObject
{
    /// <summary>
    /// Entries keep the order they are added in, and Unity serializes each one inline because its
    /// class is marked Serializable.
    /// </summary>
    public List<ScriptableDialogBuilderScr> Dialogs = new List<ScriptableDialogBuilderScr>();
}



/// <summary>
/// Serializable lets Unity save instances of this plain class inside another object's fields, such
/// as the Dialogs list above, and show them in the Inspector.
/// </summary>
[System.Serializable]
public class ScriptableDialogBuilderScr
{
    /// <summary>
    /// Plain text stored next to the list of DialogBuilder entries; nothing in this class keeps the
    /// two in step.
    /// </summary>
    public string StraightText;
    /// <summary>
    /// Starts as an empty list for every new instance, so reading Count on a fresh entry gives 0.
    /// </summary>
    public List<DialogBuilder> Dialogs = new List<DialogBuilder>();
}



/// <summary>
/// A plain serializable pair, so an array of these can be edited in the Inspector as rows of a
/// letter and a clip.
/// </summary>
[System.Serializable]
public class AbcSoundArray
{
    //This class holds the letter into each dialog-containing characters, where each have unique dialog sounds

    public string Letter;
    /// <summary>
    /// The clip that goes with this entry's Letter; Unity stores it as a reference to an audio
    /// asset.
    /// </summary>
    public AudioClip Sound;
}
