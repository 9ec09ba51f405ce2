/*
 * Plays save slot 1 in the Play scene, arriving at the save station as after a load, and checks
 * what a save does: the player and station states, the slot-tagged prefs, the saving icon and the
 * save file, read back with BinaryFormatter. Whether a save is offered hangs on the CanLoadScenes
 * pref, which a save sets to 0 and which later returns to 1. The second test shows that with
 * CanLoadScenes at 0 the station offers nothing and writes nothing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class J03SaveStationTests : EngineTest
{
	string SaveFile => DataPath + "SaveFile.dat";

	static SavingGameVisualFabScr SavingIcon => Object.FindObjectOfType<SavingGameVisualFabScr>();

	/// <summary>Playing slot 1 and arriving from a load, which puts the player at the save station (x = 8).</summary>
	static GameObject ArriveAtTheStation(int canLoadScenes)
	{
		PlayerPrefs.SetInt("CurrentFilePref", 1);
		PlayerPrefs.SetInt("CanLoadScenes", canLoadScenes);
		PlayerPrefs.SetString("PastScene", "Load Scene");
		Host.LoadScene(Scenes.Play);
		Host.StepSeconds(1.5f);
		return GameObject.FindGameObjectWithTag("Player");
	}

	/// <summary>The save file read back as FileGameLoaderFabScr reads it.</summary>
	SaveFileBuilderClass ReadSaveFile()
	{
		using FileStream stream = File.Open(SaveFile, FileMode.Open);
		// The stream is closed when the method returns, so the file is not held open across later
		// saves.
		return (SaveFileBuilderClass)new BinaryFormatter().Deserialize(stream);
	}

	[Fact]
	public void SavingAtTheStationWritesTheRunningPrefsIntoTheSlotAndTheSaveFile()
	{
		// progress made while playing slot 1, and what slot 2 holds from before
		PlayerPrefs.SetInt("LevelEXP", 40);
		PlayerPrefs.SetInt("PlayerLevel", 3);
		PlayerPrefs.SetInt("WorldEnemy1", 1);
		PlayerPrefs.SetInt("WorldEnemy2", 0);
		PlayerPrefs.SetInt("WorldEnemy2Bribed", 1);
		PlayerPrefs.SetFloat("CameraCountdownVal", 12.5f);
		PlayerPrefs.SetString("FileName1", "Masked Kid");
		PlayerPrefs.SetInt("PlayerLevelFile2", 5);
		PlayerPrefs.SetString("File2SaveScene", "Forest Save Room");
		GameObject player = ArriveAtTheStation(1);
		Explore_Movement moves = player.GetComponent<Explore_Movement>();
		var station = Object.FindObjectOfType<SaveStationScript>();
		// The action icon shows only because CanLoadScenes is 1; the second test proves the
		// opposite.
		Assert.True(station.ActionIcon.activeSelf);

		Host.Press("joystick button 2");
		Host.Step();

		Assert.Equal(Explore_Movement.Player_States.Interacting, moves.Over_State);
		Assert.Equal("Save Station Save", station.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		// Right after the press the save has set CanLoadScenes to 0 and copied the running prefs
		// into File1-tagged keys; TempMaxHealthFile1 gets 10 though no test set it.
		Assert.Equal(0, PlayerPrefs.GetInt("CanLoadScenes"));
		Assert.Equal(Scenes.Play, PlayerPrefs.GetString("File1SaveScene"));
		Assert.Equal(40, PlayerPrefs.GetInt("LevelEXPFile1"));
		Assert.Equal(10, PlayerPrefs.GetInt("TempMaxHealthFile1"));
		Host.Step();
		// The saving icon shows up one frame after the press.
		Assert.NotNull(SavingIcon);
		Assert.Contains(Host.Drawn, d => d.Kind == "Texture" && d.Position.width == 64);

		StepUntil(() => PlayerPrefs.GetInt("CanLoadScenes") == 1);
		SaveFileBuilderClass file = ReadSaveFile();
		// The three int lists are merged into one lookup; ToDictionary throws if two entries share
		// a PrefName.
		Dictionary<string, int> ints = file.GeneralList.Concat(file.EnemyList).Concat(file.BribeList).ToDictionary(p => p.PrefName, p => p.PrefValue);
		Assert.Equal(40, ints["LevelEXPFile1"]);
		Assert.Equal(3, ints["PlayerLevelFile1"]);
		Assert.Equal(10, ints["TempMaxHealthFile1"]);
		Assert.Equal(0, ints["WorldEnemy2File1"]);
		Assert.Equal(1, ints["WorldEnemy1File1"]);
		Assert.Equal(1, ints["WorldEnemy2BribedFile1"]);
		// The file also carries slot 2's keys, untouched by the slot 1 save.
		Assert.Equal(5, ints["PlayerLevelFile2"]);
		Dictionary<string, string> strings = file.StringsList.ToDictionary(s => s.Title, s => s.Text);
		Assert.Equal(Scenes.Play, strings["File1SaveScene"]);
		Assert.Equal("Masked Kid", strings["FileName1"]);
		Assert.Equal("Forest Save Room", strings["File2SaveScene"]);
		Dictionary<string, float> floats = file.FloatsList.ToDictionary(f => f.ParamName, f => f.ParamValue);
		Assert.Equal(12.5f, floats["File1CameraCountdownVal"]);
		// 24 for burst energy, never set here, matches what New Game writes in J02.
		Assert.Equal(24f, floats["TempMaxBurstEnergyFile1"]);

		// the station's animation ends: "Saved" floats over the player, who walks again; the icon fades away
		StepUntil(() => moves.Over_State == Explore_Movement.Player_States.Exploring, 3);
		Assert.NotNull(GameObject.Find("Saved Word(Clone)"));
		Assert.Equal("Save Station Idle", station.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		StepUntil(() => SavingIcon == null, 2);

		// a second save shows the icon again, and it fades away again
		Host.Press("joystick button 2");
		// Two steps, since the icon appears a frame after the press, as in the first save.
		Host.Step(2);
		Assert.NotNull(SavingIcon);
		StepUntil(() => SavingIcon == null, 4);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WhileScenesCannotLoadTheStationOffersNoSaveAndIgnoresThePress()
	{
		GameObject player = ArriveAtTheStation(0);
		var station = Object.FindObjectOfType<SaveStationScript>();
		Assert.False(station.ActionIcon.activeSelf);

		Host.Press("joystick button 2");
		Host.StepSeconds(1);

		Assert.Equal(Explore_Movement.Player_States.Exploring, player.GetComponent<Explore_Movement>().Over_State);
		Assert.False(station.ActionIcon.activeSelf);
		Assert.Null(SavingIcon);
		Assert.False(File.Exists(SaveFile));
		// The empty string is GetString's default, so File1SaveScene was never written.
		Assert.Equal("", PlayerPrefs.GetString("File1SaveScene"));
		Assert.Equal(0, PlayerPrefs.GetInt("CanLoadScenes"));
		Assert.Empty(Host.Exceptions);
	}
}
