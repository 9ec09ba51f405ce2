using System.Linq;
using UnityEngine;
using Xunit;

public class J25TutorialTests : EngineTest
{
	Explore_Movement Moves;

	/// <summary>Arrives in a tutorial room from the main room, the tutorials' prefs as a new game leaves them.</summary>
	void Arrive(string room)
	{
		foreach (string pref in Scenes.TutorialPrefs) PlayerPrefs.SetInt(pref, PlayerPrefs.GetInt(pref, 1));
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(room);
		Host.StepSeconds(1.5f);
		Moves = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	void WalkIntoAFight()
	{
		Host.SetAxis("X axis", 1);
		StepUntil(() => Moves.Over_State == Explore_Movement.Player_States.Fighting, 4);
		Host.SetAxis("X axis", 0);
	}

	/// <summary>Presses the accept button until the dialog has said all its lines and gone.</summary>
	static void TalkThrough(DialogScript talk)
	{
		for (int i = 0; i < 20 && talk.enabled; i++)
		{
			Host.Press("joystick button 0");
			Host.StepSeconds(0.4f);
		}
		Assert.False(talk.enabled);
	}

	static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	[Fact]
	public void TheFirstTutorialTalksWhenItsFightStartsThenClearsItsPrefAndNeverReplays()
	{
		Arrive(Scenes.FirstTutorial);
		var first = Find<FirstTutorialManagerScr>("First Tutorial Manager");
		var third = Find<ThirdTutorialManagerScr>("Third Tutorial Manager");
		var skip = Find<TutSkipGuiScr>("First Tutorial Manager Skip Prompt");
		Assert.Equal(FirstTutorialManagerScr.Staters.AwaitingCombat, first.CurrState);
		Assert.Equal(TutSkipGuiScr.Staters.Inactive, skip.CurrState);
		WalkIntoAFight();
		StepUntil(() => first.CurrState == FirstTutorialManagerScr.Staters.IntroductionDialog, 1);
		var talk = Find<DialogScript>("First Tutorial Dialog");
		Assert.True(talk.enabled);
		StepUntil(() => Host.Drawn.Any(d => d.Text == "First lesson: strike with the sword."), 4);
		// the prompt fades in with the lesson; the third tutorial still waits for its own fight
		Assert.NotEqual(TutSkipGuiScr.Staters.Inactive, skip.CurrState);
		Assert.Equal(FirstTutorialManagerScr.Staters.AwaitingCombat, third.CurrState);
		TalkThrough(talk);
		Host.Step();
		Assert.False(first.gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("FirstTutorial"));
		Assert.Equal(1, PlayerPrefs.GetInt("ThirdTutorial"));
		StepUntil(() => !skip.gameObject.activeSelf, 2);

		// back in the room: the first tutorial is off from the start, the third still waits
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(Scenes.FirstTutorial);
		Host.StepSeconds(1);
		Assert.False(GameObject.Find("First Tutorial Manager") != null);
		Assert.Equal(FirstTutorialManagerScr.Staters.AwaitingCombat, Find<ThirdTutorialManagerScr>("Third Tutorial Manager").CurrState);
		Assert.Empty(Host.Exceptions);
	}
}
