/*
 * Plays the skating rhythm scene with simulated button presses. Each falling prompt is found as it
 * nears its anchor and answered with the joystick button mapped from its allocated key. Once the
 * sequence ends, the tests check the manager's hit count, its beat totals and the judges' texts
 * for perfect play, no input, and early or wrong presses.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J35SkatingTests : EngineTest
{
	ButtonsSequenceManager Ice;

	/// <summary>The button each prompt's anchor answers to (A/left 2, S/down 0, W/up 3, D/right 1).</summary>
	static readonly int[] Buttons = { 2, 0, 3, 1 };

	void Enter()
	{
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(Scenes.Skating);
		Host.Step();
		Ice = Object.FindObjectOfType<ButtonsSequenceManager>();
	}

	/// <summary>The falling prompt nearest its anchor, waited for until it is within the given height of it.</summary>
	static ButtomPrompScript PromptAt(float height)
	{
		ButtomPrompScript found = null;
		// Picks the first Going prompt whose height above its target is at most the given value.
		// The assignment inside the lambda hands that prompt out of StepUntil.
		StepUntil(() => (found = Object.FindObjectsOfType<ButtomPrompScript>().FirstOrDefault(p => p.CurrState == ButtomPrompScript.ButtomPrompStates.Going
			&& p.transform.position.y - p.TargetPromp.transform.position.y <= height)) != null, 10);
		return found;
	}

	/// <summary>
	/// The integer value of AllocatedKey indexes Buttons, so key 1 presses joystick button 0.
	/// </summary>
	static void Press(ButtomPrompScript prompt) => Host.Press("joystick button " + Buttons[(int)prompt.AllocatedKey]);

	string[] Judges() => Ice.Scorers.Select(j => j.Texters.text).ToArray();

	[Fact]
	public void PressingEachPromptOnItsAnchorScoresPerfectEarnsTricksAndTheJudgesGiveTen()
	{
		Enter();
		StepUntil(() => Ice.CurrState == ButtonsSequenceManager.States.Playing, 5);
		Assert.Equal(Explore_Movement.Player_States.LooseLess, GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>().Over_State);
		int prompts = 0;
		while (Ice.CurrState == ButtonsSequenceManager.States.Playing && prompts < 20)
		{
			ButtomPrompScript prompt = PromptAt(0.05f);
			Press(prompt);
			Host.Step();
			Assert.Equal(ButtomPrompScript.ButtomPrompStates.Hitted, prompt.CurrState);
			prompts++;
			// Waits for the next prompt to start falling, or for play to end.
			StepUntil(() => Ice.CurrState != ButtonsSequenceManager.States.Playing || Object.FindObjectsOfType<ButtomPrompScript>().Any(p => p.CurrState == ButtomPrompScript.ButtomPrompStates.Going), 3);
		}
		// The song has 12 prompts, and each perfect hit adds 3 accumulated beats and 2 song beats,
		// giving 36 and 24.
		Assert.Equal(12, prompts);
		Assert.Equal(3 * prompts, Ice.AccumulatedBeats);
		Assert.Equal(2 * prompts, Ice.SongBeats);

		StepUntil(() => Ice.CurrState == ButtonsSequenceManager.States.Done, 15);
		Assert.Equal(new[] { "10", "10", "10" }, Judges());
		Assert.True(Ice.ContinueObjt.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WithNoPressEveryPromptOvershootsAndTheJudgesGiveOne()
	{
		Enter();
		StepUntil(() => Ice.CurrState == ButtonsSequenceManager.States.Done, 40);
		Assert.Equal(0, Ice.AccumulatedBeats);
		// Song beats still count 2 per prompt when every prompt overshoots, so the total is 24
		// with none accumulated.
		Assert.Equal(24, Ice.SongBeats);
		Assert.Equal(new[] { "1", "1", "1" }, Judges());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AnEarlyPressIsBooAndScoresNothingAWrongButtonLetsThePromptOvershoot()
	{
		Enter();
		// A press while the prompt is still up to 0.7 above its anchor marks it Missed and scores
		// nothing.
		ButtomPrompScript early = PromptAt(0.7f);
		Press(early);
		Host.Step();
		Assert.Equal(ButtomPrompScript.ButtomPrompStates.Missed, early.CurrState);
		Assert.Equal(0, Ice.HitAmount);
		Assert.Equal(0, Ice.AccumulatedBeats);

		ButtomPrompScript next = PromptAt(0.05f);
		// (key + 1) % 4 always picks a wrong button. The prompt keeps falling past its anchor and
		// HitAmount ends at -2.
		Host.Press("joystick button " + Buttons[((int)next.AllocatedKey + 1) % 4]);
		Host.Step();
		Assert.Equal(ButtomPrompScript.ButtomPrompStates.Going, next.CurrState);
		StepUntil(() => next.CurrState == ButtomPrompScript.ButtomPrompStates.OverShot, 1);
		Assert.Equal(-2, Ice.HitAmount);
		Assert.Equal(0, Ice.AccumulatedBeats);
		Assert.Empty(Host.Exceptions);
	}
}
