using System.Linq;
using UnityEngine;
using Xunit;

public class J14InventoryTests : EngineTest
{
	/// <summary>Arrives in the scene from the playable room (playing slot 1) and waits for the fade-in.</summary>
	internal static GameObject Arrive(string scene)
	{
		PlayerPrefs.SetInt("CurrentFilePref", 1);
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(scene);
		Host.StepSeconds(1.5f);
		return GameObject.FindGameObjectWithTag("Player");
	}

	internal static void Walk(float axis, float seconds)
	{
		Host.SetAxis("X axis", axis);
		Host.StepSeconds(seconds);
		Host.SetAxis("X axis", 0);
		Host.StepSeconds(0.5f);
	}

	/// <summary>Walks over the Inventory scene's items and the spikes, and opens the inventory.</summary>
	static PlayerInventory FillAndOpen()
	{
		GameObject player = Arrive(Scenes.Inventory);
		Walk(1, 3);
		Host.Press("i");
		Host.StepSeconds(0.5f);
		return player.GetComponent<PlayerInventory>();
	}

	/// <summary>One step of the selection (the stick back to rest after it), or the use button.</summary>
	static void Move(string axis, float value)
	{
		Host.SetAxis(axis, value);
		Host.Step(2);
		Host.SetAxis(axis, 0);
		Host.Step(2);
	}

	static void Use()
	{
		Host.Press("joystick button 2");
		Host.Step(2);
	}

	static bool Drawn(string text) => Host.Drawn.Any(d => d.Text == text);

	[Fact]
	public void TheInventoryOpensWithIShowsItemsAndMoneyAndUsesEachKindOfItemAsTheCodeAllows()
	{
		PlayerInventory bag = FillAndOpen();
		GameObject player = bag.gameObject;
		var life = player.GetComponent<PlayerHeatlhScript>();
		PlayerShieldScr shield = player.GetComponent<Explore_Movement>().Shielder;
		Assert.Equal(12, bag.Inventory.Count);
		Assert.Equal(7, life.CurrentHealth);
		Assert.Equal(Explore_Movement.Player_States.Paused, player.GetComponent<Explore_Movement>().Over_State);
		Assert.True(bag.DisplayInventory);
		Assert.True(Drawn("Potion") && Drawn("Consumable") && Drawn("2") && Drawn("0"));
		Assert.Equal(0.01f, Time.timeScale);

		// a potion heals the hurt player; at full health the next one is kept
		Use();
		Assert.Equal(10, life.CurrentHealth);
		Use();
		Assert.Equal(1, bag.CheckHowManyOfId(0));
		// the anvil mends the shield, and is kept once it is whole
		Move("Y axis", -1);
		Assert.Equal("Magic Anvil", bag.ItemNameLine);
		Use();
		Assert.Equal(10, shield.ShieldDuability);
		Assert.Equal(10, PlayerPrefs.GetInt("TempShieldDurability"));
		Use();
		Assert.Equal(1, bag.CheckHowManyOfId(44));
		// a pepper is thrown and the inventory stays; Panacea and Cold Water are kept while nothing ails the player
		Move("X axis", 1);
		Use();
		Assert.Equal(0, bag.CheckHowManyOfId(48));
		Assert.NotNull(GameObject.Find("Red Pepper(Clone)"));
		Assert.True(bag.DisplayInventory);
		Move("X axis", 1);
		Assert.Equal("Antidote", bag.ItemNameLine);
		Use();
		Move("X axis", 1);
		Use();
		Assert.Equal(1, bag.CheckHowManyOfId(60));
		Assert.Equal(1, bag.CheckHowManyOfId(63));
		// tabs 2 and 3 are empty
		Host.Press("2");
		Host.Step(2);
		Assert.Equal(PlayerInventory.InventorySlotTabs.InventoryTab2, bag.CurrentInventoryTab);
		Assert.Equal("", bag.ItemNameLine);
		Host.Press("1");
		Host.Step(2);
		// a salsa is thrown and closes the inventory
		Move("X axis", -1);
		Move("X axis", -1);
		Assert.Equal("Normal Salsa", bag.ItemNameLine);
		Use();
		Assert.False(bag.DisplayInventory);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.GetComponent<Explore_Movement>().Over_State);
		Assert.NotNull(GameObject.Find("Normal Salsa(Clone)"));
		Assert.Equal(1f, Time.timeScale);

		// reopened on the first slot; left wraps to the drink, which is thrown and closes it too
		Host.Press("i");
		Host.StepSeconds(0.5f);
		Move("X axis", -1);
		Assert.Equal("Soft Rum And Cola", bag.ItemNameLine);
		Use();
		Assert.False(bag.DisplayInventory);
		Assert.Equal(0, bag.CheckHowManyOfId(13));
		// its whole text in three lines; before any save the Run Away is used up and the player given back control
		Host.Press("i");
		Host.StepSeconds(0.5f);
		Move("X axis", -1);
		Move("X axis", -1);
		Assert.Equal("Run Away", bag.ItemNameLine);
		Assert.EndsWith("beyond repair", bag.ItemDescLine3);
		Use();
		Host.Step(5);
		Assert.Equal(0, bag.CheckHowManyOfId(2));
		Assert.Equal(Scenes.Inventory, Application.loadedLevelName);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.GetComponent<Explore_Movement>().Over_State);
		Assert.Equal(new[] { 0, 4, 44, 60, 62, 63 }, bag.Inventory.Select(i => i.ItemID).OrderBy(i => i));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void RunAwayAfterASaveGoesBackToTheSavedSceneArrivingAsFromALoad()
	{
		PlayerPrefs.SetString("File1SaveScene", Scenes.Play);
		PlayerInventory bag = FillAndOpen();
		Move("X axis", -1);
		Move("X axis", -1);
		Use();
		Host.Step(3);

		Assert.Equal(Scenes.Play, Application.loadedLevelName);
		Assert.Equal("Load Scene", PlayerPrefs.GetString("PastScene"));
		Assert.Same(bag.gameObject, GameObject.FindGameObjectWithTag("Player"));
		Assert.Equal(8f, bag.transform.position.x);
		Assert.Equal(0, bag.CheckHowManyOfId(2));
		Assert.Equal(11, bag.Inventory.Count);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PanaceaCuresOnlyPoisonAndColdWaterOnlyBurns()
	{
		PlayerInventory bag = FillAndOpen();
		var life = bag.GetComponent<PlayerHeatlhScript>();
		life.CurrStatus = PlayerHeatlhScript.Statuses.Poisoned;
		Move("Y axis", -1);
		Move("X axis", -1);
		Assert.Equal("Cold Water", bag.ItemNameLine);
		Use();
		Assert.Equal(PlayerHeatlhScript.Statuses.Poisoned, life.CurrStatus);
		Move("X axis", -1);
		Use();
		Assert.Equal(PlayerHeatlhScript.Statuses.Normal, life.CurrStatus);
		Assert.Equal(0, bag.CheckHowManyOfId(60));
		Assert.NotNull(GameObject.Find("Antidote Particles(Clone)"));

		// the stacks close up: the Cold Water is in the Panacea's slot now
		Host.Step(2);
		Assert.Equal("Cold Water", bag.ItemNameLine);
		life.CurrStatus = PlayerHeatlhScript.Statuses.Burnt;
		Use();
		Assert.Equal(PlayerHeatlhScript.Statuses.Normal, life.CurrStatus);
		Assert.Equal(0, bag.CheckHowManyOfId(63));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OnAPadButtonOneClosesTheInventoryAndButtonSixOpensItAgainAtOnce()
	{
		Host.SetJoystickNames("MotioninJoy Virtual Game Controller", "Pad Two");
		var bag = Arrive(Scenes.Inventory).GetComponent<PlayerInventory>();
		Host.Press("joystick button 6");
		Host.Step(3);
		Assert.True(bag.DisplayInventory);
		Host.Press("joystick button 1");
		Host.Step(3);
		Assert.False(bag.DisplayInventory);
		Host.Press("joystick button 6");
		Host.Step(3);
		Assert.True(bag.DisplayInventory);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheInventoryOpensNeitherInTheIntroRoomsNorInTheAirAndEscapeClosesIt()
	{
		GameObject player = Arrive(Scenes.Inventory);
		var bag = player.GetComponent<PlayerInventory>();
		Host.Hold("joystick button 0", 10);
		Host.Step(8);
		Assert.Equal(Explore_Movement.Exploring_States.Airborne, player.GetComponent<Explore_Movement>().Exp_State);
		Host.Press("i");
		Host.Step(2);
		Assert.False(bag.DisplayInventory);

		Host.StepSeconds(1.5f);
		player.GetComponent<PlayerPurseScript>().PlayerMoney = 12000;
		Host.Press("i");
		Host.Step(3);
		Assert.True(bag.DisplayInventory);
		Assert.True(Drawn("Way too much money (12000)"));
		Host.Press("escape");
		Host.Step(2);
		Assert.False(bag.DisplayInventory);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.GetComponent<Explore_Movement>().Over_State);

		PlayerPrefs.SetString("PastScene", "Main Menu");
		Application.LoadLevel(Scenes.Play);
		Host.StepSeconds(1.5f);
		Host.Press("i");
		Host.Step(2);
		Assert.False(bag.DisplayInventory);
		Assert.Empty(Host.Exceptions);
	}
}
