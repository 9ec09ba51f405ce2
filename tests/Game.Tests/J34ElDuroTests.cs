using System.Linq;
using UnityEngine;
using Xunit;

public class J34ElDuroTests : EngineTest
{
	Explore_Movement Moves;
	EnemyHealthPointsScript Foe;
	int Health => Moves.Lifer.CurrentHealth;
	bool Fighting => Moves.Over_State == Explore_Movement.Player_States.Fighting;

	/// <summary>
	/// Comes from the throne room, which hands every ability over (the jump among them), and walks right into the boss.
	/// </summary>
	void FightIn(string scene, string boss, int health = 10)
	{
		// as a save after health upgrades holds it, so that the player outlasts the hits a long fight brings
		Moves = EnterByFightRoom(scene, health);
		Assert.True(Moves.CanJumpUse);
		Foe = GameObject.Find(boss).GetComponent<EnemyHealthPointsScript>();
		Host.SetAxis("X axis", 1);
		StepUntil(() => Fighting, 4);
		Host.SetAxis("X axis", 0);
		StepUntil(() => Foe.InCombat, 0.5f);
	}

	/// <summary>A sword swing once the player can choose again.</summary>
	void Sword()
	{
		StepUntil(() => Moves.Fight_States == Explore_Movement.Fighting_States.Selecting && Moves.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded, 5);
		Host.Press("joystick button 2");
		Host.Step(2);
	}

	static DuroWallScr Wall(DuroWallScr.WallSides side) => Object.FindObjectsOfType<DuroWallScr>().FirstOrDefault(w => w.Side == side && w.gameObject.activeInHierarchy);

	static Collider Eye => GameObject.Find("El Duro Eye").GetComponent<Collider>();

	[Fact]
	public void ElDuroIsBeatenByItsWallJumpedOverAndBySwordWhileItLiesTired()
	{
		FightIn(Scenes.ElDuroFight, "El Duro", 40);
		Assert.Equal(40, Health);
		// each charge: the walls rise beside the player and hold; the one between him and El Duro is broken by the sword
		for (int charge = 0; Foe.HP == 7; charge++)
		{
			Assert.True(charge < 8, "no charge raised both walls");
			StepUntil(() => Foe.CurrCombatState == EnemyHealthPointsScript.CombatStates.AuxStateN1, 6);
			Assert.True(Foe.Charging);
			StepUntil(() => Wall(DuroWallScr.WallSides.RightSide)?.CurrState == DuroWallScr.Staters.Holding, 2);
			Assert.True(Eye.enabled);
			DuroWallScr near = Wall(DuroWallScr.WallSides.RightSide), far = Wall(DuroWallScr.WallSides.LeftSide);
			Sword();
			StepUntil(() => !near.gameObject.activeInHierarchy, 3);
			if (far == null)
			{
				// the only wall broken while it held: the charge is over before its time, nothing is pushed
				StepUntil(() => Foe.CurrCombatState != EnemyHealthPointsScript.CombatStates.AuxStateN1, 0.1f);
				Assert.False(Foe.Charging);
				Assert.NotEqual(EnemyHealthPointsScript.CombatStates.SecondMoveOut, Foe.CurrCombatState);
				continue;
			}
			// the other is pushed at the player once the charge is over; jumped over, it goes on into El Duro
			StepUntil(() => far.CurrState == DuroWallScr.Staters.PrePushing, 4);
			Assert.Equal(EnemyHealthPointsScript.CombatStates.SecondMoveOut, Foe.CurrCombatState);
			Assert.False(Eye.enabled);
			Host.Step(13);
			int health = Health;
			Host.Press("joystick button 0");
			StepUntil(() => far.OverShot, 1);
			StepUntil(() => Foe.HP < 7, 1);
			Assert.Equal(4, Foe.HP);
			Assert.Equal(health, Health);
		}

		// two charges spend its stamina: it lies tired, where the sword hurts it
		while (Fighting)
		{
			StepUntil(() => Foe.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle || !Fighting, 20);
			if (!Fighting) break;
			int hp = Foe.HP;
			Sword();
			StepUntil(() => Foe.HP < hp, 2);
			Assert.Equal(hp - 2, Foe.HP);
			StepUntil(() => Foe.CurrCombatState != EnemyHealthPointsScript.CombatStates.SecondaryIdle, 2);
		}
		Assert.True(Foe.HP <= 0);
		Assert.True(Foe.GetComponent<DeadEnemyScript>().enabled);
		Host.StepSeconds(0.5f);
		Assert.Null(GameObject.Find("El Duro Eye"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WallsLeftStandingArePushedIntoThePlayerUntilHeDies()
	{
		FightIn(Scenes.ElDuroFight, "El Duro");
		int health = Health;
		StepUntil(() => Health < health, 10);
		// one wall or two, 3 each
		Assert.True(health - Health == 3 || health - Health == 6);
		Assert.Equal(Explore_Movement.Fighting_States.Hurting, Moves.Fight_States);
		StepUntil(() => Moves.Over_State == Explore_Movement.Player_States.Dead, 30);
		StepUntil(() => Moves.GetComponent<GameOverPlayerScript>().enabled, 1);
		Assert.Equal(7, Foe.HP);
		// the walls go down with the fight
		Host.Step(2);
		Assert.DoesNotContain(Object.FindObjectsOfType<DuroWallScr>(), w => w.gameObject.activeInHierarchy);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void VolcarillaRagesAtEachHitItTakesUntilBeatenAndItsBarGoes()
	{
		FightIn(Scenes.VolcarillaFight, "Volcarilla");
		var rage = Foe.GetComponent<VolcarillaRageHelperScr>();
		Assert.Equal(0f, Foe.Values[20].ParamValue);
		Sword();
		StepUntil(() => Foe.HP < 10, 2);
		// a piece of 2 rage flies up to the bar, then fills it 0.2 a frame
		StepUntil(() => Foe.Values[20].ParamValue >= 2, 2);
		Assert.Equal(2f, Foe.Values[20].ParamValue, 3);
		Assert.Equal(VolcarillaRageBorderScr.Staters.On, rage.BorderScr.CurrState);
		while (Fighting)
		{
			Sword();
			Host.StepSeconds(1);
		}
		Assert.True(Foe.HP <= 0);
		Host.Step(2);
		Assert.False(rage.enabled);
		Assert.False(rage.AnchorBar.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void VolcarillaLaughsItsRageDownWithEachBiteUntilThePlayerDies()
	{
		FightIn(Scenes.VolcarillaFight, "Volcarilla");
		Sword();
		StepUntil(() => Foe.Values[20].ParamValue >= 2, 3);
		// its rear is open while it prepares, shut while it bites
		Collider rear = GameObject.Find("Volcarilla Rear").GetComponent<Collider>();
		StepUntil(() => Foe.CurrCombatState == EnemyHealthPointsScript.CombatStates.Prepping, 2);
		Host.Step();
		Assert.True(rear.enabled);
		int health = Health;
		StepUntil(() => Health < health, 5);
		Assert.False(rear.enabled);
		// a bite of 2 sends 2 of laughter to the bar
		StepUntil(() => Foe.Values[20].ParamValue <= 0, 2);
		Assert.Equal(VolcarillaRageBorderScr.Staters.Off, Foe.GetComponent<VolcarillaRageHelperScr>().BorderScr.CurrState);
		StepUntil(() => Moves.Over_State == Explore_Movement.Player_States.Dead, 30);
		Assert.Equal(8, Foe.HP);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ASlingStoneInElDurosOpenEyeFellsItAndInVolcarillasRearTurnsIt()
	{
		FightIn(Scenes.ElDuroFight, "El Duro");
		// while his eye is shut the stone sparks off him, as the sword does
		Host.Press("joystick button 3");
		Host.StepSeconds(1);
		Assert.Equal(7, Foe.HP);
		StepUntil(() => Eye.enabled, 6);
		Host.Press("joystick button 3");
		StepUntil(() => Foe.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle, 2);
		Assert.Equal(7, Foe.HP);
		// lying tired, he is hurt
		StepUntil(() => Moves.Fight_States == Explore_Movement.Fighting_States.Selecting && Moves.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded, 5);
		Host.Press("joystick button 3");
		StepUntil(() => Foe.HP < 7, 2);

		FightIn(Scenes.VolcarillaFight, "Volcarilla");
		Collider rear = GameObject.Find("Volcarilla Rear").GetComponent<Collider>();
		StepUntil(() => rear.enabled, 2);
		Host.Press("joystick button 3");
		StepUntil(() => Foe.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hurting, 2);
		Assert.Equal(10, Foe.HP);
		Assert.Empty(Host.Exceptions);
	}
}
