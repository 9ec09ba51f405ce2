// J38 stores and upgrades: the Bachaquero store, the Evil Store in "Minions Portals Scene" (the scene
// Explore_Movement names for it) and an upgrade pickup; only the objects and inspector values their scripts read.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string BachaqueroStore = "Bachaquero Store", EvilStore = "Minions Portals Scene";

	static void RegisterStoreScenes()
	{
		Host.RegisterScene(BachaqueroStore, BuildBachaqueroStore);
		Host.RegisterScene(EvilStore, BuildEvilStore);
		Watches.Add(() => GameObject.Find("Bachaquero") is GameObject b ? "bachaquero " + b.GetComponent<BachaqueroManagerScr>().CurrState + ", store " + (b.GetComponent<BachaqueroStoreScr>().enabled ? b.GetComponent<BachaqueroStoreScr>().CurrState.ToString() : "closed") : null);
		Watches.Add(() => GameObject.Find("Evil Store Manager") is GameObject s
			? "evil store " + s.GetComponent<EvilStoreManagerScript>().CurrState + " " + s.GetComponent<EvilStoreManagerScript>().CurrSelection
				+ ": " + string.Join(" / ", new[] { "Item Name", "Price", "Player Money" }.Select(n => GameObject.Find(n)?.GetComponent<TextMesh>().text).Where(t => !string.IsNullOrEmpty(t)))
			: null);
		Watches.Add(() => Object.FindObjectOfType<StoreBoughtUpgradeScr>() is StoreBoughtUpgradeScr u ? "upgrade screen " + u.CurrentUpgrade + " " + u.CurrState : null);
		Watches.Add(() => GameObject.FindWithTag("Player") is GameObject p && (Application.loadedLevelName == BachaqueroStore || Application.loadedLevelName == EvilStore)
			? "money " + p.GetComponent<PlayerPurseScript>().PlayerMoney + ", items " + string.Join(",", p.GetComponent<PlayerInventory>().Inventory.Select(i => i.ItemName))
			: null);
	}

	/// <summary>Potions lying on the floor from x on, half a unit apart; the first one reached lets potions be used (and refilled).</summary>
	static void Potions(int count, float x)
	{
		for (int i = 0; i < count; i++) Box(Obj("Potion " + i, "Potion", new Vector3(x + 0.5f * i, 0.25f, 0)), new Vector3(0.3f, 0.5f, 2), false);
		GameObject given = Obj("Potions Given", null, new Vector3(x, 1, 0));
		Box(given, new Vector3(0.5f, 2, 2), true);
		given.AddComponent<PrefOnTriggerCollisionSetter>().ListOfPref.Add(new PrefsBuilderScript("CanUsePotion", 1));
	}

	/// <summary>Rects of a 1024x768 layout, one per index, a row apart.</summary>
	static List<IconAndRectBuild> Icons(int count) =>
		Enumerable.Range(0, count).Select(i => new IconAndRectBuild { Recter = new Rect(200 + 150 * (i % 3), 200 + 100 * (i / 3), 96, 96), Texturer = Blank }).ToList();

	static TextAndRectBuilder Text(string text, float y) => new TextAndRectBuilder { DrawRect = new Rect(512, y, 0, 0), ParamText = text, TextStyle = new GUIStyle() };

	/// <summary>
	/// The Bachaquero's stall at x = 6: a greeting, then the store overlay with three offers (potions refilled up to the
	/// maximum for 4, a Run Away for 6, the anvil for 500), a thank-you after a purchase. Potions lie on the way
	/// (x = 2 to 4): past the maximum each turns into MoneyForPotions coins. An upgrade pickup waits at x = -6.
	/// </summary>
	static void BuildBachaqueroStore()
	{
		Room(new Vector3(0, 1, 0));
		Potions(5, 2);

		GameObject shop = Obj("Bachaquero", null, new Vector3(6, 0.5f, 0));
		Box(shop, new Vector3(2, 1, 2), true);
		shop.AddComponent<AudioSource>();
		var manager = shop.AddComponent<BachaqueroManagerScr>();
		manager.Bachaco = Obj("Bachaco", null, new Vector3(6.5f, 0.5f, 0), shop);
		manager.Bachaco.AddComponent<tk2dSprite>();
		var smoke = manager.Bachaco.AddComponent<BachaquinSmokeScr>();
		smoke.SmokeL = Obj("Smoke Left", null, default, manager.Bachaco);
		smoke.SmokeR = Obj("Smoke Right", null, default, manager.Bachaco);
		manager.TalkIcon = Obj("Talk Icon", null, new Vector3(6, 1.5f, 0), shop);
		manager.TransTalkIcon = Obj("Faded Talk Icon", null, new Vector3(6, 1.5f, 0), shop);
		manager.FirstTalkPref = new PrefsBuilderScript("BachaqueroFirstTalk", 1);
		manager.DialogObjt = Obj("Bachaquero Dialog", null, new Vector3(6, 1, 0));
		manager.DialogObjt.AddComponent<AudioSource>();
		Talker(manager.DialogObjt).BounceTime = 0.3f;
		string[][] lines = { new[] { "Psst. Bachaquero goods, cheap." }, new[] { "Back again?" }, new[] { "Pleasure doing business." } };
		foreach (string[] said in lines)
		{
			var set = new DialogPrefChooserScript();
			set.Dialogs.Add(new DialogBuilder { Name = "Bachaquero", Line1 = said[0] });
			manager.Dialogs.Add(set);
		}

		var store = shop.AddComponent<BachaqueroStoreScr>();
		store.enabled = false;
		manager.StoreScr = store;
		store.ManagerScr = manager;
		store.BgFilter = Blank;
		store.BgGuiColor = store.ObjtsGuiColor = Color.white;
		// [0..3] icon offsets (selected, others), [4] next coin frame, [5] coin frame time, [6] background alpha,
		// [7] fade speed a second, [9] divider alpha
		float[] values = { 0, -10, 0, 0, 0, 0.1f, 0.7f, 4, 0, 0.5f };
		store.Values = values.Select((v, i) => new FloatsBuilder("Value " + i, v)).ToList();
		store.DrawObjts = Icons(9);
		store.MaskIcon = Icons(1)[0];
		store.Texters = new[] { "Potions", "Run Away", "Magic Anvil", "Fills your potions", "up to the top.", "Leave any fight.", "", "Repairs all.", "" }
			.Select((t, i) => Text(t, 100 + 30 * i)).ToList();
		store.PlayerMoneyStyle = Text("Way too much", 700);
		store.CoinIcons = Icons(3);
		store.CoinStyles = new List<TextAndRectBuilder> { Text("Price", 600), Text("Too Expensive", 600) };
		store.Sounds = Clips(4);
		store.OptionsAmount = BachaqueroStoreScr.AvailableOptions.Three;
		store.FirstSelectionAction = BachaqueroStoreScr.SelectionActions.PotionRefill;
		store.FirstSelectionPrice = 4;
		store.SecondSelectionAction = BachaqueroStoreScr.SelectionActions.ItemPurchase;
		store.SecondSelectionId = 2;
		store.SecondSelectionPrice = 6;
		store.ThirdSelectionAction = BachaqueroStoreScr.SelectionActions.ItemPurchase;
		store.ThirdSelectionId = 44;
		store.ThirdSelectionPrice = 500;

		// a life upgrade lying in the world: touching it raises the maximum health and shows the upgrade screen
		GameObject pickup = Obj("Life Upgrade", null, new Vector3(-6, 0.5f, 0));
		Box(pickup, new Vector3(0.5f, 1, 2), true);
		var upgrade = pickup.AddComponent<UpgradeDoerFabScr>();
		upgrade.UpgradeType = StoreBoughtUpgradeScr.TypesOfUpgrades.LifeUpgrade;
		upgrade.SetsPref = true;
		upgrade.OtherPreffers.Add(new PrefsBuilderScript("VidaUpgrade", 1));
		UpgradeScreenPool();
	}

	/// <summary>The upgrade screen the item database spawns from its pool after an upgrade (StoreScr unset: it waits for the player to land).</summary>
	static void UpgradeScreenPool()
	{
		var words = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		words.VisualUpgradeFab = Host.MakePrefab(UpgradeScreen(null).gameObject).transform;
	}

	/// <summary>The full-screen upgrade notice: its fades, icons, headers and the before / after value.</summary>
	static StoreBoughtUpgradeScr UpgradeScreen(EvilStoreManagerScript store)
	{
		var screen = Obj("Upgrade Screen").AddComponent<StoreBoughtUpgradeScr>();
		screen.StoreScr = store;
		// [3] icon frame time, [4] fade speed a second, [5] hold before, [6] hold after, [7] backdrop alpha
		float[] values = { 0, 0, 0, 0.2f, 4, 0.5f, 0.5f, 0.8f };
		screen.Values = values.Select((v, i) => new FloatsBuilder("Value " + i, v)).ToList();
		screen.LeftJoyAnim = screen.RightJoyAnim = "Player Clip 0";
		screen.BlackFilter = Blank;
		screen.LifeSprites = Icons(2);
		screen.AttackSprites = screen.StaminaSprites = screen.ShieldSprites = screen.PotionSprites = Icons(2);
		screen.SwordSprites = screen.SlingSprites = screen.HammerSprites = Icons(2);
		string[] kinds = { "Life", "Attack", "Stamina", "Shield", "Potion", "Sword", "Sling", "Hammer" };
		foreach (string kind in kinds)
		{
			typeof(StoreBoughtUpgradeScr).GetField(kind + "Header").SetValue(screen, Text(kind + " Up!", 150));
			typeof(StoreBoughtUpgradeScr).GetField(kind + "Bottom").SetValue(screen, Text(kind + " upgraded", 600));
		}
		screen.LifeNumberer = Text("", 400);
		screen.Sounds = Clips(1);
		return screen;
	}

	/// <summary>
	/// The Evil Store: nine goods on a 3x3 grid (potions, potion upgrade, health upgrade / shield repair, shield upgrade,
	/// anvil / sword, sling, hammer) with their price and text on TextMeshes; the player enters it with the interact
	/// button inside its trigger. Potion and health upgrades have two tiers each.
	/// </summary>
	static void BuildEvilStore()
	{
		Room(new Vector3(0, 1, 0));
		Potions(8, 1);
		GameObject go = Obj("Evil Store Manager", null, new Vector3(8, 0.5f, 0));
		Box(go, new Vector3(2, 1, 2), true);
		var store = go.AddComponent<EvilStoreManagerScript>();
		store.TalkIcon = Obj("Store Icon", null, new Vector3(8, 1.5f, 0), go);
		store.ObjectToCamera = Obj("Store Camera Spot", null, new Vector3(8, 3, 0), go);
		string[] goods = { "Potion Replenish", "Potion Upgrade", "Health Upgrade", "Shield Repair", "Shield Upgrade", "Magic Anvil", "Sword Upgrade", "Sling Upgrade", "Hammer Upgrade" };
		int[] prices = { 4, 20, 30, 5, 40, 100, 50, 50, 50 };
		for (int i = 0; i < goods.Length; i++)
		{
			GameObject good = Obj(goods[i], null, new Vector3(7 + i % 3, 4 - i / 3, 0), go);
			good.AddComponent<tk2dSprite>();
			string field = goods[i].Replace(" ", "");
			typeof(EvilStoreManagerScript).GetField(field).SetValue(store, good);
			string setting = (field.StartsWith("Potion") ? field.Replace("Potion", "Potions") : field) + "Setting";
			typeof(EvilStoreManagerScript).GetField(setting).SetValue(store, new StoreItemsBuilderScript
			{
				BasePrice = prices[i], ItemName = goods[i], ItemLine1 = "A fine " + goods[i].ToLower() + ".", ItemLine2 = "", ItemLine3 = "", ItemLine4 = "",
			});
		}
		store.PriceCoin = Obj("Price Coin", null, default, go);
		store.PlayerCoin = Obj("Player Coin", null, default, go);
		foreach (string line in new[] { "Price", "Item Name", "Item Line 1", "Item Line 2", "Item Line 3", "Item Line 4" })
		{
			GameObject text = Obj(line, null, default, go);
			text.AddComponent<MeshRenderer>();
			text.AddComponent<TextMesh>();
			typeof(EvilStoreManagerScript).GetField(line == "Price" ? "PriceString" : line.Replace(" ", "")).SetValue(store, text);
		}
		store.PlayerMoneyN = Obj("Player Money", null, default, go).AddComponent<TextMesh>();
		store.PotionReplenishText = "Potions refilled";
		store.ShieldRepairText = "Shield repaired";
		store.PotionsPref = new[] { "PotionUpgrade1", "PotionUpgrade2" };
		store.HealthPref = new[] { "HealthUpgrade1", "HealthUpgrade2" };
		store.SoldOutSpriteName = "Sold Out";
		store.AuClips = Clips(5);
		store.OffSpriteColor = new Color(0.5f, 0.5f, 0.5f, 1);
		store.LettersMats = new[] { Resources.Load<Material>("Letters"), Resources.Load<Material>("Letters Red") };
		GameObject screen = UpgradeScreen(store).gameObject;
		screen.SetActive(false);
		store.UpgradeObjt = screen;
		UpgradeScreenPool();
	}
}
