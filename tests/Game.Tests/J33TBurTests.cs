using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class J33TBurTests : EngineTest
{
	TBurFightManager Fight;
	TburFightScr Him;
	MajorLazerSwitchScr Switch;
	Explore_Movement Player;
	float Heading = 1;

	/// <summary>Enters the fight from the main room as a door does.</summary>
	void Enter()
	{
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(Scenes.TBur);
		Host.StepSeconds(1.5f);
		Fight = UnityEngine.Object.FindObjectOfType<TBurFightManager>();
		Him = Fight.Tbur.GetComponent<TburFightScr>();
		Switch = UnityEngine.Object.FindObjectOfType<MajorLazerSwitchScr>();
		Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	/// <summary>Completes T-Bur's line and closes the talk.</summary>
	void Talk()
	{
		var talk = Fight.DialogObjt.GetComponent<DialogScript>();
		for (int i = 0; i < 4 && talk.enabled; i++)
		{
			Host.Press("joystick button 2");
			Host.StepSeconds(1);
		}
		Assert.False(talk.enabled);
	}

	/// <summary>Walks to x, turning the stick each frame as the player drifts or is tossed.</summary>
	void WalkTo(float x)
	{
		StepUntil(() =>
		{
			float gap = x - Player.transform.position.x;
			Host.SetAxis("X axis", Math.Abs(gap) < 0.3f ? 0 : Math.Sign(gap));
			return Math.Abs(gap) < 0.3f;
		}, 10);
		Host.SetAxis("X axis", 0);
	}

	/// <summary>Paces between x = -20 and -13, far from the switch panel T-Bur keeps going for, until the condition holds.</summary>
	void Dodge(Func<bool> until, float seconds = 120)
	{
		StepUntil(() =>
		{
			float x = Player.transform.position.x;
			if (x < -20) Heading = 1;
			if (x > -13) Heading = -1;
			Host.SetAxis("X axis", Heading);
			return until();
		}, seconds);
		Host.SetAxis("X axis", 0);
	}

	/// <summary>The water is gone: T-Bur lies on the floor, then slides toward the player.</summary>
	bool Down() => Fight.CurrState == TBurFightManager.Staters.Grounded || Fight.CurrState == TBurFightManager.Staters.Sliding;

	/// <summary>Steps until the condition holds or the seconds are over.</summary>
	static void Wait(Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds / Host.FrameDelta && !condition(); i++) Host.Step();
	}

	/// <summary>
	/// With the water gone and the big laser switch up, waits at its left for T-Bur to slide near, then jumps on it and
	/// stays while he is down: the turret's shot at the player on the switch meets the floored T-Bur beside him (after
	/// a toss off the switch, again). Returns once he is hurt or back in the water.
	/// </summary>
	void PressTheLaserSwitch()
	{
		Dodge(() => Switch.CurrState == MajorLazerSwitchScr.Staters.Active);
		while (Down())
		{
			WalkTo(-6);
			Wait(() => Him.transform.position.x < 0 || !Down(), 8);
			Host.SetAxis("X axis", 1);
			Host.Hold("joystick button 0", 15);
			Wait(() => Player.transform.position.x > -4.2f, 2);
			Host.SetAxis("X axis", 0);
			Wait(() => !Down() || Player.transform.position.y < 0.9f, 6);
		}
	}

	[Fact]
	public void FourBigShotsAtAFlooredTBurBeatHimSetTheDefeatedPrefAndTheNextVisitIsOver()
	{
		Enter();
		Assert.Equal(TBurFightManager.Staters.FirstTalk, Fight.CurrState);
		Assert.Equal(3, Fight.WaterManager.CurrFluidLevel);
		Talk();
		Assert.Equal(TBurFightManager.Staters.Swinming, Fight.CurrState);
		// a slide that runs out without a hit brings the water back: press again on the next one
		var hurts = new System.Collections.Generic.List<TBurFightManager.DamageLevels>();
		while (Fight.CurrState != TBurFightManager.Staters.ThirdTalk && hurts.Count < 3)
		{
			PressTheLaserSwitch();
			if (Fight.CurrState != TBurFightManager.Staters.Damaged) continue;
			hurts.Add(Fight.CurrDamageLevel);
			Assert.Equal(0, PlayerPrefs.GetInt("T.BurDefeated"));
			StepUntil(() => Fight.CurrState != TBurFightManager.Staters.Damaged, 3);
			// after the second hurt he talks, and from then on the turrets wake while he swims
			if (hurts.Count == 2)
			{
				Assert.Equal(TBurFightManager.Staters.SecondTalk, Fight.CurrState);
				Talk();
				StepUntil(() => Fight.FloorTurrets[0].CurrState == TBurFloorTurretTimer.Staters.Active && Fight.WallTurrets[0].CurrState == TBurWallTurretMover.Staters.Active, 9);
			}
			Assert.Equal(TBurFightManager.Staters.Swinming, Fight.CurrState);
		}
		Assert.Equal(new[] { TBurFightManager.DamageLevels.FirstPhase, TBurFightManager.DamageLevels.FirstPhase2, TBurFightManager.DamageLevels.SecondPhase }, hurts);
		while (Fight.CurrState != TBurFightManager.Staters.ThirdTalk) PressTheLaserSwitch();
		Assert.Equal(TBurFightManager.Staters.ThirdTalk, Fight.CurrState);
		Assert.Equal(1, PlayerPrefs.GetInt("T.BurDefeated"));
		Talk();
		Assert.Equal(TBurFightManager.Staters.Done, Fight.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Player.Over_State);
		Assert.Empty(Host.Exceptions);

		Enter();
		Assert.Equal(TBurFightManager.Staters.Done, Fight.CurrState);
		Assert.False(Fight.Tbur.activeSelf);
		Assert.False(Fight.DialogObjt.GetComponent<DialogScript>().enabled);
	}

	[Fact]
	public void WalkingIntoTheMovingSwitchesHurtsUntilTheGameOverWithNoMourningElizabethHere()
	{
		Enter();
		Talk();
		var life = Player.GetComponent<PlayerHeatlhScript>();
		var over = Player.GetComponent<GameOverPlayerScript>();
		StepUntil(() =>
		{
			Host.SetAxis("X axis", Math.Sign(9 - Player.transform.position.x));
			return over.enabled;
		}, 90);
		Host.SetAxis("X axis", 0);
		Assert.True(life.CurrentHealth <= 0);
		Host.Step(2);
		Assert.Null(GameObject.Find("Elizabetha Mourning(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("T.BurDefeated"));
		Assert.NotEqual(TBurFightManager.Staters.Done, Fight.CurrState);
	}

	[Fact]
	public void ASlideWithoutTheBigShotRunsOutAndTheWaterComesBackWithTheSwitchDown()
	{
		Enter();
		Talk();
		Dodge(() => Fight.CurrState == TBurFightManager.Staters.Grounded);
		Assert.Equal(0, Fight.WaterManager.CurrFluidLevel);
		Assert.Equal(TburSwitchesAnchorScr.Staters.Hidding, Fight.SwitchesAnchor.CurrState);
		StepUntil(() => Switch.CurrState == MajorLazerSwitchScr.Staters.Active, 2);
		StepUntil(() => Fight.CurrState == TBurFightManager.Staters.Sliding, 2);
		Dodge(() => Fight.CurrState == TBurFightManager.Staters.Swinming, 7);
		Assert.Equal(TBurFightManager.DamageLevels.None, Fight.CurrDamageLevel);
		StepUntil(() => Him.CurrState != TburFightScr.Staters.Floored, 1);
		StepUntil(() => Fight.WaterManager.CurrFluidLevel == 3 && Switch.CurrState == MajorLazerSwitchScr.Staters.Inactive, 3);
		Assert.Equal(TburSwitchesAnchorScr.Staters.Unhidding, Fight.SwitchesAnchor.CurrState);
	}

	[Fact]
	public void EachOfTheTwoWhirlsTakesItsTurnWhileHeSwims()
	{
		Enter();
		Talk();
		var whirls = UnityEngine.Object.FindObjectOfType<TBurWaterOverWhirlsScr>().WhirlsScrs;
		var turned = new System.Collections.Generic.HashSet<TBurWaterWhirlsAnchorScr>();
		Dodge(() =>
		{
			turned.UnionWith(whirls.Where(w => w.CurrState != TBurWaterWhirlsAnchorScr.Staters.Inactive));
			return turned.Count == 2;
		}, 30);
	}
}
