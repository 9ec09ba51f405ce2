/*
 * Checks the round trip of the save file. The first test puts slot and checkpoint values into
 * PlayerPrefs, builds the saving helpers and starts a file save, then waits until CanLoadScenes
 * returns to 1. It then resets the host on the same data path and starts again from the controls
 * splash, expecting every value to be back in PlayerPrefs by the time the main menu loads. The
 * second test starts with no file and expects the splash to finish before the loader moves on to
 * the menu, with nothing restored.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class J04LoadSaveFileTests : EngineTest
{
	/// <summary>
	/// Built by plain concatenation, so the file only lands inside the data folder if DataPath ends
	/// with a separator; the door test in J06 builds the same path the same way.
	/// </summary>
	string SaveFile => DataPath + "SaveFile.dat";

	/// <summary>
	/// Stands for a scene's "Item Database" with its saving helpers: the file saver prefab (the values a save writes
	/// with) and blank prefabs for the other helpers it pools.
	/// </summary>
	static void SavingHelpers()
	{
		Host.Build(() =>
		{
			var fabs = Scenes.Obj("Item Database", "Item Database").AddComponent<SaveObjtsFabsScr>();
			var saver = Scenes.Obj("File Saver").AddComponent<FileGameSaverFabScr>();
			// One block every frame at 20 prefs per frame, at every speed setting, keeps the save
			// short enough to finish within StepUntil.
			saver.DoBlocksEveryFrames = 1;
			saver.PrefAmountPerFrame = saver.SlowerPrefAmountPerFrame = saver.FasterPrefAmountPerFrame = 20;
			saver.ListSplitterAmount = 3;
			// Only the file saver carries settings; the other five helpers are bare named objects
			// that just have to exist as prefabs.
			fabs.FileSaverFab = Host.MakePrefab(saver.gameObject).transform;
			fabs.LaggedLoaderFab = Host.MakePrefab(Scenes.Obj("Lagged Loader")).transform;
			fabs.SaverFab = Host.MakePrefab(Scenes.Obj("Saver")).transform;
			fabs.VisualSavingFab = Host.MakePrefab(Scenes.Obj("Saving Visual")).transform;
			fabs.JournalFab = Host.MakePrefab(Scenes.Obj("Journal")).transform;
			fabs.RunningCommiterFab = Host.MakePrefab(Scenes.Obj("Running Commiter")).transform;
		});
	}

	[Fact]
	public void TheSaveFileTheGameWroteIsReplayedIntoPrefsBeforeTheMenu()
	{
		// two slots and a checkpoint as playing left them; the game writes them to SaveFile.dat
		PlayerPrefs.SetInt("LevelEXPFile1", 40);
		PlayerPrefs.SetInt("PlayerLevelFile1", 3);
		PlayerPrefs.SetInt("WorldEnemy2File1", 0);
		PlayerPrefs.SetInt("WorldEnemy2BribedFile1", 1);
		PlayerPrefs.SetInt("UnbrokenShieldFile3", 1);
		PlayerPrefs.SetInt("CheckpointLevelEXP", 25);
		PlayerPrefs.SetFloat("TempMaxBurstEnergyFile1", 30);
		PlayerPrefs.SetFloat("File3CameraCountdownVal", 12.5f);
		PlayerPrefs.SetString("FileName1", "Masked Kid");
		PlayerPrefs.SetString("File1SaveScene", "Castle Save Room");
		PlayerPrefs.SetString("File3SaveScene", "Forest Save Room");
		PlayerPrefs.SetString("CheckPointScene", "Castle Hall");
		Host.LoadScene(Scenes.MainMenu);
		SavingHelpers();
		// One step puts the helpers in place before GameFileSavingM starts the save.
		Host.Step();
		GamePlayerPrefList.Database.GameFileSavingM();
		// CanLoadScenes is 0 while a save runs and back to 1 once it is done (see J06), so this
		// wait means the file is complete before the reset.
		StepUntil(() => PlayerPrefs.GetInt("CanLoadScenes") == 1);
		Assert.True(File.Exists(SaveFile));

		// the next start has only the file
		Host.Reset(DataPath);
		Scenes.Register();
		var atMenu = new Dictionary<string, object>();
		// The two values are captured at the moment the menu loads, which proves they were
		// restored before the menu and not after it.
		Host.SceneLoaded += name =>
		{
			if (name != Scenes.MainMenu) return;
			atMenu["LevelEXPFile1"] = PlayerPrefs.GetInt("LevelEXPFile1");
			atMenu["FileName1"] = PlayerPrefs.GetString("FileName1");
		};
		Host.LoadScene(Scenes.ControlsSplash);
		StepUntil(() => Application.loadedLevelName == Scenes.MainMenu);

		// The dictionary holds boxed values, so the stored type must match int and string exactly
		// for these to pass.
		Assert.Equal(40, atMenu["LevelEXPFile1"]);
		Assert.Equal("Masked Kid", atMenu["FileName1"]);
		// The remaining values only need to be present by the end.
		Assert.Equal(3, PlayerPrefs.GetInt("PlayerLevelFile1"));
		Assert.Equal(0, PlayerPrefs.GetInt("WorldEnemy2File1"));
		Assert.Equal(1, PlayerPrefs.GetInt("WorldEnemy2BribedFile1"));
		Assert.Equal(1, PlayerPrefs.GetInt("UnbrokenShieldFile3"));
		Assert.Equal(25, PlayerPrefs.GetInt("CheckpointLevelEXP"));
		Assert.Equal(30f, PlayerPrefs.GetFloat("TempMaxBurstEnergyFile1"));
		Assert.Equal(12.5f, PlayerPrefs.GetFloat("File3CameraCountdownVal"));
		Assert.Equal("Castle Save Room", PlayerPrefs.GetString("File1SaveScene"));
		Assert.Equal("Forest Save Room", PlayerPrefs.GetString("File3SaveScene"));
		Assert.Equal("Castle Hall", PlayerPrefs.GetString("CheckPointScene"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WithNoSaveFileTheLoaderWaitsForTheSplashThenLoadsNextScene()
	{
		var loaded = new List<string>();
		Host.SceneLoaded += loaded.Add;
		Host.LoadScene(Scenes.ControlsSplash);
		var splasher = Object.FindObjectOfType<ControlsSplasher>();
		var loader = Object.FindObjectOfType<FileGameLoaderFabScr>();

		// Every frame until the splash reports Done, the scene must still be the splash, so the
		// loader never leaves early.
		while (splasher.CurrState != ControlsSplasher.Staters.Done)
		{
			Assert.Equal(Scenes.ControlsSplash, Application.loadedLevelName);
			Host.Step();
		}
		// One more step lets the loader act on the finished splash.
		Host.Step();

		// The field of a destroyed component can still be read; the == null below uses Unity's
		// overloaded equality, which is true once the object is destroyed even though the
		// reference is still held.
		Assert.False(loader.Loading);
		Assert.Equal(new[] { Scenes.ControlsSplash, Scenes.MainMenu }, loaded);
		// it went with the splash it waited for
		Assert.True(loader == null);
		// The default of -1 tells a missing key apart from a stored 0.
		Assert.Equal(-1, PlayerPrefs.GetInt("LevelEXPFile1", -1));
		Assert.Empty(Host.Exceptions);
	}
}
