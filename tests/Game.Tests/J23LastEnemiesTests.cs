using System.Linq;
using UnityEngine;
using Xunit;
using Choice = ItormonIconsManagerScr.SelectionsEnums;

public class J23LastEnemiesTests : EngineTest
{
	Explore_Movement Moves;

	/// <summary>Arrives by way of the fight room with 40 health, and finds the enemy.</summary>
	EnemyHealthPointsScript Enter(string scene, string name)
	{
		Moves = EnterByFightRoom(scene, 40);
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
			// the error icon: nothing, until the time is out
			case Choice.Error: StepUntil(() => Object.FindObjectOfType<ItormonIconsManagerScr>().CurrState != ItormonIconsManagerScr.Staters.AwaitingResponse, 4); return;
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

	// ---- the Masked Kid ----

	/// <summary>Waits until the player may choose and the kid may answer (Friendly or Prepping), then presses the button.</summary>
	void Ready(EnemyHealthPointsScript kid, string button)
	{
		StepUntil(() => Moves.Fight_States == Explore_Movement.Fighting_States.Selecting && Moves.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded
			&& (kid.CurrCombatState == EnemyHealthPointsScript.CombatStates.Friendly || kid.CurrCombatState == EnemyHealthPointsScript.CombatStates.Prepping), 8);
		Host.Press(button);
	}

	[Fact]
	public void TheMaskedKidNeverStrikesFirstAndAnswersSwordStrikesByItsRules()
	{
		var seen = new System.Collections.Generic.HashSet<EnemyHealthPointsScript.HideStates>();
		// a fight, and again on a new arrival, until each of its four answers has come
		for (int fights = 0; seen.Count < 4; fights++)
		{
			Assert.True(fights < 4, "answers seen: " + string.Join(", ", seen));
			EnemyHealthPointsScript kid = Enter(Scenes.EnemiesRoom7, "Masked Kid");
			WalkInto(kid);
			int health = Moves.Lifer.CurrentHealth;
			Host.StepSeconds(4);
			Assert.Equal(EnemyHealthPointsScript.CombatStates.Friendly, kid.CurrCombatState);
			Assert.Equal(health, Moves.Lifer.CurrentHealth);
			while (kid.HP > 0) Strike(kid, seen);
			StepUntil(() => Moves.Over_State == Explore_Movement.Player_States.Exploring, 4);
		}
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>A sword strike and the kid's answer to it, each answer checked by its rule.</summary>
	void Strike(EnemyHealthPointsScript kid, System.Collections.Generic.HashSet<EnemyHealthPointsScript.HideStates> seen)
	{
		Ready(kid, "joystick button 2");
		int hp = kid.HP, health = Moves.Lifer.CurrentHealth;
		GameObject shield = GameObject.Find("Kid Shield(Clone)");
		int shieldHp = shield != null ? shield.GetComponent<ShieldScript>().Hp : 0;
		EnemyHealthPointsScript.HideStates? answer = null;
		bool staggered = false, punched = false;
		float top = kid.transform.position.y;
		for (int i = 0; i < 100 && kid.HP > 0; i++)
		{
			Host.Step();
			if (answer == null && kid.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondResponding) answer = kid.CurrHideState;
			staggered |= Moves.Fight_States == Explore_Movement.Fighting_States.OtherFigthing;
			punched |= kid.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hinting || kid.CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking;
			top = Mathf.Max(top, kid.transform.position.y);
		}
		if (answer == null)
		{
			// unanswered, the strike lands (unless the kid's own punch came first)
			if (!punched) Assert.Equal(hp - 2, kid.HP);
			return;
		}
		seen.Add(answer.Value);
		Assert.Equal(hp, kid.HP);
		switch (answer.Value)
		{
			// the parry staggers the player
			case EnemyHealthPointsScript.HideStates.Outside: Assert.True(staggered); break;
			// the block: the shield takes the strike
			case EnemyHealthPointsScript.HideStates.Hidden: Assert.Equal(System.Math.Max(shieldHp - 2, 0), shield.activeSelf ? shield.GetComponent<ShieldScript>().Hp : 0); break;
			// the punch at once lands before the strike
			case EnemyHealthPointsScript.HideStates.DecoySet: Assert.Equal(health - 2, Moves.Lifer.CurrentHealth); break;
			// the jump over it
			case EnemyHealthPointsScript.HideStates.DecoyHide: Assert.True(top > 1); break;
		}
	}

	[Fact]
	public void AgainstTheSlingTheKidDucksUntilTheStoneHasPassed()
	{
		EnemyHealthPointsScript kid = null;
		for (int tries = 0; kid == null || kid.CurrCombatState != EnemyHealthPointsScript.CombatStates.SecondaryIdle; tries++)
		{
			Assert.True(tries < 20, "it never ducked");
			// a stone it does not answer hurts it: a new fight before it is beaten
			if (tries % 4 == 0)
			{
				kid = Enter(Scenes.EnemiesRoom7, "Masked Kid");
				WalkInto(kid);
			}
			Ready(kid, "joystick button 3");
			for (int i = 0; i < 40 && kid.CurrCombatState != EnemyHealthPointsScript.CombatStates.SecondaryIdle; i++) Host.Step();
		}
		// down while the stone flies over it, up once it has passed
		GameObject stone = GameObject.Find("Sling Stone(Clone)");
		Assert.NotNull(stone);
		int hp = kid.HP;
		StepUntil(() => kid.CurrCombatState != EnemyHealthPointsScript.CombatStates.SecondaryIdle, 1);
		Assert.True(stone.GetComponent<Collider>().bounds.min.x > kid.GetComponent<Collider>().bounds.max.x);
		Assert.Equal(hp, kid.HP);
		Assert.Equal(EnemyHealthPointsScript.CombatStates.Prepping, kid.CurrCombatState);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ACounteredPunchStunsTheKidAndTheNextStrikeLands()
	{
		EnemyHealthPointsScript kid = Enter(Scenes.EnemiesRoom7, "Masked Kid");
		WalkInto(kid);
		// a first strike, answered or not, ends its waiting: then it punches by itself
		Ready(kid, "joystick button 2");
		StepUntil(() => kid.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hinting, 8);
		StepUntil(() => kid.CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking, 2);
		int health = Moves.Lifer.CurrentHealth, hp = kid.HP;
		Host.Hold("RT axis", 10);
		StepUntil(() => kid.CurrCombatState == EnemyHealthPointsScript.CombatStates.Stunned, 1);
		Assert.Equal(health, Moves.Lifer.CurrentHealth);
		StepUntil(() => !Moves.PlayerShield.activeSelf, 1);
		// stunned, it answers nothing
		StepUntil(() => Moves.Fight_States == Explore_Movement.Fighting_States.Selecting, 1);
		Host.Press("joystick button 2");
		Host.StepSeconds(1.5f);
		Assert.Equal(hp - 2, kid.HP);
		Assert.Empty(Host.Exceptions);
	}
}
