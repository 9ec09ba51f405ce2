/*
 * Beats enemies and checks what a defeat leaves behind: the death animation, experience and level
 * in PlayerPrefs, dropped coins, the enemy's removal, and the prefs that keep a beaten world enemy
 * or robot from fighting again. Beat waits for a grounded, selecting player, strikes, and waits
 * for the attack to start and then end, looping until the fight is over. Moves must be set, by
 * WalkIn or by the robot test's own lookup, before anything reads it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J24DefeatTests : EngineTest
{
	Explore_Movement Moves;

	void WalkIn() => Moves = WalkIntoFightRoom();

	/// <summary>Sword strikes until the fight is over.</summary>
	void Beat()
	{
		while (Moves.Over_State == Explore_Movement.Player_States.Fighting)
		{
			StepUntil(() => Moves.Fight_States == Explore_Movement.Fighting_States.Selecting && Moves.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded, 5);
			Host.Press("joystick button 2");
			// Waiting for Attacking first keeps the next wait from passing at once on a press that
			// has not started an attack yet.
			StepUntil(() => Moves.Fight_States == Explore_Movement.Fighting_States.Attacking, 2);
			StepUntil(() => Moves.Fight_States != Explore_Movement.Fighting_States.Attacking, 3);
		}
	}

	[Fact]
	public void TheBeatenEnemyPlaysItsDeathGivesExperienceWithALevelUpDropsCoinsAndIsGone()
	{
		// as a save holds: 95 of the 100 experience level 1 needs
		PlayerPrefs.SetInt("LevelEXP", 95);
		PlayerPrefs.SetInt("TotalEXP", 95);
		WalkIn();
		GameObject foe = Moves.TouchedEnemy;
		var dead = foe.GetComponent<DeadEnemyScript>();
		Beat();
		// Two steps let the defeat switch the enemy's health script off and its death script on.
		Host.Step(2);
		Assert.True(dead.enabled && dead.Defeated);
		Assert.False(foe.GetComponent<EnemyHealthPointsScript>().enabled);
		Assert.True(foe.GetComponent<tk2dSpriteAnimator>().IsPlaying("Death Boom"));
		Assert.True(Camera.main.GetComponent<CombatEnderEffectScr>().enabled);
		// 10 experience: level 2 with 5 carried over, all kept in the prefs
		Host.Step(2);
		// 95 + 10 = 105 passes the 100 of level 1, leaving 5; TotalEXP keeps the whole 105, and
		// level 2 asks for 200.
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerLevel"));
		Assert.Equal(5, PlayerPrefs.GetInt("LevelEXP"));
		Assert.Equal(105, PlayerPrefs.GetInt("TotalEXP"));
		Assert.Equal(200, Moves.GetComponent<PlayerExperienceTracker>().RequiredEXP);

		// a second on, the coins fall and the experience digits float up; a second later the enemy is destroyed
		Host.StepSeconds(1.05f);
		Assert.NotNull(GameObject.Find("Coin Drop(Clone)"));
		Assert.True(Object.FindObjectsOfType<AnimatedNumbererScr>().Count(n => n.name == "Numberer Word(Clone)") >= 2);
		Host.StepSeconds(1);
		// Unity's overloaded == makes a destroyed object equal null, so this catches a destroyed
		// enemy that the C# reference alone would not.
		Assert.True(foe == null);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BeatingAWorldEnemyMarksItBeatenInThePrefsItIsKeptBy()
	{
		WalkIn();
		Beat();
		// A beaten world enemy has its pref set to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("WorldEnemy1"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AWorldEnemyThePrefsCountAsBeatenIsNotThereOnArrival()
	{
		// With the pref at 0 before arrival, the small enemy is not spawned and the first enemy
		// the player touches is the other Aminowana.
		PlayerPrefs.SetInt("WorldEnemy1", 0);
		WalkIn();
		Assert.Null(GameObject.Find("Small Aminowana"));
		Assert.Equal("Aminowana", Moves.TouchedEnemy.name);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ABeatenRobotSetsItsPrefAndIsBrokenOnTheNextArrival()
	{
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(Scenes.FactoryEnemiesRoom);
		Host.StepSeconds(1.5f);
		// Found after the load because WalkIn is not used here.
		Moves = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
		var robot = GameObject.Find("Poladroid").GetComponent<ItormonHelperScr>();
		Host.SetAxis("X axis", 1);
		StepUntil(() => Moves.Over_State == Explore_Movement.Player_States.Fighting, 4);
		Host.SetAxis("X axis", 0);
		while (Moves.Over_State == Explore_Movement.Player_States.Fighting)
		{
			// Also stops once the fight is over, so the last wait ends at once instead of waiting
			// for a Selecting state that will not come.
			StepUntil(() => Moves.Over_State != Explore_Movement.Player_States.Fighting || Moves.Fight_States == Explore_Movement.Fighting_States.Selecting && Moves.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded, 5);
			Host.Press("joystick button 2");
			Host.StepSeconds(1);
		}
		// its own defeat: the pref, 20 experience, the victory effect, and the broken body falling to the floor
		Assert.Equal(ItormonHelperScr.OverStaters.BrokenIdle, robot.CurrOverState);
		Assert.Equal(1, PlayerPrefs.GetInt(Scenes.PoladroidPref));
		// The robot's defeat puts 20 experience in LevelEXP.
		Assert.Equal(20, PlayerPrefs.GetInt("LevelEXP"));
		Assert.True(Camera.main.GetComponent<CombatEnderEffectScr>().enabled);
		Host.StepSeconds(1);
		// The second in between lets the broken body fall to the floor band 0.25 to 0.35.
		Assert.InRange(robot.transform.position.y, 0.25f, 0.35f);

		// back again, it lies broken: no fight when the player walks into it
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(Scenes.FactoryEnemiesRoom);
		Host.StepSeconds(1.5f);
		// Looked up again, since the reload replaced the old object.
		robot = GameObject.Find("Poladroid").GetComponent<ItormonHelperScr>();
		Assert.Equal(ItormonHelperScr.OverStaters.BrokenIdle, robot.CurrOverState);
		Assert.False(robot.GetComponent<EnemyHealthPointsScript>().enabled);
		Host.SetAxis("X axis", 1);
		Host.StepSeconds(3);
		// Being past the robot's x after 3 s of walking right, still Exploring, shows the broken
		// body started no fight.
		Assert.True(Moves.transform.position.x > robot.transform.position.x);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);
		Assert.Empty(Host.Exceptions);
	}
}
