using UnityEngine;
using Xunit;
using Modes = GrayKidFightScript.AttackModes;

public class J28GrayKidTests : EngineTest
{
	/// <summary>Enters the arena from the castle, waits for the fade-in and steps over the trigger that lets the kid in.</summary>
	static Explore_Movement Arrive()
	{
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(Scenes.GrayKid);
		Host.StepSeconds(1.5f);
		Host.SetAxis("X axis", 1);
		Host.StepSeconds(1);
		Host.SetAxis("X axis", 0);
		return GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	static GrayKidFightScript Kid => GameObject.Find("Gray Kid").GetComponent<GrayKidFightScript>();

	/// <summary>
	/// The player keeps to the middle while the kid runs, charges, cuts and jumps; runs into him when a dive has stuck
	/// him in the floor or when he stands waiting for close combat (stepping out first where they overlap); and swings
	/// the sword while fighting him. A hit lands only while he is stuck or stunned; otherwise he blocks, then strikes.
	/// </summary>
	static void Play(Explore_Movement player, GrayKidFightScript kid, float seconds, bool swing = true)
	{
		for (int frame = 0; frame < seconds / Host.FrameDelta && kid.enabled && player.Over_State != Explore_Movement.Player_States.Dead; frame++)
		{
			float apart = kid.transform.position.x - player.transform.position.x;
			float toward = apart > 0 ? 1 : -1;
			float x = player.transform.position.x;
			if (player.Over_State == Explore_Movement.Player_States.Fighting)
			{
				Host.SetAxis("X axis", 0);
				if (swing && frame % 10 == 0) Host.Press("joystick button 2");
			}
			else if (kid.CurrMode == Modes.Stuck || kid.CurrMode == Modes.InCombat || kid.CurrMode == Modes.InternState)
				Host.SetAxis("X axis", System.Math.Abs(apart) < 0.6f ? -toward : toward);
			else Host.SetAxis("X axis", System.Math.Abs(x) > 0.5f ? -System.Math.Sign(x) : 0);
			Host.Step();
		}
		Host.SetAxis("X axis", 0);
	}

	[Fact]
	public void TheKidChargesJumpsAndDivesAndIsBeatenWhileStuckInTheFloor()
	{
		Explore_Movement player = Arrive();
		GrayKidFightScript kid = Kid;
		var hp = kid.GetComponent<BossHealthPointsScript>();
		var life = player.GetComponent<PlayerHeatlhScript>();
		life.MaxHealth = life.CurrentHealth = 99;

		Play(player, kid, 500);

		Assert.True(hp.CurrentHp <= 0);
		Assert.False(kid.enabled);
		Assert.True(kid.CurrSpeed > 1);
		Assert.Equal(80, player.GetComponent<PlayerExperienceTracker>().LevelEXP);
		// beaten, he stops where he stands and the player is held for what follows
		Assert.Equal(Explore_Movement.Player_States.Interacting, player.Over_State);
		Assert.Equal(Modes.InCombat, kid.CurrMode);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BeatenHeTalksAndTheEndOfTheTalkGivesThePlayerBack()
	{
		Explore_Movement player = Arrive();
		var talk = GameObject.Find("Gray Kid Dialog").GetComponent<DialogScript>();

		// the sword's last hit
		Kid.GetComponent<BossHealthPointsScript>().CurrentHp = 0;
		StepUntil(() => talk.enabled, 1);
		Assert.Equal(Explore_Movement.Player_States.Interacting, player.Over_State);
		for (int press = 0; press < 10 && talk.enabled; press++)
		{
			Host.Press("joystick button 0");
			Host.StepSeconds(0.5f);
		}

		Assert.False(talk.enabled);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void APlayerWhoNeverSwingsIsWornDownToGameOver()
	{
		Explore_Movement player = Arrive();
		var kid = Kid;

		Play(player, kid, 120, false);

		Assert.Equal(Explore_Movement.Player_States.Dead, player.Over_State);
		StepUntil(() => player.GetComponent<GameOverPlayerScript>().enabled, 1);
		Assert.Equal(10, kid.GetComponent<BossHealthPointsScript>().CurrentHp);
		// with the player gone he stands idle
		Assert.Equal(Modes.Idling, kid.CurrMode);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void InCloseCombatHeBlocksTheSwordThenStrikesAndLeaves()
	{
		Explore_Movement player = Arrive();
		GrayKidFightScript kid = Kid;
		var hp = kid.GetComponent<BossHealthPointsScript>();
		var life = player.GetComponent<PlayerHeatlhScript>();
		life.MaxHealth = life.CurrentHealth = 99;
		StepUntil(() =>
		{
			Play(player, kid, Host.FrameDelta);
			return player.Over_State == Explore_Movement.Player_States.Fighting && kid.CurrCombatState == GrayKidFightScript.InCombatStates.Awaiting;
		}, 120);
		int before = hp.CurrentHp, health = life.CurrentHealth;

		Host.Press("joystick button 2");
		StepUntil(() => kid.CurrMode != Modes.InCombat, 6);

		Assert.Equal(before, hp.CurrentHp);
		Assert.Equal(health - 1, life.CurrentHealth);
		Assert.Empty(Host.Exceptions);
	}
}
