/*
 * Fights in the fight room and checks what each battle action does to the player's health, money
 * and potions, to the enemy's HP, and to the state machines on both sides. WalkIn sets Moves,
 * which every other helper and property reads, so it comes first in each test. Press waits in
 * Ready for a grounded, selecting player before pressing. BeatTheEnemy repeats sword strikes until
 * the fight ends, which is how the tests get past the first enemy to the second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J22FightTests : EngineTest
{
	/// <summary>
	/// Null until WalkIn runs, so Life, Money and the helpers throw if a test reads them before it.
	/// </summary>
	Explore_Movement Moves;
	PlayerHeatlhScript Life => Moves.Lifer;
	int Money => Moves.GetComponent<PlayerPurseScript>().PlayerMoney;

	static EnemyHealthPointsScript Foe(string name) => GameObject.Find(name).GetComponent<EnemyHealthPointsScript>();

	Explore_Movement WalkIn() => Moves = WalkIntoFightRoom();

	/// <summary>Waits until the player can choose again (standing, not hurt, no action running).</summary>
	void Ready()
	{
		// Both conditions are needed: the fight state can already be back at Selecting while the
		// battle state is still something else, such as Bursting.
		StepUntil(() => Moves.Fight_States == Explore_Movement.Fighting_States.Selecting && Moves.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded, 5);
	}

	void Press(string button)
	{
		Ready();
		Host.Press(button);
		// Two steps let the press register before the caller asserts on it.
		Host.Step(2);
	}

	/// <summary>Sword strikes until the touched enemy is beaten and the player explores again.</summary>
	void BeatTheEnemy()
	{
		// No count limit here; the loop ends only when the player leaves Fighting, and it relies
		// on the waits in Press and StepUntil to move time on.
		while (Moves.Over_State == Explore_Movement.Player_States.Fighting)
		{
			Press("joystick button 2");
			// Waits out the swing so the next Press does not come while the attack is still
			// running.
			StepUntil(() => Moves.Fight_States != Explore_Movement.Fighting_States.Attacking, 3);
		}
	}

	[Fact]
	public void TheRoomHandsEveryAbilityOverAndEachFightActionDoesWhatItsCodeSays()
	{
		WalkIn();
		Assert.True(Moves.CanHammerUse && Moves.CanSlingUse && Moves.CanShieldUse && Moves.CanPotionUse && Moves.CanBribeUse && Moves.CanBurstUse);
		// three potions held, the fourth at full health turned into 5 coins
		Assert.True(Host.Exceptions.Count == 0, string.Join("\n", Host.Exceptions.Take(3)));
		Assert.Equal(3, Moves.PInventory.CheckHowManyOfId(0));
		Assert.Equal(5, Money);
		Assert.Equal("Small Aminowana", Moves.TouchedEnemy.name);

		BeatTheEnemy();
		// The first win leaves the burst meter at 24; the burst below then brings it to 0.
		Assert.Equal(24f, Moves.CurrBurstEnergy);

		Host.SetAxis("X axis", 1);
		StepUntil(() => Moves.Over_State == Explore_Movement.Player_States.Fighting, 4);
		Host.SetAxis("X axis", 0);
		EnemyHealthPointsScript foe = Foe("Aminowana");
		// Waits for the second enemy to enter combat before the first press, so the hammer lands
		// on an enemy that is fighting.
		StepUntil(() => foe.InCombat, 0.2f);

		// the hammer: PlayerPower 2 x Values[35]
		Press("joystick button 1");
		Assert.Equal(Explore_Movement.Fighting_States.PreppingHammer, Moves.Fight_States);
		// The wait ends on the first drop below 30, and the HP must then be exactly 28.
		StepUntil(() => foe.HP < 30, 3);
		Assert.Equal(28, foe.HP);

		// the bribe: one coin to an enemy that counts them
		Press("joystick button 6");
		Assert.Equal(Explore_Movement.Fighting_States.Bribing, Moves.Fight_States);
		// The coin leaves the purse at once, 5 to 4; the enemy's own count is read one step later.
		Assert.Equal(4, Money);
		Host.Step();
		Assert.Equal(1, foe.GetComponent<EnemyBribeScr>().BribeSoFar);

		// a potion at less than full health: half the health back, one potion fewer
		StepUntil(() => Life.CurrentHealth < 10, 5);
		Ready();
		int hurt = Life.CurrentHealth;
		// Combat X -1 selects the potion. Worked: hurt at 7 gives min(10, 12) = 10; hurt at 4
		// gives 9.
		Host.SetAxis("Combat X", -1);
		Host.Step(2);
		Host.SetAxis("Combat X", 0);
		Assert.Equal(Explore_Movement.Fighting_States.Healing, Moves.Fight_States);
		Assert.Equal(System.Math.Min(10, hurt + 5), Life.CurrentHealth);
		Assert.Equal(2, Moves.PInventory.CheckHowManyOfId(0));

		// burst: full stamina and meter, both shoulder buttons together
		Ready();
		// Ready is called on both sides of the stamina wait, because an enemy turn can start while
		// the stamina fills.
		StepUntil(() => Moves.CurrStamina >= Moves.MaxStamina, 5);
		Ready();
		// Both shoulder buttons are pressed in the same step.
		Host.Press("joystick button 4");
		Host.Press("joystick button 5");
		Host.Step(2);
		Assert.Equal(Explore_Movement.PlayerBattleStates.Bursting, Moves.CurrBattleState);
		Assert.Equal(0f, Moves.CurrBurstEnergy);
		// a strike in burst once in it, judged against the fight music's beat
		int hp = foe.HP;
		// A second in burst before the strike; the check is only that the strike takes HP off.
		Host.StepSeconds(1);
		Host.Press("joystick button 2");
		StepUntil(() => foe.HP < hp, 2);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheShieldsWearFromABlockedBiteIsKeptThroughADoor()
	{
		WalkIn();
		var foe = Moves.TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
		// The shield trigger is held from the enemy's Hinting state on, so it is raised when the
		// bite comes.
		StepUntil(() => foe.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hinting, 5);
		Host.Hold("RT axis", 60);
		StepUntil(() => Moves.Shielder.ShieldDuability < 10, 3);
		Host.Step(2);
		Assert.Equal(PlayerShieldScr.ShieldStates.Hitted, Moves.Shielder.ShieldState);
		// The block takes durability off the shield, while health stays at the full 10.
		Assert.Equal(10, Life.CurrentHealth);
		// out through a door, which keeps the player's values, into the next room
		PlayerTempprefSaver.PrefSaver();
		PlayerPrefs.SetString("PastScene", Scenes.FightRoom);
		Host.LoadScene(Scenes.HazardsRoom);
		Host.StepSeconds(1);
		// The 8 read in the hazards room is the durability the block left, carried over by the
		// saved prefs.
		Assert.Equal(8, Moves.Shielder.ShieldDuability);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TalkingWhileTheEnemyStrikesOpensItsCombatDialogAndTheFightGoesOnAfter()
	{
		WalkIn();
		BeatTheEnemy();
		Host.SetAxis("X axis", 1);
		StepUntil(() => Moves.Over_State == Explore_Movement.Player_States.Fighting, 4);
		Host.SetAxis("X axis", 0);
		EnemyHealthPointsScript foe = Foe("Aminowana");
		// Talk is only offered while the enemy is Attacking and the player is Selecting; the step
		// after lets the talk button appear.
		StepUntil(() => foe.CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking && Moves.Fight_States == Explore_Movement.Fighting_States.Selecting, 5);
		Host.Step();
		Assert.True(Moves.Dialog.activeSelf);
		// Combat X +1 picks talk, which takes the player out of Fighting into Other while the
		// enemy's dialog runs.
		Host.SetAxis("Combat X", 1);
		Host.Step(2);
		Host.SetAxis("Combat X", 0);
		Assert.Equal(Explore_Movement.Player_States.Other, Moves.Over_State);
		DialogScript talk = foe.GetComponent<DialogScript>();
		Assert.True(talk.enabled);
		StepUntil(() => Host.Drawn.Any(d => d.Text == "Grr... a coin, maybe?"), 3);
		// At most six presses, stopping as soon as the dialog turns itself off; the assertion
		// after fails if it is still going.
		for (int i = 0; i < 6 && talk.enabled; i++)
		{
			Host.Press("joystick button 2");
			Host.StepSeconds(0.5f);
		}
		Assert.False(talk.enabled);
		Host.StepSeconds(1);
		Assert.Equal(Explore_Movement.Player_States.Fighting, Moves.Over_State);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheSlingsStoneFliesAtTheEnemyAndHitsForThePlayersPower()
	{
		WalkIn();
		EnemyHealthPointsScript foe = Foe("Small Aminowana");
		Press("joystick button 3");
		StepUntil(() => GameObject.Find("Sling Stone(Clone)") != null, 2);
		// The stone must exist first, then the enemy's HP falls from 4 to 2, the same 2 a plain
		// strike takes, and the stone is gone after the hit.
		StepUntil(() => foe.HP < 4, 1);
		Assert.Equal(2, foe.HP);
		Assert.Null(GameObject.Find("Sling Stone(Clone)"));
		Assert.True(Moves.SlingParticleObjt.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WithBothChargeUpgradesTheHeldSwordChargesTwiceAndStrikesHarder()
	{
		// Set before WalkIn so the room reads both upgrades when it loads.
		PlayerPrefs.SetInt("SwordChargeUpgrade1", 1);
		PlayerPrefs.SetInt("SwordChargeUpgrade2", 1);
		WalkIn();
		EnemyHealthPointsScript foe = Foe("Small Aminowana");
		Ready();
		Host.Hold("joystick button 2");
		StepUntil(() => Moves.Fight_States == Explore_Movement.Fighting_States.HoldingSword, 1);
		var effect = Object.FindObjectOfType<PlayerSwordChargePartsScr>();
		Host.Step(2);
		Assert.Equal(PlayerSwordChargePartsScr.Staters.Holding, effect.CurrState);
		// Each charge is given 0.6 s: after the first only ChargedSword1 is set, and once the
		// second sets, the charge effect moves to Ending.
		StepUntil(() => Moves.ChargedSword1, 0.6f);
		Assert.False(Moves.ChargedSword2);
		StepUntil(() => Moves.ChargedSword2, 0.6f);
		Host.Step();
		Assert.Equal(PlayerSwordChargePartsScr.Staters.Ending, effect.CurrState);
		// twice charged: PlayerPower 2 x Values[90] 2, where a plain strike takes 2 of its 4
		Host.Release("joystick button 2");
		StepUntil(() => foe.HP < 4, 1);
		// The released charged strike takes all 4 HP, to 0.
		Assert.Equal(0, foe.HP);
		Assert.True(Moves.SwordRedParticleObjt.activeSelf);
		Assert.Empty(Host.Exceptions);
	}
}
