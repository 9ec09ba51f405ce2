using UnityEngine;
using Xunit;
using Baron = ZombGregFightScript.ZombieGregStates;

public class J29GregorysTests : EngineTest
{
	/// <summary>Enters the scene from the castle and waits for the fade-in.</summary>
	static Explore_Movement Arrive(string scene)
	{
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(scene);
		Host.StepSeconds(1.5f);
		return GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	/// <summary>Walks into the boss whenever not fighting him and swings the sword while fighting.</summary>
	static void Fight(Explore_Movement player, GameObject boss, System.Func<bool> done, float seconds, bool swing = true)
	{
		for (int frame = 0; frame < seconds / Host.FrameDelta && !done() && player.Over_State != Explore_Movement.Player_States.Dead; frame++)
		{
			if (player.Over_State == Explore_Movement.Player_States.Fighting)
			{
				Host.SetAxis("X axis", 0);
				if (swing && frame % 10 == 0) Host.Press("joystick button 2");
			}
			else Host.SetAxis("X axis", boss.transform.position.x > player.transform.position.x ? 1 : -1);
			Host.Step();
		}
		Host.SetAxis("X axis", 0);
	}

	[Fact]
	public void TheBaronGuardsSlashesAndWalksOnThePlayerUntilBeatenTired()
	{
		Explore_Movement player = Arrive(Scenes.VaronGregory);
		var baron = GameObject.Find("Varon Von Gregory").GetComponent<ZombGregFightScript>();
		var hp = baron.GetComponent<BossHealthPointsScript>();
		var life = player.GetComponent<PlayerHeatlhScript>();
		life.MaxHealth = life.CurrentHealth = 99;
		Assert.Equal(Baron.Waiting, baron.CurrGregState);

		Fight(player, baron.gameObject, () => baron.CurrGregState == Baron.Tired, 120);

		Assert.Equal(Baron.Tired, baron.CurrGregState);
		Assert.True(hp.CurrentHp < 0);
		Assert.True(life.CurrentHealth < 99);
		Assert.Equal(Explore_Movement.Player_States.Interacting, player.Over_State);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StandingInFrontOfTheBaronWithoutSwingingEndsInGameOver()
	{
		Explore_Movement player = Arrive(Scenes.VaronGregory);
		var baron = GameObject.Find("Varon Von Gregory").GetComponent<ZombGregFightScript>();

		Fight(player, baron.gameObject, () => false, 60, false);

		Assert.Equal(Explore_Movement.Player_States.Dead, player.Over_State);
		Assert.Equal(6, baron.GetComponent<BossHealthPointsScript>().CurrentHp);
		Assert.Empty(Host.Exceptions);
	}
}
