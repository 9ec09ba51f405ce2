/*
 * Exercises the two stores with simulated presses and stick pushes. It covers potions walked over
 * on the way in, the Bachaquero's greeting and menu, the evil store's upgrades and refill pricing,
 * the bought-upgrade screen and a life-upgrade pickup. Purse, inventory and movement are read
 * through the player found by tag on every access. Drawn text is checked against the host's record
 * of what was drawn. Press and Push step two frames after each input so the menus register exactly
 * one press or push.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J38StoreTests : EngineTest
{
	/// <summary>
	/// Found on every read, so values always come from the current player.
	/// </summary>
	GameObject Player => GameObject.FindGameObjectWithTag("Player");
	int Money => Player.GetComponent<PlayerPurseScript>().PlayerMoney;
	PlayerInventory Inventory => Player.GetComponent<PlayerInventory>();
	Explore_Movement Moves => Player.GetComponent<Explore_Movement>();

	/// <summary>
	/// True if any entry in the host's drawn list has exactly this text.
	/// </summary>
	static bool Drawn(string text) => Host.Drawn.Any(d => d.Text == text);

	/// <summary>Enters the start's scene from the playable room, as `scene NAME` does, and waits for the fade-in.</summary>
	static void Enter(string scene)
	{
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(scene);
		Host.StepSeconds(1.5f);
	}

	static void Walk(float axis, float seconds)
	{
		Host.SetAxis("X axis", axis);
		Host.StepSeconds(seconds);
		Host.SetAxis("X axis", 0);
		Host.StepSeconds(0.5f);
	}

	/// <summary>Pushes the stick one step (store menus move once per push).</summary>
	static void Push(string axis, float value)
	{
		Host.SetAxis(axis, value);
		// Held for two frames, then released for two, so the menu moves once and is ready for the
		// next push.
		Host.Step(2);
		Host.SetAxis(axis, 0);
		Host.Step(2);
	}

	static void Press(string button = "joystick button 2")
	{
		Host.Press(button);
		Host.Step(2);
	}

	/// <summary>Talks to the Bachaquero: its greeting typed, completed and closed, then the store fades in.</summary>
	BachaqueroStoreScr OpenBachaquero()
	{
		var manager = GameObject.Find("Bachaquero").GetComponent<BachaqueroManagerScr>();
		// The first press starts the pre-store talk. After 0.3 s of typing, two presses complete
		// and close it, and the store fades in to Selecting within 2 s.
		Press();
		Assert.Equal(BachaqueroManagerScr.Staters.PreStoreTalking, manager.CurrState);
		Host.StepSeconds(0.3f);
		Press();
		Press();
		StepUntil(() => manager.StoreScr.enabled && manager.StoreScr.CurrState == BachaqueroStoreScr.Staters.Selecting, 2);
		Assert.Equal(Explore_Movement.Player_States.Interacting, Moves.Over_State);
		return manager.StoreScr;
	}

	[Fact]
	public void TheBachaqueroGreetsSellsARunAwayForCoinsRefusesTheAnvilAndThanksOnLeaving()
	{
		Enter(Scenes.BachaqueroStore);
		// five potions on the way: three fill the potions, the other two turn into 5 coins each
		Walk(1, 1.4f);
		Assert.Equal(3, Inventory.CheckHowManyOfId(0));
		Assert.Equal(10, Money);

		BachaqueroStoreScr store = OpenBachaquero();
		Assert.Equal(1, PlayerPrefs.GetInt("BachaqueroFirstTalk"));
		// The first item reads Full Potions, so buying it changes nothing and the purse stays at
		// 10.
		Assert.True(Drawn("Full Potions"));
		Press();
		Assert.Equal(10, Money);

		Push("X axis", 1);
		// Run Away costs 6, so 10 - 6 leaves 4 and item 2 enters the inventory.
		Assert.True(Drawn("Run Away") && Drawn("6"));
		Press();
		Assert.Equal(4, Money);
		Assert.True(Inventory.CheckIfInventoryContains(2));

		Push("X axis", 1);
		Assert.Equal(BachaqueroStoreScr.Selections.ThirdSelection, store.CurrSelection);
		// The third item is refused with 4 coins, and item 44 is not added.
		Press();
		Assert.Equal(4, Money);
		Assert.False(Inventory.CheckIfInventoryContains(44));

		// Escape closes the store. The next talk gives the farewell line, and the manager returns
		// to Idle.
		Press("escape");
		StepUntil(() => !store.enabled, 2);
		Host.StepSeconds(0.5f);
		Press();
		Assert.True(Drawn("Pleasure doing business."));
		Press();
		StepUntil(() => GameObject.Find("Bachaquero").GetComponent<BachaqueroManagerScr>().CurrState == BachaqueroManagerScr.Staters.Idle, 2);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WithoutAPurchaseTheStoreLetsThePlayerGoAtOnceAndTheNextVisitGetsTheShortGreeting()
	{
		Enter(Scenes.BachaqueroStore);
		Walk(1, 1.4f);
		var manager = GameObject.Find("Bachaquero").GetComponent<BachaqueroManagerScr>();
		BachaqueroStoreScr store = OpenBachaquero();
		// Button 1 leaves with nothing bought, so the store closes and the manager is Idle with
		// control back to the player.
		Press("joystick button 1");
		StepUntil(() => !store.enabled, 2);
		Host.Step(2);
		Assert.False(store.Purchased);
		Assert.Equal(BachaqueroManagerScr.Staters.Idle, manager.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);

		Host.StepSeconds(0.5f);
		// The greeting on the second talk is the short one.
		Press();
		Host.StepSeconds(0.5f);
		Press();
		Assert.True(Drawn("Back again?"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheEvilStoreSellsAPotionUpgradeRefusesTheHealthUpgradeAndShowsTheUpgradeOnceThePlayerLeaves()
	{
		Enter(Scenes.EvilStore);
		Walk(1, 2.2f);
		// The walk in collects coins worth 25.
		Assert.Equal(25, Money);
		var store = GameObject.Find("Evil Store Manager").GetComponent<EvilStoreManagerScript>();
		Press();
		Assert.Equal(EvilStoreManagerScript.Staters.Active, store.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Interacting, Moves.Over_State);
		// Opening the store hides the GUI character elements.
		Assert.False(Player.GetComponent<GuiCharacterElements>().enabled);
		// the potions are full (3 of 3)
		Assert.Equal("Full", GameObject.Find("Price").GetComponent<TextMesh>().text);

		Push("X axis", 1);
		Assert.Equal("Potion Upgrade", GameObject.Find("Item Name").GetComponent<TextMesh>().text);
		// Buying the Potion Upgrade takes 25 to 5. It sets only the first tier pref and raises max
		// potions, live and temp, to 4.
		Press();
		Assert.Equal(5, Money);
		Assert.Equal(1, PlayerPrefs.GetInt("PotionUpgrade1"));
		Assert.Equal(0, PlayerPrefs.GetInt("PotionUpgrade2"));
		Assert.Equal(4, Player.GetComponent<PotionHandlerScript>().MaxPotions);
		Assert.Equal(4, PlayerPrefs.GetInt("TempMaxPotions"));

		Push("X axis", 1);
		// The next item's price is drawn in a red letters material. Pressing changes neither the
		// purse, the pref nor the max health.
		Assert.StartsWith("Letters Red", GameObject.Find("Price").GetComponent<Renderer>().material.name);
		Press();
		Assert.Equal(5, Money);
		Assert.Equal(0, PlayerPrefs.GetInt("HealthUpgrade1"));
		Assert.Equal(10, Player.GetComponent<PlayerHeatlhScript>().MaxHealth);

		// the upgrade screen waits for the player to explore again
		var screen = Object.FindObjectOfType<StoreBoughtUpgradeScr>();
		Assert.Equal(StoreBoughtUpgradeScr.Staters.AwaitingLanding, screen.CurrState);
		// Leaving restores the GUI. A frame later the upgrade screen takes the player into Other,
		// holds on the new maximum of 4, then hides itself and gives control back.
		Press("escape");
		Assert.Equal(EvilStoreManagerScript.Staters.Idle, store.CurrState);
		Assert.True(Player.GetComponent<GuiCharacterElements>().enabled);
		Host.Step();
		Assert.Equal(Explore_Movement.Player_States.Other, Moves.Over_State);
		StepUntil(() => screen.CurrState == StoreBoughtUpgradeScr.Staters.UpgradeHolding, 3);
		Assert.True(Drawn("4"));
		StepUntil(() => !screen.gameObject.activeSelf, 3);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CombatUpgradesWaitForTheMothQueenThenSellOneTierOnceAndTheLastPotionTierSellsOut()
	{
		Enter(Scenes.EvilStore);
		Walk(1, 2.2f);
		// With 200 coins every price is affordable, so only availability decides.
		Player.GetComponent<PlayerPurseScript>().PlayerMoney = 200;
		var store = GameObject.Find("Evil Store Manager").GetComponent<EvilStoreManagerScript>();
		Press();
		// Two pushes down, then one right, land on the sling upgrade.
		Push("Y axis", -1);
		Push("Y axis", -1);
		Push("X axis", 1);
		Assert.Equal(EvilStoreManagerScript.ObjectSelections.SlingUpgrade, store.CurrSelection);
		Assert.Equal("Unavailable", GameObject.Find("Item Name").GetComponent<TextMesh>().text);
		Press();
		Assert.Equal(200, Money);
		Assert.Equal(0, PlayerPrefs.GetInt("SoldSlingUpgrade"));

		// After DefeatedMothQueen is set and a frame passes, the sling upgrade can be bought. 200
		// - 50 = 150, only the first tier is set and item 76 is added. A second press is refused.
		PlayerPrefs.SetInt("DefeatedMothQueen", 1);
		Host.Step();
		Press();
		Assert.Equal(150, Money);
		Assert.Equal(1, PlayerPrefs.GetInt("SoldSlingUpgrade"));
		Assert.Equal(1, PlayerPrefs.GetInt("SlingshotSizeUpgrade1"));
		Assert.Equal(0, PlayerPrefs.GetInt("SlingshotSizeUpgrade2"));
		Assert.True(Inventory.CheckIfInventoryContains(76));
		Press();
		Assert.Equal(150, Money);
		Assert.Equal("Unavailable", GameObject.Find("Item Name").GetComponent<TextMesh>().text);

		// the potion upgrade's two tiers, then it is sold out
		Push("Y axis", -1);
		Assert.Equal(EvilStoreManagerScript.ObjectSelections.PotionUpgrade, store.CurrSelection);
		// Two tier purchases cost 40 together, taking 150 to 110. A frame later SoldAllPotions is
		// set, and a third press buys nothing.
		Press();
		Press();
		Assert.Equal(110, Money);
		Host.Step();
		Assert.Equal(1, PlayerPrefs.GetInt("SoldAllPotions"));
		Assert.Equal("Unavailable", GameObject.Find("Item Name").GetComponent<TextMesh>().text);
		Press();
		Assert.Equal(110, Money);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WithPotionsOnSaleTheRefillBuysAsManyAsThePurseCovers()
	{
		Enter(Scenes.EvilStore);
		Walk(1, 2.2f);
		// the potions on the way let potions be used, and so sold; out of potions, with 9 coins
		Inventory.Inventory.Clear();
		Player.GetComponent<PlayerPurseScript>().PlayerMoney = 9;
		Press();
		Assert.Equal("8", GameObject.Find("Price").GetComponent<TextMesh>().text);
		Press();
		Assert.Equal(1, Money);
		Assert.Equal(2, Inventory.CheckHowManyOfId(0));
		Assert.Equal("4", GameObject.Find("Price").GetComponent<TextMesh>().text);
		Press();
		Assert.Equal(1, Money);
		Assert.Equal(2, Inventory.CheckHowManyOfId(0));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TouchingALifeUpgradeRaisesHealthSetsItsPrefAndShowsTheOldThenTheNewMaximum()
	{
		Enter(Scenes.BachaqueroStore);
		GameObject pickup = GameObject.Find("Life Upgrade");
		// Walking left into the pickup until it deactivates raises max health to 15. It also
		// writes TempMaxHealth and VidaUpgrade and adds item 71.
		Host.SetAxis("X axis", -1);
		StepUntil(() => !pickup.activeSelf, 3);
		Host.SetAxis("X axis", 0);
		Assert.Equal(15, Player.GetComponent<PlayerHeatlhScript>().MaxHealth);
		Assert.Equal(15, PlayerPrefs.GetInt("TempMaxHealth"));
		Assert.Equal(1, PlayerPrefs.GetInt("VidaUpgrade"));
		Assert.True(Inventory.CheckIfInventoryContains(71));

		var screen = Object.FindObjectOfType<StoreBoughtUpgradeScr>();
		// The screen shows the old maximum, 10, while fading in, then the new one, 15, before
		// hiding itself.
		StepUntil(() => screen.CurrState == StoreBoughtUpgradeScr.Staters.BlackFadingIn, 2);
		Assert.Equal(Explore_Movement.Player_States.Other, Moves.Over_State);
		Assert.True(Drawn("10"));
		StepUntil(() => screen.CurrState == StoreBoughtUpgradeScr.Staters.UpgradeHolding, 3);
		Assert.True(Drawn("15"));
		StepUntil(() => !screen.gameObject.activeSelf, 3);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);
		Assert.Empty(Host.Exceptions);
	}
}
