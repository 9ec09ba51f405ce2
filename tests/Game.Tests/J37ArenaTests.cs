/*
 * Plays the island arena with simulated input. Enter loads the scene, closes the opening talk and
 * presses button 0 until the player is up from the face-down start. Walking then sends up a
 * platform with a foe, and each round is fought with the attack button. After two rounds, the
 * final talk clears the arena and the cage counts down to raise its gate. The second test lets the
 * foe win and checks that the game over leaves everything uncleared.
 */
using UnityEngine;
using Xunit;

public class J37ArenaTests : EngineTest
{
	ArenaFirstScript Arena;
	ArenaCageManager Cage;
	Explore_Movement Player;

	/// <summary>Enters the arena from the main room as a door does, then gets up from the cage's face-down start.</summary>
	void Enter()
	{
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(Scenes.Arena);
		Host.StepSeconds(2);
		Arena = Object.FindObjectOfType<ArenaFirstScript>();
		Cage = Object.FindObjectOfType<ArenaCageManager>();
		Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
		Talk();
		Assert.Equal(Explore_Movement.Player_States.FacePlanting, Player.Over_State);
		// Four presses of button 0, 0.4 s apart, get the player up.
		for (int i = 0; i < 4; i++)
		{
			Host.Press("joystick button 0");
			Host.StepSeconds(0.4f);
		}
		Assert.Equal(Explore_Movement.Player_States.Exploring, Player.Over_State);
	}

	static void Walk(float x, float seconds)
	{
		Host.SetAxis("X axis", x);
		Host.StepSeconds(seconds);
		Host.SetAxis("X axis", 0);
		Host.StepSeconds(0.5f);
	}

	/// <summary>Completes the line being typed, then closes the talk.</summary>
	static void Talk()
	{
		// The first press completes the typed line and the second closes it; the waits let typing
		// start and finish.
		Host.StepSeconds(0.5f);
		Host.Press("joystick button 2");
		Host.StepSeconds(1);
		Host.Press("joystick button 2");
		Host.StepSeconds(0.5f);
	}

	void WalkIntoTheFoe()
	{
		StepUntil(() => Arena.CurrState == ArenaFirstScript.ArenaStates.Fighting);
		// Walks right until contact starts the fight.
		Host.SetAxis("X axis", 1);
		StepUntil(() => Player.Over_State == Explore_Movement.Player_States.Fighting, 3);
		Host.SetAxis("X axis", 0);
		Host.StepSeconds(0.5f);
	}

	/// <summary>Walks into the enemy the platform brought up and swings until the fight is over.</summary>
	void BeatTheRound()
	{
		WalkIntoTheFoe();
		// Up to 5 swings, one a second; the round is won once the player is back in Exploring.
		for (int i = 0; i < 5 && Player.Over_State == Explore_Movement.Player_States.Fighting; i++)
		{
			Host.Press("joystick button 2");
			Host.StepSeconds(1);
		}
		Assert.Equal(Explore_Movement.Player_States.Exploring, Player.Over_State);
	}

	[Fact]
	public void TwoRoundsBeatenEndInTheFinalTalkThePrefAndTheCageGateRising()
	{
		Enter();
		Walk(1, 2);
		Assert.Equal(ArenaFirstScript.ArenaStates.SendingPlat, Arena.CurrState);
		Assert.Equal("Arena Castle Closed", Arena.LeavingCastle.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.False(GameObject.Find("Arena Exit"));
		Talk();
		BeatTheRound();
		Assert.Equal(1, Arena.RoundCounter);
		// The round's object is gone once the round is beaten.
		Assert.True(GameObject.Find("Round 1") == null);

		// the next round waits for the player to step more than 4 from the centre
		Host.StepSeconds(2);
		Assert.Equal(ArenaFirstScript.ArenaStates.AfterFight, Arena.CurrState);
		// Two seconds walking left takes the player past that distance on the other side.
		Walk(-1, 2);
		Assert.Equal(ArenaFirstScript.ArenaStates.SendingPlat, Arena.CurrState);
		Talk();
		BeatTheRound();
		Assert.Equal(ArenaFirstScript.ArenaStates.AfterFight, Arena.CurrState);
		Assert.Equal(ArenaCageManager.ScriptStates.Counting, Cage.CurrState);

		StepUntil(() => Arena.CurrState == ArenaFirstScript.ArenaStates.FinalTalk, 2);
		// The clear pref is written only in the final talk.
		Assert.Equal(0, PlayerPrefs.GetInt("IslandArenaCleared"));
		Talk();
		Assert.Equal(ArenaFirstScript.ArenaStates.Done, Arena.CurrState);
		Assert.Equal(1, PlayerPrefs.GetInt("IslandArenaCleared"));
		Assert.Equal("Arena Castle Open", Arena.LeavingCastle.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.True(GameObject.Find("Arena Exit") && GameObject.Find("Yano Papi"));

		// After the announcement the gate rises and the cage disables itself, with the player's
		// level EXP at 20.
		StepUntil(() => Cage.CurrState == ArenaCageManager.ScriptStates.Announcing, 5);
		Talk();
		StepUntil(() => !Cage.enabled, 3);
		Assert.True(Cage.Gate.transform.position.y > 5);
		Assert.Equal(20, PlayerPrefs.GetInt("LevelEXP"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void APlayerBeatenInARoundGetsTheGameOverAndTheArenaStaysUncleared()
	{
		Enter();
		Walk(1, 2);
		Talk();
		WalkIntoTheFoe();

		// With no attack presses the foe wins, and the game-over script turns on within 30 s.
		StepUntil(() => Player.GetComponent<GameOverPlayerScript>().enabled, 30);

		Assert.Equal(Explore_Movement.Player_States.Dead, Player.Over_State);
		Assert.Equal(0, Arena.RoundCounter);
		// The cage never left PreCounting, and no round was counted.
		Assert.Equal(ArenaCageManager.ScriptStates.PreCounting, Cage.CurrState);
		Assert.Equal(0, PlayerPrefs.GetInt("IslandArenaCleared"));
		Assert.Empty(Host.Exceptions);
	}
}
