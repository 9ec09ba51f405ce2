using System.Linq;
using UnityEngine;
using Xunit;

public class J15PickUpTests : EngineTest
{
	/// <summary>The pickups' prefs as a new game sets them: nothing taken yet.</summary>
	static void NewGamePickUps()
	{
		foreach (string pref in new[] { "PickUpsChest", "PickUpsChestItem", "PickUpsGiver", "PickUpsGiverItem" }) PlayerPrefs.SetInt(pref, 1);
	}

	static GameObject LinerBox => GameObject.Find("Pick Up Liner(Clone)");

	static void Press2()
	{
		Host.Press("joystick button 2");
		Host.StepSeconds(0.5f);
	}

	[Fact]
	public void WalkingOverPotionsItemsAndKeysPicksThemUpAndTheChestAndClerkGiveTheirItemsOnce()
	{
		NewGamePickUps();
		GameObject player = J14InventoryTests.Arrive(Scenes.PickUps);
		var bag = player.GetComponent<PlayerInventory>();
		Host.SetAxis("X axis", 1);
		StepUntil(() => bag.Inventory.Count == 1, 2);
		// the first line drops in; the others wait their turn
		Assert.Equal("You got a Potion!", LinerBox.GetComponent<PickUpLinersFabScr>().Stringers[0]);
		Host.Step();
		Assert.Contains(Host.Drawn, d => d.Text == "It heals half your health.");
		GameObject overhead = player.GetComponent<PotionHandlerScript>().OverheadSprite;
		Assert.True(overhead.activeSelf);
		Assert.Equal("Potion", overhead.GetComponent<tk2dSprite>().CurrentSprite.name);
		Host.StepSeconds(1.7f);
		Host.SetAxis("X axis", 0);
		Host.StepSeconds(0.5f);

		// three potions (the fourth, with the potions full and the player well, became 5 gold), a Run Away,
		// a silver key and the Forest Stone, which the key items keep too
		Assert.Equal(new[] { 0, 0, 0, 1, 2, 45 }, bag.Inventory.Select(i => i.ItemID).OrderBy(i => i));
		Assert.Equal(5, player.GetComponent<PlayerPurseScript>().PlayerMoney);
		Assert.Equal("Forest Stone", player.GetComponent<KeyItemsHandler>().KeyItems.Single().name);
		Assert.Equal(0.05f, overhead.GetComponent<tk2dSprite>().scale.x);

		// the chest's item, taken with the action button, is kept taken and the chest goes
		GameObject chestIcon = GameObject.Find("Chest Icon");
		Assert.True(chestIcon.activeInHierarchy);
		Press2();
		Assert.Equal(1, bag.CheckHowManyOfId(11));
		Assert.Equal(0, PlayerPrefs.GetInt("PickUpsChestItem"));
		Assert.Equal(0, PlayerPrefs.GetInt("PickUpsChest"));
		Assert.Null(GameObject.Find("Chest"));

		// the clerk talks first and gives the card when the talk ends
		J14InventoryTests.Walk(1, 1);
		Press2();
		Assert.Equal(Explore_Movement.Player_States.Interacting, player.GetComponent<Explore_Movement>().Over_State);
		Assert.Equal(0, bag.CheckHowManyOfId(4));
		Press2();
		Press2();
		Assert.Equal(1, bag.CheckHowManyOfId(4));
		Assert.Equal(0, PlayerPrefs.GetInt("PickUpsGiverItem"));
		Assert.Equal(1, PlayerPrefs.GetInt("PickUpsGiver"));
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.GetComponent<Explore_Movement>().Over_State);

		// every line is shown in turn, one box at a time
		StepUntil(() => LinerBox != null && LinerBox.GetComponent<PickUpLinersFabScr>().Stringers[0] == "You got the Employee Card!", 15);
		Assert.Empty(ItemDatabase.LivingDatabase.StandByLines);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TakenPickUpsStayGoneWhenTheSceneIsEnteredAgain()
	{
		NewGamePickUps();
		PlayerPrefs.SetInt("PickUpsChestItem", 0);
		PlayerPrefs.SetInt("PickUpsChest", 0);
		PlayerPrefs.SetInt("PickUpsGiverItem", 0);
		J14InventoryTests.Arrive(Scenes.PickUps);

		Assert.Null(GameObject.Find("Chest"));
		Assert.Null(GameObject.Find("Chest Item"));
		Assert.Null(GameObject.Find("Gift"));
		Assert.NotNull(GameObject.Find("Giver"));
	}

	[Fact]
	public void WithThePotionsFullAPotionIsDrunkWhenHurtAndRunAwaysPastTheirMaximumAreLeft()
	{
		GameObject player = J14InventoryTests.Arrive(Scenes.PickUps);
		var bag = player.GetComponent<PlayerInventory>();
		var life = player.GetComponent<PlayerHeatlhScript>();
		var handler = player.GetComponent<PotionHandlerScript>();
		handler.MaxPotions = 2;
		handler.MaxRunners = 0;
		life.CurrentHealth = 6;
		J14InventoryTests.Walk(1, 1.2f);

		// two kept, the third drunk (6 + 5, up to 10), the fourth sold; the Run Away is gone but not kept
		Assert.Equal(2, bag.CheckHowManyOfId(0));
		Assert.Equal(10, life.CurrentHealth);
		Assert.Equal(5, player.GetComponent<PlayerPurseScript>().PlayerMoney);
		Assert.Equal(0, bag.CheckHowManyOfId(2));
		Assert.Null(GameObject.Find("Run Away"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheCoinABeatenEnemyDropsGoesToThePurseWithGoldNumbers()
	{
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", "Main Menu");
		Host.LoadScene(Scenes.Play);
		Host.StepSeconds(1.5f);
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		Host.SetAxis("X axis", -1);
		StepUntil(() => player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting, 6);
		Host.SetAxis("X axis", 0);
		Host.StepSeconds(1);
		for (int i = 0; i < 3; i++)
		{
			Host.Hold("joystick button 2", 10);
			Host.StepSeconds(1);
		}

		// the Aminowana yields 3: the coin takes that value and its clip
		StepUntil(() => Object.FindObjectOfType<CoinDropFabScr>() != null, 3);
		var coin = Object.FindObjectOfType<CoinDropFabScr>();
		Assert.Equal(3, coin.CoinValue);
		Assert.Equal("Coin Clip 1", coin.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.Equal(0, player.GetComponent<PlayerPurseScript>().PlayerMoney);

		J14InventoryTests.Walk(-1, 0.3f);
		Assert.Equal(3, player.GetComponent<PlayerPurseScript>().PlayerMoney);
		Assert.Null(Object.FindObjectOfType<CoinDropFabScr>());
		Assert.NotNull(GameObject.Find("Gold Word(Clone)"));
		Assert.Empty(Host.Exceptions);
	}
}
