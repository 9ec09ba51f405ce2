using System;
using System.IO;
using System.Linq;
using UnityEditor;
using UnityEngine;
using Xunit;

/// <summary>The asset database keeps its files under the working directory (the project folder): here the test's own folder.</summary>
public class J41LocalizationTests : EngineTest, IDisposable
{
	readonly string Before = Directory.GetCurrentDirectory();

	public J41LocalizationTests()
	{
		Directory.SetCurrentDirectory(Root);
	}

	void IDisposable.Dispose()
	{
		Directory.SetCurrentDirectory(Before);
		Dispose();
	}

	static string Folder(string scene) => "Assets/Language Objects/Original English/" + scene;

	static TextDialogScriptableBuilder[] Assets(string scene) =>
		Directory.GetFiles(Folder(scene)).Select(AssetDatabase.LoadAssetAtPath<TextDialogScriptableBuilder>).ToArray();

	/// <summary>Enters a scene the way `scene NAME` does and lets the ripper finish it.</summary>
	static void Visit(string scene)
	{
		PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
		Application.LoadLevel(scene);
		Host.Step();
		StepUntil(() => UnityEngine.Object.FindObjectOfType<TextRipperObjtScr>().Done, 3);
	}

	static void EnterRipper()
	{
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(Scenes.TextRipper);
		StepUntil(() => UnityEngine.Object.FindObjectOfType<TextRipperObjtScr>().Done, 3);
	}

	[Fact]
	public void TheRipperKeptAcrossLoadsCommitsTheDialogsOfEachSceneItEntersOneAssetPerTalkingObject()
	{
		EnterRipper();
		// the only talker there is the player, with Elizabeth's line
		Assert.StartsWith("Main Character", Assert.Single(Assets(Scenes.TextRipper)).name);

		Visit(Scenes.Play);
		// the guard, the first door and the player: the locked door's "It's locked." is held already
		TextDialogScriptableBuilder[] room = Assets(Scenes.Play);
		Assert.Equal(new[] { "Hall", "Main", "Npc" }, room.Select(a => a.name.Split(' ')[0]).OrderBy(n => n));
		TextDialogScriptableBuilder guard = room.Single(a => a.name.StartsWith("Npc "));
		GameObject npc = GameObject.Find("Npc");
		Assert.Equal("Npc " + npc.GetInstanceID(), guard.name);
		Assert.Equal(("Original English", Scenes.Play, npc.GetInstanceID()), (guard.Language, guard.SceneName, guard.SceneObjectInstance));
		DialogActorLocalizationHolderListBuilder lines = Assert.Single(guard.InstanceDialogs);
		Assert.Equal(DialogActorLocalizationHolderListBuilder.ComesFrom.NpcScript, lines.FromScript);
		Assert.Equal(new[] { "Welcome to the castle.//NLMind the stairs.//NL//ED", "The save station is to the right.//NL//NL//ED" }, lines.Dialogs.Select(d => d.StringWithSets));
		Assert.Equal("Welcome to the castle. Mind the stairs. ", lines.Dialogs[0].ActualString);
		Assert.All(lines.Dialogs, d => Assert.Equal("Guard", d.Name));

		Visit(Scenes.BachaqueroStore);
		TextDialogScriptableBuilder shop = Assets(Scenes.BachaqueroStore).Single(a => a.name.StartsWith("Bachaquero "));
		Assert.Equal(new[] { "Psst. Bachaquero goods, cheap.", "Back again?", "Pleasure doing business." },
			shop.InstanceDialogs.Single().Dialogs.Select(d => d.ActualString.Trim()));
		Assert.Equal(3, Assets(Scenes.Play).Length);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StockTutorialLinesAndEmptyDialogsLeaveNoAssetAndTextsAlreadyHeldAreNotWrittenAgain()
	{
		EnterRipper();
		Host.Build(() =>
		{
			// one stock tutorial line keeps the whole list out; a dialog with empty lines has nothing to translate
			var stock = Scenes.Obj("Tutorial Pal").AddComponent<NpcConversationScript>();
			stock.enabled = false;
			stock.DialogsArray.Add(new DialogPrefChooserScript());
			stock.DialogsArray[0].Dialogs.Add(new DialogBuilder { Name = "Pal", Line1 = "Sup man, remember the basics", Line2 = "", Line3 = "" });
			stock.DialogsArray[0].Dialogs.Add(new DialogBuilder { Name = "Pal", Line1 = "Good luck.", Line2 = "", Line3 = "" });
			var blank = Scenes.Obj("Blank Sign").AddComponent<DialogScript>();
			blank.enabled = false;
			blank.Dialogs.Add(new DialogBuilder { Name = "Sign", Line1 = "", Line2 = "", Line3 = "" });
		});
		new PlayerTrackingFunctions().HarvestTextFromObjtsInSceneM();
		Assert.Single(Directory.GetFiles(Folder(Scenes.TextRipper))); // the player's own line only

		// the guard's room entered twice: its new instances hold the texts already kept
		Visit(Scenes.Play);
		Visit(Scenes.TextRipper);
		Visit(Scenes.Play);
		Assert.Equal(3, Directory.GetFiles(Folder(Scenes.Play)).Length);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ARipperNotSetToRipRemovesItselfAndWritesNothing()
	{
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(Scenes.Play);
		Host.Build(() => Scenes.Obj("Idle Ripper").AddComponent<TextRipperObjtScr>().HoldFrames = 10);
		Host.StepSeconds(1);
		Assert.Null(UnityEngine.Object.FindObjectOfType<TextRipperObjtScr>());
		Assert.False(Directory.Exists("Assets"));
		Assert.Empty(Host.Exceptions);
	}
}
