/*
 * Drives the main menu with simulated buttons, stick pushes and typing, and reads results from
 * drawn text, the loaded scene and PlayerPrefs. Prefs set before OpenMenu stand for what earlier
 * play left behind: slots keep data under slot-tagged keys (FileName2, LevelEXPFile3,
 * File3SaveScene), New Game resets the running keys and its slot's name and scene, and Load copies
 * the slot's keys onto the running ones.
 */
using System.Collections.Generic;
using System.Linq;
using GameJolt.API;
using UnityEngine;
using Xunit;

public class J02MainMenuTests : EngineTest
{
	static bool Shows(string text) => Host.Drawn.Any(d => d.Text == text);

	/// <summary>Presses a button for one frame and lets it go.</summary>
	static void Press(string button)
	{
		Host.Press(button);
		Host.Step(2);
	}

	/// <summary>Pushes the stick up (1) or down (-1) once and lets it back.</summary>
	static void Stick(float y)
	{
		Host.SetAxis("Y axis", y);
		Host.Step();
		Host.SetAxis("Y axis", 0);
		Host.Step();
	}

	static void OpenMenu()
	{
		Host.LoadScene(Scenes.MainMenu);
		StepUntil(() => Shows("New Game"));
	}

	[Fact]
	public void NewGameInSlotTwoSetsTheNewGamePrefsAndLoadsTheFirstScene()
	{
		// what an earlier game in slot 2 left behind
		PlayerPrefs.SetInt("LevelEXP", 55);
		PlayerPrefs.SetInt("UnbrokenShield", 0);
		PlayerPrefs.SetInt("WorldEnemy3", 0);
		PlayerPrefs.SetFloat("TempMaxBurstEnergy", 40);
		PlayerPrefs.SetString("FileName2", "Old Kid");
		PlayerPrefs.SetString("File2SaveScene", "Castle Save Room");
		var loaded = new List<string>();
		// Subscribed before OpenMenu, so the main menu's own load is the first entry.
		Host.SceneLoaded += loaded.Add;
		OpenMenu();

		Press("joystick button 0");
		// Slot 1 shows Empty because no FileName1 was set; slot 2 shows the name left in
		// FileName2.
		Assert.True(Shows("File 1  Empty") && Shows("File 2  Old Kid"));
		Stick(-1);
		Assert.Empty(Host.Exceptions);
		// (what the first scene does once loaded is not this job's)
		Press("joystick button 2");

		// Every leftover from slot 2 is overwritten with its new-game value, the slot's name
		// becomes Masked Kid and its save scene is cleared.
		Assert.Equal(new[] { Scenes.MainMenu, Scenes.Play }, loaded);
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentFilePref"));
		Assert.Equal(0, PlayerPrefs.GetInt("LevelEXP"));
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("UnbrokenShield"));
		Assert.Equal(1, PlayerPrefs.GetInt("WorldEnemy3"));
		Assert.Equal(24f, PlayerPrefs.GetFloat("TempMaxBurstEnergy"));
		Assert.Equal("Masked Kid", PlayerPrefs.GetString("FileName2"));
		Assert.Equal("", PlayerPrefs.GetString("File2SaveScene"));
		Assert.Equal("Main Menu", PlayerPrefs.GetString("PastScene"));
		Assert.Equal(1, PlayerPrefs.GetInt("CanLoadScenes"));
	}

	[Fact]
	public void LoadingSlotThreeRestoresItsPrefsAndLoadsItsSavedScene()
	{
		PlayerPrefs.SetInt("LevelEXP", 5);
		PlayerPrefs.SetInt("LevelEXPFile3", 40);
		PlayerPrefs.SetInt("PlayerLevelFile3", 3);
		PlayerPrefs.SetInt("UnbrokenShieldFile3", 1);
		PlayerPrefs.SetInt("WorldEnemy2File3", 0);
		PlayerPrefs.SetInt("WorldEnemy2BribedFile3", 1);
		PlayerPrefs.SetFloat("TempMaxBurstEnergyFile3", 30);
		PlayerPrefs.SetFloat("File3CameraCountdownVal", 12.5f);
		PlayerPrefs.SetString("FileName3", "Masked Kid");
		PlayerPrefs.SetString("File3SaveScene", "Castle Save Room");
		OpenMenu();

		Stick(-1);
		Press("joystick button 0");
		Assert.True(Shows("File 3  Masked Kid"));
		Stick(1);
		Press("joystick button 0");

		// The scene comes from File3SaveScene and each File3 key lands on its running key,
		// LevelEXP 40 replacing the 5 set above; PastScene Load Scene is what J03's
		// ArriveAtTheStation sets to mimic such an arrival.
		Assert.Equal("Castle Save Room", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentFilePref"));
		Assert.Equal(40, PlayerPrefs.GetInt("LevelEXP"));
		Assert.Equal(3, PlayerPrefs.GetInt("PlayerLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("UnbrokenShield"));
		Assert.Equal(0, PlayerPrefs.GetInt("WorldEnemy2"));
		Assert.Equal(1, PlayerPrefs.GetInt("WorldEnemy2Bribed"));
		Assert.Equal(30f, PlayerPrefs.GetFloat("TempMaxBurstEnergy"));
		Assert.Equal(12.5f, PlayerPrefs.GetFloat("CameraCountdownVal"));
		Assert.Equal("Load Scene", PlayerPrefs.GetString("PastScene"));
		Assert.Equal(1, PlayerPrefs.GetInt("CanLoadScenes"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AnEmptySlotCannotBeLoaded()
	{
		PlayerPrefs.SetString("FileName2", "Masked Kid");
		PlayerPrefs.SetString("File2SaveScene", "Castle Save Room");
		OpenMenu();

		Stick(-1);
		Press("joystick button 0");
		// Selecting slot 1 twice, with only slot 2 holding data, must load nothing; the five extra
		// frames give a load time to show.
		Press("joystick button 0");
		Host.Step(5);

		Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);
		Assert.True(Shows("File 1  Empty"));
		// The -1 default proves CurrentFilePref was never written.
		Assert.Equal(-1, PlayerPrefs.GetInt("CurrentFilePref", -1));
		Press("joystick button 1");
		Assert.True(Shows("Load"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OnAGameJoltBuildAnEmptyLoginShowsItsErrorAndANameAndTokenSignIn()
	{
		// the start's splash holds the Api Selektor, set to the build GAME_BUILD names
		Scenes.Build = ApiSelektorScr.Platforms.GamejoltBuild;
		Host.LoadScene(Scenes.Splash);
		Host.LoadScene(Scenes.MainMenu);
		var login = Object.FindObjectOfType<MainMenuScript>().GameJoltLogger;
		// The login panel must reach AtUsing before the keys below are sent to it.
		StepUntil(() => login.OverState == GameJoltLoggingScr.OverStaters.AtUsing);

		Press("return");
		Assert.True(Shows("Wrong user name or token"));
		// An empty name and token fail: the error is drawn, the menu stays hidden and no user is
		// signed in.
		Assert.False(Shows("New Game"));
		Assert.Null(GameJoltAPI.Instance.CurrentUser);

		Host.Type("kid");
		Host.Step();
		// Tab moves from the name field to the token field between the two Type calls.
		Press("tab");
		Host.Type("token");
		Host.Step();
		Press("return");

		Assert.Equal("kid", GameJoltAPI.Instance.CurrentUser.Name);
		Assert.Equal("token", GameJoltAPI.Instance.CurrentUser.Token);
		Assert.True(Shows("New Game"));
		Assert.Empty(Host.Exceptions);
	}
}
