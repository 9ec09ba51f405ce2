using UnityEngine;
using Xunit;
using Talk = SalserissimoManagerScr.NonCombatStates;

public class J30SalserissimoTests : EngineTest
{
	/// <summary>Enters the lair from the castle, waits for the fade-in and walks up to him.</summary>
	static Explore_Movement Arrive()
	{
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(Scenes.Salserissimo);
		Host.StepSeconds(1.5f);
		Host.SetAxis("X axis", 1);
		Host.StepSeconds(2.6f);
		Host.SetAxis("X axis", 0);
		Host.StepSeconds(0.5f);
		return GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	static SalserissimoManagerScr Manager => GameObject.Find("Salserissimo Manager").GetComponent<SalserissimoManagerScr>();

	/// <summary>Talks to him and presses on through his lines until he is done talking.</summary>
	static void TalkThrough(SalserissimoManagerScr manager)
	{
		Host.Press("joystick button 2");
		Host.Step(2);
		Assert.Equal(Talk.NonCombatTalking, manager.CurrNonCombatState);
		PressOn(manager);
	}

	/// <summary>Presses on through the lines he says after eating.</summary>
	static void PressOn(SalserissimoManagerScr manager)
	{
		for (int i = 0; i < 20 && manager.CurrNonCombatState == Talk.NonCombatTalking; i++)
		{
			Host.StepSeconds(0.5f);
			Host.Press("joystick button 2");
		}
	}

	[Fact]
	public void FedHisOwnSalsaHeEatsSinksTheGateClosesAndTheFightBegins()
	{
		Explore_Movement player = Arrive();
		SalserissimoManagerScr manager = Manager;
		var inventory = player.GetComponent<PlayerInventory>();
		TalkThrough(manager);
		Assert.Equal(1, PlayerPrefs.GetInt("SalserissimoTalked"));
		Assert.Equal(Talk.NonCombatIdle, manager.CurrNonCombatState);
		// the Terrible Salsa, made or bought elsewhere
		inventory.InventoryAdderNoLetterMethod(57);

		TalkThrough(manager);
		Assert.False(inventory.CheckIfInvContainsType(ItemAspects.ItemType.Salsa));
		Assert.Equal(1, PlayerPrefs.GetInt("SalserissimoAteHisSalsa"));
		StepUntil(() => manager.CurrNonCombatState == Talk.NonCombatSinking, 5);
		Assert.Equal(Explore_Movement.Player_States.Interacting, player.Over_State);
		var gate = GameObject.Find("Salsero Gate");
		StepUntil(() => gate.transform.position.y <= 3, 3);

		StepUntil(() => manager.CurrNonCombatState == Talk.Done, 10);
		Assert.False(GameObject.Find("Start Salserissimo"));
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		StepUntil(() => manager.OverCombatState != SalserissimoManagerScr.OverCombatStates.AwaitingStart, 10);
		Assert.Equal(1, GameObject.Find("Local Lava Manager").GetComponent<LocalLavaManager>().CurrSalsaLevel);
		// risen, he talks and then fights with his back, his side and his tail
		StepUntil(() => manager.OverCombatState == SalserissimoManagerScr.OverCombatStates.BackActive, 10);
		StepUntil(() => manager.OverCombatState != SalserissimoManagerScr.OverCombatStates.BackActive, 15);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AnotherSalsaIsEatenAndComplainedAboutAndHeStaysForTheNext()
	{
		PlayerPrefs.SetInt("SalserissimoTalked", 1);
		Explore_Movement player = Arrive();
		SalserissimoManagerScr manager = Manager;
		player.GetComponent<PlayerInventory>().InventoryAdderNoLetterMethod(55);

		TalkThrough(manager);
		StepUntil(() => manager.CurrNonCombatState == Talk.NonCombatTalking, 5);
		PressOn(manager);

		Assert.Equal(Talk.NonCombatIdle, manager.CurrNonCombatState);
		Assert.Equal(1, PlayerPrefs.GetInt("SalserissimoAteOtherSalsa"));
		Assert.Equal(0, PlayerPrefs.GetInt("SalserissimoAteHisSalsa"));
		Assert.NotNull(GameObject.Find("Start Salserissimo"));
		Assert.False(player.GetComponent<PlayerInventory>().CheckIfInvContainsType(ItemAspects.ItemType.Salsa));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WithoutSalsaHeOnlyAsksForIt()
	{
		PlayerPrefs.SetInt("SalserissimoTalked", 1);
		Explore_Movement player = Arrive();
		SalserissimoManagerScr manager = Manager;

		TalkThrough(manager);

		Assert.Equal(Talk.NonCombatIdle, manager.CurrNonCombatState);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		Assert.Equal(0, PlayerPrefs.GetInt("SalserissimoAteOtherSalsa"));
		Assert.Equal(SalserissimoManagerScr.OverCombatStates.AwaitingStart, manager.OverCombatState);
		Assert.Empty(Host.Exceptions);
	}
}
