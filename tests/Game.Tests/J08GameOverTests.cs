using System.Linq;
using UnityEngine;
using Xunit;

public class J08GameOverTests : EngineTest
{
	static bool Shows(string text) => Host.Drawn.Any(d => d.Text == text);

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

	/// <summary>
	/// Slot 1 was saved in the playable scene with 40 EXP and the second enemy beaten; since then the player got to
	/// 70 EXP. The player arrives from the main menu and walks in once the fade is over.
	/// </summary>
	static GameObject PlayingSlotOne()
	{
		PlayerPrefs.SetInt("CurrentFilePref", 1);
		PlayerPrefs.SetString("FileName1", "Masked Kid");
		PlayerPrefs.SetString("File1SaveScene", Scenes.Play);
		PlayerPrefs.SetInt("LevelEXPFile1", 40);
		PlayerPrefs.SetInt("WorldEnemy2File1", 0);
		PlayerPrefs.SetInt("LevelEXP", 70);
		PlayerPrefs.SetInt("WorldEnemy2", 1);
		PlayerPrefs.SetString("PastScene", "Main Menu");
		Host.LoadScene(Scenes.Play);
		Host.StepSeconds(1);
		return GameObject.FindGameObjectWithTag("Player");
	}

	/// <summary>
	/// What a checkpoint would leave (no script in src/ writes these): its mark kept in slot 1, the scene and entry to
	/// come back to, and the values at the checkpoint.
	/// </summary>
	static void CheckpointMade()
	{
		PlayerPrefs.SetInt("CheckpointMadeFile1", 1);
		PlayerPrefs.SetString("CheckPointScene", Scenes.Play);
		PlayerPrefs.SetString("CheckSpawnPoint", "Castle Hall");
		PlayerPrefs.SetInt("CheckpointLevelEXP", 55);
		PlayerPrefs.SetInt("CheckpointWorldEnemy2", 0);
	}

	/// <summary>A hit bigger than the player's 10 health, through the game's own damage (the hazards' PlayerDamageAndToss).</summary>
	static GameOverPlayerScript Die(GameObject player)
	{
		new PlayerTrackingFunctions().PlayerDamageAndToss(player, 12, Vector3.up, 1);
		var over = player.GetComponent<GameOverPlayerScript>();
		StepUntil(() => over.enabled, 1);
		Host.Step();
		return over;
	}

	/// <summary>The new player the spawner made after the menu's load, alive and playing.</summary>
	static GameObject Respawned(GameObject dead)
	{
		StepUntil(() => dead == null, 2);
		Host.StepSeconds(1);
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
		Assert.Equal(10, player.GetComponent<PlayerHeatlhScript>().CurrentHealth);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.GetComponent<Explore_Movement>().Over_State);
		Assert.False(player.GetComponent<GameOverPlayerScript>().enabled);
		return player;
	}

	[Fact]
	public void AtZeroHealthThePlayerDiesAndTheMenuOffersLoadWhichRestoresTheSlotAndLoadsItsScene()
	{
		GameObject player = PlayingSlotOne();
		Explore_Movement moves = player.GetComponent<Explore_Movement>();

		Die(player);

		Assert.False(moves.enabled);
		Assert.Equal(Explore_Movement.Player_States.Dead, moves.Over_State);
		Assert.Equal(-3f, player.transform.position.z);
		Assert.False(player.GetComponent<Collider>().enabled);
		Assert.Equal("Mr Handy Manager", player.transform.parent.name);
		Assert.NotNull(GameObject.Find("Elizabetha Mourning(Clone)"));
		// no checkpoint in this slot: only Load and Quit?, the cursor on Load with its help line
		Assert.True(Shows("Load") && Shows("Quit?") && Shows("Load the last save"));
		Assert.False(Shows("Continue"));

		Press("joystick button 0");
		Host.StepSeconds(1);

		Assert.Equal(Scenes.Play, Application.loadedLevelName);
		Assert.Equal(40, PlayerPrefs.GetInt("LevelEXP"));
		Assert.Equal(0, PlayerPrefs.GetInt("WorldEnemy2"));
		Assert.Equal("Load Scene", PlayerPrefs.GetString("PastScene"));
		GameObject again = Respawned(player);
		// the load's entry: at the save station
		Assert.Equal(8f, again.transform.position.x);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WithACheckpointContinueIsOfferedFirstAndRestoresTheCheckpointInItsScene()
	{
		CheckpointMade();
		GameObject player = PlayingSlotOne();

		Die(player);

		Assert.True(Shows("Continue") && Shows("Load") && Shows("Quit?"));
		Assert.True(Shows("Start again from the last checkpoint"));

		Press("joystick button 0");
		Host.StepSeconds(1);

		Assert.Equal(Scenes.Play, Application.loadedLevelName);
		Assert.Equal(55, PlayerPrefs.GetInt("LevelEXP"));
		Assert.Equal(0, PlayerPrefs.GetInt("WorldEnemy2"));
		Assert.Equal("Castle Hall", PlayerPrefs.GetString("PastScene"));
		GameObject again = Respawned(player);
		// this room has no entry from "Castle Hall": the spawner's fallback spot
		Assert.Equal(0f, again.transform.position.x);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void QuitAsksFirstNoGoesBackAndYesLeavesTheDeadPlayerForTheMainMenu()
	{
		GameObject player = PlayingSlotOne();
		Die(player);

		Stick(-1);
		Assert.True(Shows("Back to the main menu"));
		Press("joystick button 0");
		Assert.True(Shows("No") && Shows("Yes"));
		Assert.False(Shows("Load"));
		// the prompt opens on No
		Press("joystick button 0");
		Assert.True(Shows("Load") && Shows("Quit?"));
		Assert.Equal(Scenes.Play, Application.loadedLevelName);

		Press("joystick button 0");
		Stick(1);
		Press("joystick button 0");

		Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);
		Assert.True(player == null);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Player"));
		Assert.Equal(70, PlayerPrefs.GetInt("LevelEXP"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LoadOnASlotNeverSavedStartsANewGame()
	{
		GameObject player = PlayingSlotOne();
		PlayerPrefs.SetString("File1SaveScene", "");
		Die(player);

		Press("joystick button 0");
		Host.StepSeconds(1);

		Assert.Equal(Scenes.Play, Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("LevelEXP"));
		Assert.Equal(1, PlayerPrefs.GetInt("WorldEnemy2"));
		Assert.Equal("Main Menu", PlayerPrefs.GetString("PastScene"));
		Assert.Equal(0f, Respawned(player).transform.position.x);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void InAJustReloadSceneContinueRestartsTheSceneAndKeepsTheRunningValues()
	{
		CheckpointMade();
		GameObject player = PlayingSlotOne();
		player.GetComponent<GameOverPlayerScript>().JustReloadScenes = new[] { Scenes.Play };
		Die(player);

		Press("joystick button 0");
		Host.StepSeconds(1);

		Assert.Equal(Scenes.Play, Application.loadedLevelName);
		Assert.Equal(70, PlayerPrefs.GetInt("LevelEXP"));
		Assert.Equal(1, PlayerPrefs.GetInt("WorldEnemy2"));
		Assert.Equal("Main Menu", PlayerPrefs.GetString("PastScene"));
		Respawned(player);
		Assert.Empty(Host.Exceptions);
	}
}
