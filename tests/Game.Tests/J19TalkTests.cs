/*
 * Tests dialogs across the talk room and the shrine: the player's own lines, the keeper, the altar
 * scene that brings Bella, the ghost fall, and the automatic extra. Prefs such as
 * `BellaShrineDialog`, `BellaJoined`, `ShrineFallTalk` and `TakenByGhost` carry story progress
 * between scenes and change what each dialog says. The tests wait for a label to be drawn, then
 * use `TalkThrough` to press on to the dialog's end.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J19TalkTests : EngineTest
{
	/// <summary>
	/// Only drawn labels count, so textures with the same text are ignored.
	/// </summary>
	static bool Shows(string text) => Host.Drawn.Any(d => d.Kind == "Label" && d.Text == text);

	/// <summary>Presses the talk button until the dialog on the object is over (a press completes a line, the next goes on).</summary>
	static void TalkThrough(DialogScript dialog)
	{
		StepUntil(() => dialog.enabled, 2);
		// At most 20 presses, half a second apart, and the loop stops as soon as the dialog
		// disables itself.
		for (int i = 0; i < 20 && dialog.enabled; i++)
		{
			Host.Press("joystick button 2");
			Host.StepSeconds(0.5f);
		}
		Assert.False(dialog.enabled);
	}

	[Fact]
	public void TheKeeperSendsThePlayerToTheShrineWhereElizabethsReminderAndTheStoryBringBellaAndHerLinesChange()
	{
		Explore_Movement moves = J18MrHandyTests.Arrive(Scenes.TalkRoom);
		DialogScript own = moves.GetComponent<DialogScript>();
		// Button 3 starts the player's own dialog, and button 2 talks to whatever is in front.
		Host.Press("joystick button 3");
		StepUntil(() => Shows("Bella's shrine is through the door."), 8);
		TalkThrough(own);
		Assert.Equal(Explore_Movement.Player_States.Exploring, moves.Over_State);

		J20CameraTests.WalkTo(moves, 4);
		DialogScript keeper = GameObject.Find("Keeper").GetComponent<DialogScript>();
		Host.Press("joystick button 2");
		StepUntil(() => Shows("Take the door to the right."), 8);
		TalkThrough(keeper);
		// The keeper's first talk sets `BellaShrineDialog`, so talking to him again gives a
		// different line.
		Assert.Equal(1, PlayerPrefs.GetInt("BellaShrineDialog"));
		Host.Press("joystick button 2");
		StepUntil(() => Shows("Have you been to the shrine?"), 8);
		TalkThrough(keeper);

		J20CameraTests.WalkTo(moves, 10);
		Host.Press("joystick button 2");
		// Button 2 at the door at x 10 loads the shrine.
		StepUntil(() => Application.loadedLevelName == Scenes.Shrine, 3);
		Host.StepSeconds(1.5f);
		Assert.Equal(-2, moves.transform.position.x, 1);
		var reminder = GameObject.Find("Elizabeth Reminder").GetComponent<ElizabethReminderScr>();
		Assert.Equal(ElizabethReminderScr.Staters.Inactive, reminder.CurrState);

		J20CameraTests.WalkTo(moves, 6);
		// The reminder stays inactive until the player reaches x 6, where it holds and sets
		// `LizaRetained`.
		Assert.Equal(ElizabethReminderScr.Staters.Holding, reminder.CurrState);
		Assert.True(moves.LizaRetained);
		Host.Press("joystick button 3");
		Host.Step(2);
		// During the altar scene, the camera follows something other than the player.
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, Camera.main.GetComponent<Character_Follow>().CurrentStates);
		StepUntil(() => Shows("Is that... a hand holding a candle?"), 8);
		Assert.Contains(reminder.CurrState, new[] { ElizabethReminderScr.Staters.FadingOut, ElizabethReminderScr.Staters.Inactive });
		TalkThrough(GameObject.Find("Altar Prompt").GetComponent<DialogScript>());
		Host.Step(2);
		Assert.Equal(1, PlayerPrefs.GetInt("CanUseMrHandy"));
		Assert.Equal(1, PlayerPrefs.GetInt("BellaJoined"));
		// When the altar dialog ends, it grants Mr Handy, records that Bella joined, removes the
		// altar objects, gives the camera back and clears `LizaRetained`.
		Assert.Null(GameObject.Find("Bella on the Altar"));
		Assert.Null(GameObject.Find("Altar Prompt"));
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, Camera.main.GetComponent<Character_Follow>().CurrentStates);
		Assert.False(moves.LizaRetained);

		Host.StepSeconds(1);
		Host.Press("joystick button 3");
		StepUntil(() => Shows("Bella's light will guide us."), 8);
		TalkThrough(own);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheExtraTalksByHimselfAgainAndAgainWithoutStoppingThePlayerAtTheLetterSpeedOfThePrefs()
	{
		PlayerPrefs.SetInt("DialogsLetterSpeed", 1);
		Explore_Movement moves = J18MrHandyTests.Arrive(Scenes.TalkRoom);
		var extra = GameObject.Find("Chatty Extra").GetComponent<AutoDialogScript>();
		// `DialogsLetterSpeed` 1 gives 0.04 s per letter, and 0 gives 0.06 s on the next dialog.
		Assert.Equal(0.04f, extra.LettersTime);
		StepUntil(() => Shows("Lovely weather."), 4);
		// The extra talks on its own while the player keeps exploring.
		Assert.Equal(Explore_Movement.Player_States.Exploring, moves.Over_State);
		StepUntil(() => !extra.enabled, 3);
		// The extra's dialog switches off and then back on, so it repeats.
		StepUntil(() => extra.enabled, 3);

		PlayerPrefs.SetInt("DialogsLetterSpeed", 0);
		Host.Press("joystick button 3");
		Host.Step(2);
		Assert.Equal(0.06f, moves.GetComponent<DialogScript>().LettersTime);
		Assert.Equal(Explore_Movement.Player_States.Interacting, moves.Over_State);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TakenByTheGhostThePlayerWakesFaceDownAtTheShrineAndElizabethAsksOnceItIsUp()
	{
		PlayerPrefs.SetInt("ShrineFallTalk", 1);
		Explore_Movement moves = J18MrHandyTests.Arrive(Scenes.TalkRoom);
		J20CameraTests.WalkTo(moves, -12);
		// Walking to x -12 sets `TakenByGhost`.
		Assert.Equal(1, PlayerPrefs.GetInt("TakenByGhost"));
		PlayerPrefs.SetString("PastScene", Scenes.TalkRoom);
		Host.LoadScene(Scenes.Shrine);
		Host.StepSeconds(1);
		Assert.Equal(Explore_Movement.Player_States.FacePlanting, moves.Over_State);
		Assert.Equal(2, moves.transform.position.x, 1);
		// Arriving at the shrine lays the player face down at x 2 and clears `TakenByGhost`.
		Assert.Equal(0, PlayerPrefs.GetInt("TakenByGhost"));
		// Elizabeth's question waits until the player is back on their feet.
		Assert.False(GameObject.Find("Elizabeth Asks").GetComponent<DialogScript>().enabled);

		// At most six presses of button 0, half a second apart, to get up.
		for (int i = 0; i < 6 && moves.Over_State == Explore_Movement.Player_States.FacePlanting; i++)
		{
			Host.Press("joystick button 0");
			Host.StepSeconds(0.5f);
		}
		StepUntil(() => Shows("That ghost dropped you here."), 8);
		TalkThrough(GameObject.Find("Elizabeth Asks").GetComponent<DialogScript>());
		Host.Step(2);
		// The question is asked once: `ShrineFallTalk` is cleared and the Fallen Prompt is
		// removed.
		Assert.Equal(0, PlayerPrefs.GetInt("ShrineFallTalk"));
		Assert.Null(GameObject.Find("Fallen Prompt"));
		Assert.Equal(Explore_Movement.Player_States.Exploring, moves.Over_State);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WithoutTheKeepersWordTheAltarWaitsSilentAndOnceBellaHasJoinedSheIsGoneAndElizabethSaysSo()
	{
		PlayerPrefs.SetString("PastScene", Scenes.TalkRoom);
		Explore_Movement moves = J18MrHandyTests.Arrive(Scenes.Shrine);
		// Without `BellaShrineDialog`, there is no Altar Prompt, and the reminder stays inactive
		// at x 6.
		Assert.Null(GameObject.Find("Altar Prompt"));
		J20CameraTests.WalkTo(moves, 6);
		Assert.Equal(ElizabethReminderScr.Staters.Inactive, GameObject.Find("Elizabeth Reminder").GetComponent<ElizabethReminderScr>().CurrState);
		Host.Press("joystick button 3");
		StepUntil(() => Shows("A candle on the altar..."), 8);
		TalkThrough(moves.GetComponent<DialogScript>());

		PlayerPrefs.SetInt("BellaShrineDialog", 1);
		PlayerPrefs.SetInt("BellaJoined", 1);
		// With both prefs set, the reloaded shrine has no Bella or prompt, and the player's own
		// line changes.
		moves = J18MrHandyTests.Arrive(Scenes.Shrine);
		Assert.Null(GameObject.Find("Altar Prompt"));
		Assert.Null(GameObject.Find("Bella on the Altar"));
		Host.Press("joystick button 3");
		StepUntil(() => Shows("Bella's light will guide us."), 8);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void InARoomWithoutHerLinesElizabethSaysTheHoldersDefaultEntry()
	{
		Explore_Movement moves = J18MrHandyTests.Arrive(Scenes.HandyRoom);
		Host.Press("joystick button 3");
		// The Handy Room has no lines of its own for Elizabeth, so she says the default entry.
		StepUntil(() => Shows("Let's keep going."), 8);
		TalkThrough(moves.GetComponent<DialogScript>());
		Assert.Equal(Explore_Movement.Player_States.Exploring, moves.Over_State);
		Assert.Empty(Host.Exceptions);
	}
}
