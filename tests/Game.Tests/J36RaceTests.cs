/*
 * Runs the graveyard race with simulated talk presses and the X axis. The first talk sets a pref,
 * and the second starts a countdown into the race. The tests check the winner's reward and pref,
 * where both racers are placed afterwards, the finished state on a revisit, and the reload for a
 * rematch after a loss. Race and Player are fields, looked up again whenever the scene is
 * reloaded.
 */
using UnityEngine;
using Xunit;

public class J36RaceTests : EngineTest
{
	GraveyardRaceManagerScr Race;
	Explore_Movement Player;

	void Enter()
	{
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(Scenes.Race);
		Host.StepSeconds(1.5f);
		Race = Object.FindObjectOfType<GraveyardRaceManagerScr>();
		Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	/// <summary>Opens the talk, completes its line and closes it.</summary>
	void Talk()
	{
		Host.Press("joystick button 2");
		Host.StepSeconds(1);
		Close();
	}

	/// <summary>Completes the line of the open talk and closes it.</summary>
	void Close()
	{
		var talk = Race.DialogObjt.GetComponent<DialogScript>();
		// Up to 4 presses a second apart, enough to complete a typed line and close it; the
		// assertion fails if the dialog is still open.
		for (int i = 0; i < 4 && talk.enabled; i++)
		{
			Host.Press("joystick button 2");
			Host.StepSeconds(1);
		}
		Assert.False(talk.enabled);
	}

	/// <summary>The first talk sets the raced-once pref; the second is the challenge and its 4 s count.</summary>
	void Challenge()
	{
		Talk();
		Assert.Equal(1, PlayerPrefs.GetInt("RacedBlowieOnce"));
		Assert.Equal(GraveyardRaceManagerScr.Staters.AwaitingPlayerTalk, Race.CurrState);
		Talk();
		Assert.Equal(GraveyardRaceManagerScr.Staters.CountingDown, Race.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Interacting, Player.Over_State);
		// The countdown holds the player in Interacting, and 4 s covers it.
		StepUntil(() => Race.CurrState == GraveyardRaceManagerScr.Staters.Running, 4);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Player.Over_State);
		Assert.True(Race.SlidersScr.enabled && Race.GoalObjt.activeSelf);
	}

	[Fact]
	public void RunningToTheGoalFirstWinsTheRewardAndThePrefAndTheNextVisitStartsDone()
	{
		Enter();
		Challenge();
		// Running left reaches the goal first; Blowie is still right of x -20 when the race stops.
		Host.SetAxis("X axis", -1);
		StepUntil(() => Race.CurrState == GraveyardRaceManagerScr.Staters.AwaitingToStopPlayer, 10);
		Host.SetAxis("X axis", 0);
		Assert.True(Race.RacerBlowie.transform.position.x > -20);
		// The win pref is written only after the stop phase, on the way to AfterRaceTalking.
		Assert.Equal(0, PlayerPrefs.GetInt("WonBlowieRace"));

		StepUntil(() => Race.CurrState == GraveyardRaceManagerScr.Staters.AfterRaceTalking, 5);
		Assert.Equal(1, PlayerPrefs.GetInt("WonBlowieRace"));
		Assert.True(GameObject.Find("Race Reward(Clone)"));
		Assert.False(Race.SlidersScr.enabled || Race.GoalObjt.activeSelf);
		// both were brought beside the last point of the course
		Assert.Equal(-17f, Race.RacerBlowie.transform.position.x);
		Assert.Equal(-16f, Player.transform.position.x);
		Close();
		Assert.Equal(GraveyardRaceManagerScr.Staters.DoneIdle, Race.CurrState);

		// Reloading finds the race already done, with Blowie placed at x -20.
		Host.LoadScene(Scenes.Race);
		Host.StepSeconds(1);
		Race = Object.FindObjectOfType<GraveyardRaceManagerScr>();
		Assert.Equal(GraveyardRaceManagerScr.Staters.DoneIdle, Race.CurrState);
		Assert.Equal(-20f, Race.RacerBlowie.transform.position.x);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StandingStillLosesAndTheSecondTalkAfterTheLossReloadsTheSceneForARematch()
	{
		Enter();
		Challenge();
		// Blowie's 7 legs of 1.5 s; the race is lost as he reaches the goal
		Host.StepSeconds(10.3f);
		Assert.Equal(GraveyardRaceManagerScr.Staters.Running, Race.CurrState);
		StepUntil(() => Race.CurrState == GraveyardRaceManagerScr.Staters.AwaitingToStopPlayer, 0.5f);
		Assert.True(Race.RacerBlowie.transform.position.x < -19.9f);

		StepUntil(() => Race.CurrState == GraveyardRaceManagerScr.Staters.AfterRaceTalking, 5);
		Assert.False(GameObject.Find("Race Reward(Clone)"));
		Close();
		// After a loss, the next talk leaves the manager in DoneIdle with no win pref, and the
		// talk after that starts ResetFade.
		Talk();
		Assert.Equal(GraveyardRaceManagerScr.Staters.DoneIdle, Race.CurrState);
		Assert.Equal(0, PlayerPrefs.GetInt("WonBlowieRace"));

		Talk();
		Assert.Equal(GraveyardRaceManagerScr.Staters.ResetFade, Race.CurrState);
		// The reload destroys the old manager, which Unity's == operator then reports as null.
		StepUntil(() => Race == null, 3);
		Host.StepSeconds(1);
		Race = Object.FindObjectOfType<GraveyardRaceManagerScr>();
		Assert.Equal(GraveyardRaceManagerScr.Staters.AwaitingPlayerTalk, Race.CurrState);
		// The reloaded scene records the race scene as PastScene, and Blowie is back at x 10.
		Assert.Equal(Scenes.Race, PlayerPrefs.GetString("PastScene"));
		Assert.Equal(10f, Race.RacerBlowie.transform.position.x);
		Assert.Empty(Host.Exceptions);
	}
}
