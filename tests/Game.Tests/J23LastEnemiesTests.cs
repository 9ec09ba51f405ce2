using System.Linq;
using UnityEngine;
using Xunit;
using Choice = ItormonIconsManagerScr.SelectionsEnums;

public class J23LastEnemiesTests : EngineTest
{
	Explore_Movement Moves;

	EnemyHealthPointsScript Enter(string scene, string name)
	{
		PlayerPrefs.SetInt("TempMaxHealth", 40);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(scene);
		Host.StepSeconds(1.5f);
		Moves = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
		return GameObject.Find(name).GetComponent<EnemyHealthPointsScript>();
	}

	void WalkInto(EnemyHealthPointsScript foe)
	{
		Host.SetAxis("X axis", System.Math.Sign(foe.transform.position.x - Moves.transform.position.x));
		StepUntil(() => foe.InCombat, 8);
		Host.SetAxis("X axis", 0);
	}

	// ---- the Monitor ----

	static string Sprite(GameObject icon) => icon.GetComponent<tk2dSprite>().CurrentSprite.name;

	static Choice Of(string sprite) => Scenes.MonitorChoices.First(c => c.Icon == sprite).Choice;

	/// <summary>Waits for the next question; returns the answer its shown pairs give, the question's row read off the right-hand icons.</summary>
	static Choice NextQuestion(ItormonIconsManagerScr icons)
	{
		StepUntil(() => icons.CurrState == ItormonIconsManagerScr.Staters.ShowingAllSelections, 8);
		Host.Step();
		var pairs = new[] { (icons.TopRightObjt, icons.TopLeftObjt), (icons.MidRightObjt, icons.MidLeftObjt) }.Select(p => (Sprite(p.Item1), Of(Sprite(p.Item2)))).ToArray();
		StepUntil(() => icons.CurrState == ItormonIconsManagerScr.Staters.AwaitingResponse, 3);
		Host.Step();
		string asked = Sprite(icons.RightSelectObjt);
		Assert.Contains(asked, pairs.Select(p => p.Item1));
		return pairs.First(p => p.Item1 == asked).Item2;
	}

	static void Answer(Choice choice)
	{
		switch (choice)
		{
			case Choice.Sword: Host.Press("joystick button 2"); break;
			case Choice.Hammer: Host.Press("joystick button 1"); break;
			case Choice.Slingshot: Host.Press("joystick button 3"); break;
			case Choice.Jump: Host.Press("joystick button 0"); break;
			case Choice.Shield: Host.Press("RT axis"); break;
			case Choice.Crouch: Host.SetAxis("Y axis", -1); Host.Step(); Host.SetAxis("Y axis", 0); return;
		}
		Host.Step();
	}

	[Fact]
	public void TheMonitorShowsTwoPairsAsksOneAndOnlyAWrongAnswerHurts()
	{
		EnemyHealthPointsScript monitor = Enter(Scenes.EnemiesRoom6, "Monitor");
		var robot = monitor.GetComponent<ItormonHelperScr>();
		var icons = monitor.GetComponentInChildren<ItormonIconsManagerScr>();
		// it floats and patrols about x = 4
		float x = monitor.transform.position.x, y = monitor.transform.position.y;
		Host.StepSeconds(1);
		Assert.NotEqual(x, monitor.transform.position.x);
		Assert.NotEqual(y, monitor.transform.position.y);
		Assert.Equal(ItormonHelperScr.OverStaters.InNonCombat, robot.CurrOverState);
		WalkInto(monitor);
		Host.Step();
		Assert.Equal(ItormonHelperScr.OverStaters.InCombat, robot.CurrOverState);

		// the right answer: the strike misses, the player keeps the health
		int health = Moves.Lifer.CurrentHealth;
		Answer(NextQuestion(icons));
		Assert.Equal(EnemyHealthPointsScript.CombatStates.MovingIn, monitor.CurrCombatState);
		Host.Step();
		Assert.Equal(ItormonIconsManagerScr.Staters.Correct, icons.CurrState);
		Assert.Equal(health, Moves.Lifer.CurrentHealth);

		// another move than the answer: hurt 2
		Choice right = NextQuestion(icons);
		Answer(right == Choice.Jump ? Choice.Hammer : Choice.Jump);
		Assert.Equal(EnemyHealthPointsScript.CombatStates.MovingOut, monitor.CurrCombatState);
		Assert.Equal(health - 2, Moves.Lifer.CurrentHealth);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AnUnansweredQuestionIsRightOnlyWhenTheAnswerIsTheErrorIcon()
	{
		EnemyHealthPointsScript monitor = Enter(Scenes.EnemiesRoom6, "Monitor");
		var icons = monitor.GetComponentInChildren<ItormonIconsManagerScr>();
		WalkInto(monitor);
		bool sawError = false, sawOther = false;
		while (!(sawError && sawOther))
		{
			int health = Moves.Lifer.CurrentHealth;
			bool error = NextQuestion(icons) == Choice.Error;
			StepUntil(() => monitor.CurrCombatState != EnemyHealthPointsScript.CombatStates.Attacking, 4);
			Assert.Equal(error ? EnemyHealthPointsScript.CombatStates.MovingIn : EnemyHealthPointsScript.CombatStates.MovingOut, monitor.CurrCombatState);
			Assert.Equal(error ? health : health - 2, Moves.Lifer.CurrentHealth);
			sawError |= error;
			sawOther |= !error;
		}
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ABeatenMonitorBreaksSetsItsPrefAndLiesBrokenOnTheNextArrival()
	{
		EnemyHealthPointsScript monitor = Enter(Scenes.EnemiesRoom6, "Monitor");
		var robot = monitor.GetComponent<ItormonHelperScr>();
		WalkInto(monitor);
		while (Moves.Over_State == Explore_Movement.Player_States.Fighting)
		{
			StepUntil(() => Moves.Over_State != Explore_Movement.Player_States.Fighting || Moves.Fight_States == Explore_Movement.Fighting_States.Selecting && Moves.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded, 8);
			Host.Press("joystick button 2");
			Host.StepSeconds(1);
		}
		Assert.Equal(ItormonHelperScr.OverStaters.BrokenIdle, robot.CurrOverState);
		Assert.Equal(1, PlayerPrefs.GetInt(Scenes.ItormonPref));
		Assert.Equal(20, PlayerPrefs.GetInt("LevelEXP"));
		// it drops to the factory floor and stays there
		Host.StepSeconds(2);
		Assert.True(robot.Aground);
		Assert.InRange(monitor.transform.position.y, 0.5f, 0.7f);

		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(Scenes.EnemiesRoom6);
		Host.StepSeconds(1);
		robot = GameObject.Find("Monitor").GetComponent<ItormonHelperScr>();
		Assert.Equal(ItormonHelperScr.OverStaters.BrokenIdle, robot.CurrOverState);
		Assert.False(robot.GetComponent<EnemyHealthPointsScript>().enabled);
		Assert.Empty(Host.Exceptions);
	}
}
