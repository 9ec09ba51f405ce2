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
}
