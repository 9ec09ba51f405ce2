using UnityEngine;
using Xunit;
using Fight = MrStitchesFightManagerScr.Staters;
using Sack = MrStitchesSackFigthScr.Staters;

public class J31MrStitchesTests : EngineTest
{
	/// <summary>Enters his room from the castle, waits for the fade-in and walks into the manager's trigger.</summary>
	static Explore_Movement Arrive()
	{
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(Scenes.MrStitches);
		Host.StepSeconds(1.5f);
		Host.SetAxis("X axis", 1);
		Host.StepSeconds(3);
		Host.SetAxis("X axis", 0);
		return GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	static MrStitchesFightManagerScr Manager => GameObject.Find("Mr Stitches Fight Manager").GetComponent<MrStitchesFightManagerScr>();

	/// <summary>Presses on through his lines until the manager leaves the given state.</summary>
	static void PressOn(MrStitchesFightManagerScr manager, Fight state)
	{
		for (int i = 0; i < 40 && manager.CurrFightState == state; i++)
		{
			Host.Press("joystick button 2");
			Host.StepSeconds(0.5f);
		}
	}

	[Fact]
	public void TheEncounterTalksStandsHimUpBehindAFadeAndStartsTheSackFight()
	{
		Explore_Movement player = Arrive();
		MrStitchesFightManagerScr manager = Manager;

		Assert.Equal(Fight.FirstTalking, manager.CurrFightState);
		Assert.Equal(Explore_Movement.Player_States.Interacting, player.Over_State);
		Assert.Equal(1, PlayerPrefs.GetInt("MrStitchesMet"));
		PressOn(manager, Fight.FirstTalking);
		StepUntil(() => manager.CurrFightState == Fight.StandingTalking, 5);
		Assert.False(manager.SatStitches.activeSelf);
		Assert.False(manager.EntranceDoor.activeSelf);
		Assert.True(manager.MrStitches.activeSelf);
		PressOn(manager, Fight.StandingTalking);

		Assert.Equal(Fight.FightingPhase1, manager.CurrFightState);
		Assert.True(manager.TitlePhase1.activeSelf);
		Assert.True(manager.Phase1ElizabethDialog.activeSelf);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		var sack = manager.MrStitches.GetComponent<MrStitchesSackFigthScr>();
		StepUntil(() => sack.CurrState == Sack.Shooting || sack.CurrState == Sack.RockettingHolding, 6);

		// running into him starts close combat, where the sword wears him down
		var hp = manager.MrStitches.GetComponent<BossHealthPointsScript>();
		Host.SetAxis("X axis", manager.MrStitches.transform.position.x > player.transform.position.x ? 1 : -1);
		StepUntil(() => player.Over_State == Explore_Movement.Player_States.Fighting, 4);
		Host.SetAxis("X axis", 0);
		StepUntil(() => sack.CurrState == Sack.CombatIdle, 1);
		for (int i = 0; i < 6 && hp.CurrentHp == hp.MaxHp; i++)
		{
			Host.Press("joystick button 2");
			Host.StepSeconds(0.5f);
		}
		Assert.True(hp.CurrentHp < hp.MaxHp);
		Assert.Empty(Host.Exceptions);
	}
}
