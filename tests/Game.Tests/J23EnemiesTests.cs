using UnityEngine;
using Xunit;

public class J23EnemiesTests : EngineTest
{
	Explore_Movement Moves;

	[Fact]
	public void EachEnemyTypeChasesThePlayerInReachFightsOnContactAndItsAttackLands()
	{
		// as a save after health upgrades holds it, so the player outlasts a bite from each
		PlayerPrefs.SetInt("TempMaxHealth", 40);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(Scenes.EnemiesRoom);
		Host.StepSeconds(1.5f);
		Moves = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
		Assert.Equal(40, Moves.Lifer.CurrentHealth);

		foreach (EnemyHealthPointsScript.TypesOfEnemies type in Scenes.Roster)
		{
			var foe = GameObject.Find(type.ToString()).GetComponent<EnemyHealthPointsScript>();
			float home = foe.transform.position.x;
			// into its reach (3 short of it): it comes at the player
			Host.SetAxis("X axis", 1);
			StepUntil(() => Moves.transform.position.x > home - 2.9f, 5);
			Host.SetAxis("X axis", 0);
			StepUntil(() => foe.transform.position.x < home - 0.1f || Moves.Over_State == Explore_Movement.Player_States.Fighting, 2);
			Host.SetAxis("X axis", 1);
			StepUntil(() => Moves.Over_State == Explore_Movement.Player_States.Fighting, 5);
			Host.SetAxis("X axis", 0);
			Assert.Same(foe.gameObject, Moves.TouchedEnemy);
			StepUntil(() => foe.InCombat, 0.2f);

			// its attack: hint, strike, the player hurt
			int health = Moves.Lifer.CurrentHealth;
			StepUntil(() => Moves.Lifer.CurrentHealth < health, 5);
			Assert.Equal(health - 2, Moves.Lifer.CurrentHealth);

			while (Moves.Over_State == Explore_Movement.Player_States.Fighting)
			{
				StepUntil(() => Moves.Over_State != Explore_Movement.Player_States.Fighting || Moves.Fight_States == Explore_Movement.Fighting_States.Selecting && Moves.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded, 5);
				Host.Press("joystick button 2");
				Host.StepSeconds(1);
			}
			Assert.True(foe.HP <= 0, type + " was not beaten");
			Host.StepSeconds(2.2f);
		}
		Assert.Empty(Host.Exceptions);
	}

	EnemyHealthPointsScript Enter(string scene, string name)
	{
		PlayerPrefs.SetInt("TempMaxHealth", 40);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(scene);
		Host.StepSeconds(1.5f);
		Moves = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
		return GameObject.Find(name).GetComponent<EnemyHealthPointsScript>();
	}

	/// <summary>Walks right until the player is in the foe's reach, then stands and lets it come.</summary>
	void IntoReach(EnemyHealthPointsScript foe)
	{
		Host.SetAxis("X axis", 1);
		StepUntil(() => Moves.transform.position.x > foe.transform.position.x - 2.9f, 8);
		Host.SetAxis("X axis", 0);
	}

	/// <summary>Strikes whenever the player may until the fight is over.</summary>
	void StrikeUntilWon()
	{
		while (Moves.Over_State == Explore_Movement.Player_States.Fighting)
		{
			StepUntil(() => Moves.Over_State != Explore_Movement.Player_States.Fighting || Moves.Fight_States == Explore_Movement.Fighting_States.Selecting && Moves.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded, 5);
			Host.Press("joystick button 2");
			Host.StepSeconds(1);
		}
	}

	[Fact]
	public void MonkanBeeBoopAndPartyGhostChaseBiteAndFallAndAVolcanoidIsHitOnlyWornOut()
	{
		foreach (EnemyHealthPointsScript.TypesOfEnemies type in Scenes.Roster2)
		{
			EnemyHealthPointsScript foe = type == Scenes.Roster2[0] ? Enter(Scenes.EnemiesRoom2, type.ToString()) : GameObject.Find(type.ToString()).GetComponent<EnemyHealthPointsScript>();
			float home = foe.transform.position.x;
			IntoReach(foe);
			StepUntil(() => foe.InCombat, 3);
			Assert.Same(foe.gameObject, Moves.TouchedEnemy);
			Assert.True(foe.transform.position.x < home - 0.5f, type + " did not come on");
			int health = Moves.Lifer.CurrentHealth;
			StepUntil(() => Moves.Lifer.CurrentHealth < health, 5);
			Assert.Equal(health - 2, Moves.Lifer.CurrentHealth);
			if (type == EnemyHealthPointsScript.TypesOfEnemies.Volcanoid)
			{
				// one attack wears it out: it lies in SecondaryIdle, then gets up and a strike only throws sparks
				StepUntil(() => foe.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle, 3);
				StepUntil(() => foe.CurrCombatState == EnemyHealthPointsScript.CombatStates.Prepping, 3);
				StepUntil(() => Moves.Fight_States == Explore_Movement.Fighting_States.Selecting && Moves.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded, 3);
				Host.Press("joystick button 2");
				Host.StepSeconds(1);
				Assert.Equal(4, foe.HP);
			}
			StrikeUntilWon();
			Assert.True(foe.HP <= 0, type + " was not beaten");
			Host.StepSeconds(2.2f);
		}
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheItzySpiderHangsClimbingAndDroppingAndFightsWhoWalksIntoIt()
	{
		EnemyHealthPointsScript itzy = Enter(Scenes.EnemiesRoom3, "ItzySpider");
		float low = 9, high = -9;
		for (int i = 0; i < 200; i++)
		{
			Host.Step();
			low = System.Math.Min(low, itzy.transform.position.y);
			high = System.Math.Max(high, itzy.transform.position.y);
		}
		// between 0.5 under where it hangs and 0.55 over, never roaming sideways
		Assert.InRange(low, 0.45f, 0.56f);
		Assert.InRange(high, 1.5f, 1.6f);
		Assert.Equal(4, itzy.transform.position.x, 3);
		Host.SetAxis("X axis", 1);
		StepUntil(() => itzy.InCombat, 10);
		Host.SetAxis("X axis", 0);
		float y = itzy.transform.position.y;
		int health = Moves.Lifer.CurrentHealth;
		StepUntil(() => Moves.Lifer.CurrentHealth < health, 5);
		Assert.Equal(y, itzy.transform.position.y, 3);
		StrikeUntilWon();
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheMonkanThrowsItsBananaAtItsAttackFrameAndTheBananaKnocksThePlayerDown()
	{
		EnemyHealthPointsScript monkan = Enter(Scenes.EnemiesRoom2, "Monkan");
		// walking on into it as it comes
		Host.SetAxis("X axis", 1);
		StepUntil(() => monkan.InCombat, 5);
		Host.SetAxis("X axis", 0);
		int health = Moves.Lifer.CurrentHealth;
		StepUntil(() => Object.FindObjectOfType<MonkanProjectileScr>() != null, 5);
		Assert.Equal(health, Moves.Lifer.CurrentHealth);
		StepUntil(() => Moves.Lifer.CurrentHealth < health, 1);
		Assert.Equal(health - 2, Moves.Lifer.CurrentHealth);
		Assert.Equal(Explore_Movement.OtherCombatStates.Fallen, Moves.CurrOtherCombatState);
		Assert.Equal(1, ObjectPool.Count(monkan.ProjectilePrefab));
		// the next, from the pool, lands as well
		StepUntil(() => Object.FindObjectOfType<MonkanProjectileScr>() != null, 5);
		StepUntil(() => Object.FindObjectOfType<MonkanProjectileScr>() == null, 2);
		Assert.Equal(health - 4, Moves.Lifer.CurrentHealth);
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData("Enemies Room 3", "ItzySpider")]
	[InlineData("Enemies Room", "AntRovers")]
	public void ASpitOrRockCounteredByTheShieldHurtsItsThrower(string scene, string name)
	{
		Moves = EnterByFightRoom(scene, 40);
		var foe = GameObject.Find(name).GetComponent<EnemyHealthPointsScript>();
		// the foes before it kept out of the way
		foreach (var other in Object.FindObjectsOfType<EnemyHealthPointsScript>()) other.gameObject.SetActive(other == foe);
		Host.SetAxis("X axis", 1);
		StepUntil(() => foe.InCombat, 10);
		Host.SetAxis("X axis", 0);
		// the shield raised as the throw begins
		StepUntil(() => foe.CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking, 5);
		Host.Press("RT axis");
		StepUntil(() => foe.HP < 4, 2);
		Assert.Equal(40, Moves.Lifer.CurrentHealth);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheItzySpiderStoppedAboveTheSwordsReachIsHitByTheHammersUpwardRays()
	{
		EnemyHealthPointsScript itzy = Enter(Scenes.EnemiesRoom3, "ItzySpider");
		// as the throne room hands it back
		Moves.CanHammerUse = true;
		Host.SetAxis("X axis", 1);
		StepUntil(() => itzy.InCombat, 10);
		Host.SetAxis("X axis", 0);
		Assert.True(itzy.transform.position.y >= 1);
		// after its spit, a hammer strike
		int health = Moves.Lifer.CurrentHealth;
		StepUntil(() => Moves.Lifer.CurrentHealth < health, 5);
		StepUntil(() => Moves.Fight_States == Explore_Movement.Fighting_States.Selecting && Moves.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded, 5);
		Host.Press("joystick button 1");
		StepUntil(() => itzy.HP < 4, 4);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TwoEnemiesStandingTogetherFightThePlayerOneAfterTheOther()
	{
		EnemyHealthPointsScript front = Enter(Scenes.EnemiesRoom3, "Front Aminowana");
		var back = GameObject.Find("Back Aminowana").GetComponent<EnemyHealthPointsScript>();
		// both come on, the back one stopping behind the front one
		Host.SetAxis("X axis", -1);
		StepUntil(() => Moves.transform.position.x < -2.1f, 3);
		Host.SetAxis("X axis", 0);
		StepUntil(() => front.InCombat, 3);
		Assert.True(back.transform.position.x > -5 + 0.1f);
		Assert.True(back.transform.position.x < front.transform.position.x - 0.7f);
		// while the player fights the front one, the back one keeps out of it and goes back to where it stood
		StepUntil(() => back.transform.position.x <= -4.95f, 4);
		Assert.False(back.InCombat);
		StrikeUntilWon();
		Assert.True(front.HP <= 0);
		// the fight won, the back one comes on at once and the next fight starts where the player stands
		float x = Moves.transform.position.x;
		StepUntil(() => back.InCombat, 4);
		Assert.Same(back.gameObject, Moves.TouchedEnemy);
		Assert.Equal(x, Moves.transform.position.x, 1);
		StrikeUntilWon();
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ThePoladroidDropsABombThatRollsUpCountsDownAndFiresAndFlashesWhileTheBombIsOut()
	{
		EnemyHealthPointsScript pola = Enter(Scenes.FactoryEnemiesRoom, "Poladroid");
		Host.SetAxis("X axis", 1);
		StepUntil(() => pola.InCombat, 5);
		Host.SetAxis("X axis", 0);
		StepUntil(() => Object.FindObjectOfType<PoladroidBombFabScr>() != null, 5);
		var bomb = Object.FindObjectOfType<PoladroidBombFabScr>();
		// it lands on the factory floor and stops by the player, then counts down and fires
		StepUntil(() => bomb.CurrState == PoladroidBombFabScr.Staters.Arrived, 3);
		Assert.InRange(bomb.transform.position.x - Moves.transform.position.x, -0.5f, 0.5f);
		Assert.InRange(bomb.transform.position.y, 0.1f, 0.2f);
		StepUntil(() => bomb.CurrState == PoladroidBombFabScr.Staters.Shooting, 4);
		Assert.Contains(bomb.ShootingPoints, p => p.GetComponent<PoladroidBombLaserPointScr>().CurrState != PoladroidBombLaserPointScr.Staters.Inactive);
		// the laser it points while the bomb is out ends in a white flash, which hurts a player standing up
		int health = Moves.Lifer.CurrentHealth;
		StepUntil(() => Object.FindObjectOfType<PoladroidFlashFabScr>() != null, 4);
		Assert.True(bomb.gameObject.activeSelf);
		StepUntil(() => Moves.Lifer.CurrentHealth < health, 1);
		Assert.Equal(health - 1, Moves.Lifer.CurrentHealth);
		// the bomb goes back to its pool; the next comes from the same one
		StepUntil(() => !bomb.gameObject.activeSelf, 3);
		StepUntil(() => bomb.gameObject.activeSelf, 10);
		Assert.Single(Object.FindObjectsOfType<PoladroidBombFabScr>());
		Assert.Empty(Host.Exceptions);
	}
}
