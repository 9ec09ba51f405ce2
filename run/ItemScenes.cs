// The start's scenes for J14-J17 inventory, pickups, HUD potion, card, journal, map: only the objects and inspector values their scripts read.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string Inventory = "Inventory", PickUps = "Pick Ups", HudPotion = "Hud Potion", CardJournalMap = "Card Journal Map";

	/// <summary>The pickups' prefs (SceneItemPickUp: 1 until taken), which a new game sets to 1.</summary>
	static readonly string[] PickUpPrefs = { "PickUpsChest", "PickUpsChestItem", "PickUpsGiver", "PickUpsGiverItem" };

	static void RegisterItemScenes()
	{
		Host.RegisterScene(Inventory, BuildInventory);
		Host.RegisterScene(PickUps, BuildPickUps);
		Host.RegisterScene(HudPotion, BuildHudPotion);
		Host.RegisterScene(CardJournalMap, BuildCardJournalMap);
		// what a drink, a pepper or a salsa throws when used (ItemAspects loads it by the item's name)
		Host.Build(() =>
		{
			foreach (string item in new[] { "Soft Rum And Cola", "Red Pepper", "Normal Salsa" }) Host.RegisterResource("Item Prefabs/" + item, Host.MakePrefab(Thrown(item)));
		});
		// printed in the item scenes (the items and money also in the main room, where the enemy's coin drops)
		System.Func<bool> items = () => new[] { Inventory, PickUps, HudPotion, CardJournalMap }.Contains(Application.loadedLevelName);
		System.Func<bool> orMain = () => items() || Application.loadedLevelName == Play;
		Watches.Add(() => orMain() ? ItemsWatch() : null);
		Watches.Add(() => orMain() ? PickUpWatch() : null);
		Watches.Add(() => items() ? InventoryWatch() : null);
		Watches.Add(() => items() ? PotionIconWatch() : null);
		Watches.Add(() => items() ? JournalWatch() : null);
		Watches.Add(CoinsWatch);
	}

	// ---- watches: what the console prints of the item jobs ----

	static PlayerInventory Bag => GameObject.FindGameObjectWithTag("Player")?.GetComponent<PlayerInventory>();

	/// <summary>The items held (name x count), health, status, money and the shield.</summary>
	static string ItemsWatch()
	{
		PlayerInventory bag = Bag;
		if (bag == null) return null;
		string items = string.Join(", ", bag.Inventory.GroupBy(i => i.ItemName).Select(g => g.Key + " x" + g.Count()));
		var life = bag.GetComponent<PlayerHeatlhScript>();
		PlayerShieldScr shield = bag.GetComponent<Explore_Movement>().Shielder;
		return "items: " + (items == "" ? "none" : items) + "; health " + life.CurrentHealth + "/" + life.MaxHealth + " " + life.CurrStatus
			+ ", money " + bag.GetComponent<PlayerPurseScript>().PlayerMoney + ", shield " + shield.ShieldDuability + "/" + shield.ShieldMaxDura;
	}

	/// <summary>The item a pickup shows over the player, and the key items kept.</summary>
	static string PickUpWatch()
	{
		PlayerInventory bag = Bag;
		if (bag == null) return null;
		GameObject overhead = bag.GetComponent<PotionHandlerScript>().OverheadSprite;
		GameObject[] kept = bag.GetComponent<KeyItemsHandler>().KeyItems.Where(k => k != null).ToArray();
		if (!overhead.activeSelf && kept.Length == 0) return null;
		return (overhead.activeSelf ? "over head: " + overhead.GetComponent<tk2dSprite>().CurrentSprite.name + "; " : "") + "key items kept: " + kept.Length;
	}

	/// <summary>The open inventory's tab and selected slot.</summary>
	static string InventoryWatch()
	{
		PlayerInventory bag = Bag;
		if (bag == null) return null;
		if (!bag.DisplayInventory) return "inventory closed";
		return "inventory " + bag.CurrentInventoryTab + ", slot " + bag.CurrentSlot + ": " + bag.ItemNameLine;
	}

	/// <summary>The HUD potion icon's state and alpha.</summary>
	static string PotionIconWatch()
	{
		var icon = GameObject.FindGameObjectWithTag("Player")?.GetComponent<ExplorePotionManagerScr>();
		if (icon == null) return null;
		return "potion icon " + icon.ControlState + " " + icon.FadeState + (icon.GuiColort.a > 0 ? " shown" : " hidden");
	}

	/// <summary>The card, the journal or map open (its page, the entries shown there, its zoom), and the journal reminder.</summary>
	static string JournalWatch()
	{
		var card = GameObject.FindGameObjectWithTag("Player")?.GetComponent<PlayerCardScript>();
		if (card == null) return null;
		var parts = new List<string>();
		if (card.CanDrawCard) parts.Add("card open");
		foreach (PlayerJournalManagerScr book in Object.FindObjectsOfType<PlayerJournalManagerScr>())
		{
			GameObject page = book.Pages[book.CurrPage];
			string entries = string.Join(", ", page.GetComponentsInChildren<JournalPerItemManagerScr>().Where(e => e.CurrTextState != JournalPerItemManagerScr.TextStates.Inactive)
				.Select(e => e.ObjectText.text + " (" + e.CurrTextState + ")"));
			var zoom = book.GetComponent<JournalResizerScr>();
			parts.Add(zoom.ObjtType + " page " + book.CurrPage + " " + book.CurrState + ": " + entries + ", " + zoom.ZoomState
				+ (book.IconsLegend != null && book.IconsLegend.activeSelf ? ", legend shown" : ""));
		}
		JournalReminderFab minder = Object.FindObjectOfType<JournalReminderFab>();
		if (minder != null) parts.Add("journal reminder " + minder.CurrState);
		return parts.Count == 0 ? "no card, journal or map" : string.Join("; ", parts);
	}

	/// <summary>The coins lying about, with their value and clip.</summary>
	static string CoinsWatch()
	{
		CoinDropFabScr[] coins = Object.FindObjectsOfType<CoinDropFabScr>();
		if (coins.Length == 0) return null;
		return string.Join("; ", coins.Select(c => "coin worth " + c.CoinValue + " at x " + c.transform.position.x.ToString("0.0") + " (" + c.GetComponent<tk2dSpriteAnimator>().CurrentClip.name + ")"));
	}

	// ---- the item database's prefabs ----

	/// <summary>
	/// What the item database of every scene holds for the item jobs: the pickup line box and the lines by item id
	/// (the catalogue takes them when it is built), the coin a beaten enemy drops with its clips by value, and the
	/// journal. Room() gives them to the database it builds.
	/// </summary>
	static void ItemFabs(GameObject items)
	{
		var database = items.GetComponent<ItemDatabase>();
		database.LinersFab = Host.MakePrefab(PickUpLiner()).transform;
		// the Run Away (2) has none: its line is also what a potion picked up with the potions full shows
		// (PlayerInventory.CallFullPotions)
		var lines = new Dictionary<int, string[]>
		{
			[0] = new[] { "You got a Potion!", "It heals half your health." },
			[1] = new[] { "You got a Silver Key!" },
			[4] = new[] { "You got the Employee Card!" },
			[11] = new[] { "You got a Purple Key!" },
			[45] = new[] { "You got the Forest Stone!" },
			[62] = new[] { "You got the Journal!" },
		};
		var holder = items.GetComponent<PickUpLinersHolderScr>();
		for (int i = 0; i <= lines.Keys.Max(); i++)
		{
			string[] line = lines.TryGetValue(i, out string[] given) ? given : new[] { "" };
			holder.Lines.Add(new PickUpLinesBuilder { Liner1 = line[0], Liner2 = line.Length > 1 ? line[1] : "", Liner3 = "", Liner4 = "" });
		}

		var words = items.GetComponent<NumberersSpawnerScr>();
		words.CoinAnims = Enumerable.Range(0, 5).Select(i => new StringsBuilder("Coin " + i, "Coin Clip " + i)).ToList();
		GameObject coin = Obj("Coin Drop");
		Box(coin, new Vector3(0.3f, 0.3f, 1), true);
		Animated(coin, Library(words.CoinAnims.Select(c => c.Text), tk2dSpriteAnimationClip.WrapMode.Loop));
		coin.AddComponent<CoinDropFabScr>();
		words.CoinDropFab = Host.MakePrefab(coin).transform;

		items.GetComponent<SaveObjtsFabsScr>().JournalFab = Host.MakePrefab(Book("Journal", JournalResizerScr.ObjectTypes.Journal,
			new[] { "Talk to the guard.", "Keep your shield whole.", "Beat the Moth Queen." },
			new[] { "PlayerLevel", "UnbrokenShield", "DefeatedMothQueen" })).transform;
	}

	/// <summary>The box a pickup's lines drop in with: it falls from 150 above, holds 1.5 to 2 s and leaves upwards.</summary>
	static GameObject PickUpLiner()
	{
		var box = Obj("Pick Up Liner").AddComponent<PickUpLinersFabScr>();
		box.MainRect = new Rect(1024, 200, 400, 100);
		box.BoxTextures = new[] { Blank, Blank };
		box.LettersStyle = new GUIStyle();
		box.Stringers = new List<string> { "", "", "", "" };
		float[] values = { 0, 0, 0, -150, -150, 0.2f, 1, -150, 1.5f, 2, 0.2f, 20, 0 };
		box.Values = values.Select((v, i) => new FloatsBuilder("Value " + i, v)).ToList();
		return box.gameObject;
	}

	/// <summary>A thrown drink, pepper or salsa: it flies from the player and goes after a second.</summary>
	static GameObject Thrown(string item)
	{
		GameObject go = Obj(item);
		go.AddComponent<Rigidbody>();
		Box(go, new Vector3(0.2f, 0.2f, 0.2f), false);
		var thrown = go.AddComponent<ThrowedItemScr>();
		thrown.SpawnSound = thrown.LandSound = thrown.DisableSound = Silence;
		thrown.ThrowVect = new Vector2(1, 1);
		thrown.ThrowSpeed = 3;
		thrown.LerpSpeed = 0.1f;
		thrown.LifeTime = 1;
		thrown.ItemTyper = ThrowedItemScr.Typers.DisappearsOnTime;
		return go;
	}

	/// <summary>
	/// A journal or map: a page per entry, each entry shown from its start pref (PlayerJournalManagerScr opens on
	/// the last page with an entry shown and pages over empty ones); a map has its legend.
	/// </summary>
	static GameObject Book(string name, JournalResizerScr.ObjectTypes type, string[] entries, string[] startPrefs)
	{
		GameObject go = Obj(name);
		var book = go.AddComponent<PlayerJournalManagerScr>();
		var zoom = go.AddComponent<JournalResizerScr>();
		zoom.ObjtType = type;
		zoom.BaseCamerSizer = 5;
		zoom.MaxSizer = 2;
		zoom.ZoomInSizerMult = 2;
		zoom.ZoomInSizerMult3D = 1;
		zoom.ZoomInSpeed = 20;
		zoom.AutoZoomOutSpeed = 20;
		zoom.MaxOffsetY = zoom.MaxOffsetX = 2;
		zoom.OffsetDetectY = zoom.OffsetDetectX = 0.1f;
		zoom.OffsetModdingSpeed = 2;
		book.Sounds = Enumerable.Range(0, 5).Select(i => new AudioClipsBuilder { ClipName = "Sound " + i, Clip = Silence }).ToList();
		book.CameraOffset = book.CameraOffset3D = new Vector3(0, 0, 5);
		book.DoneTextAlpha = 0.5f;
		book.BgObjt = Obj("Bg", null, default, go);
		Obj("Black Solid Bg", null, default, book.BgObjt);
		Obj("Black Bg", null, default, book.BgObjt);
		book.CanvasObjt = Obj("Canvas", null, default, go);
		book.KeyboardLegend = new[] { Obj("Keyboard Legend", null, default, book.CanvasObjt) };
		book.ControlLegend = new[] { Obj("Controller Legend", null, default, book.CanvasObjt) };
		if (type == JournalResizerScr.ObjectTypes.Map) Obj("Legend", null, default, book.CanvasObjt);
		book.Pages = new GameObject[entries.Length];
		for (int i = 0; i < entries.Length; i++)
		{
			book.Pages[i] = Obj("Page " + i, null, default, book.CanvasObjt);
			var entry = Obj("Entry", null, default, book.Pages[i]).AddComponent<JournalPerItemManagerScr>();
			entry.TextObjt = Obj("Text", null, default, entry.gameObject);
			entry.TextObjt.AddComponent<UnityEngine.UI.Text>().text = entries[i];
			entry.SpriteObjtsAnchor = Obj("Decor", null, default, entry.gameObject);
			entry.StartPrefs.Add(new PrefsBuilderScript(startPrefs[i], 1));
			book.Pages[i].SetActive(false);
		}
		return go;
	}

	// ---- the scenes ----

	/// <summary>An item lying on the floor at x, which the player picks up by walking into it (PotionHandlerScript by tag).</summary>
	static GameObject Loot(string item, string tag, float x, int id = -1)
	{
		GameObject go = Obj(item, tag, new Vector3(x, 0.25f, 0));
		Box(go, new Vector3(0.4f, 0.5f, 1), false);
		go.AddComponent<tk2dSprite>().SetSprite(item);
		if (id >= 0) go.AddComponent<ItemIdHolderScript>().ItemId = id;
		return go;
	}

	/// <summary>
	/// J14: a row of items to walk over (two potions, a Run Away, two anvils, a Panacea, a Cold Water, the
	/// Employee Card, the Journal, a drink, a pepper and a salsa), and spikes at the end to be hurt on.
	/// </summary>
	static void BuildInventory()
	{
		Room(new Vector3(0, 1, 0));
		Loot("Potion", "Potion", 2);
		Loot("Potion", "Potion", 2.6f);
		Loot("Run Away", "Run Away", 3.2f);
		(string item, int id)[] row =
		{
			("Magic Anvil", 44), ("Magic Anvil", 44), ("Panacea", 60), ("Cold Water", 63), ("Employee Card", 4),
			("Journal", 62), ("Soft Rum And Cola", 13), ("Red Pepper", 48), ("Normal Salsa", 55),
		};
		for (int i = 0; i < row.Length; i++) Loot(row[i].item, "Key Item", 3.8f + 0.6f * i, row[i].id);
		Spikes(10);
	}

	/// <summary>Spikes 1 wide at x that take 3 health on entry and each second the player stays.</summary>
	static void Spikes(float x)
	{
		GameObject spikes = Obj("Spikes", null, new Vector3(x, 0.5f, 0));
		Box(spikes, new Vector3(1, 1, 1), true);
		var hurt = spikes.AddComponent<SpikeTimedHazard>();
		hurt.Damage = 3;
		hurt.Timer = 1;
	}

	/// <summary>
	/// J15: four potions (the fourth finds the potions full), a Run Away, a silver key and the Forest Stone on the
	/// floor; a chest that gives a Purple Key and goes; a woman who gives the Employee Card after a word.
	/// </summary>
	static void BuildPickUps()
	{
		Room(new Vector3(0, 1, 0));
		for (int i = 0; i < 4; i++) Loot("Potion", "Potion", 2 + 0.6f * i);
		Loot("Run Away", "Run Away", 4.4f);
		Loot("Silver Key", "Silver Key", 5);
		Loot("Forest Stone", "Key Item", 5.6f, 45);

		GameObject chest = Obj("Chest", null, new Vector3(9, 0.5f, 0));
		GameObject chestItem = Obj("Chest Item", null, new Vector3(9, 0.5f, 0));
		Box(chestItem, new Vector3(2, 1, 2), true);
		var pick = chestItem.AddComponent<SceneItemPickUp>();
		pick.SceneObject = chest;
		pick.PickUpPref = "PickUpsChestItem";
		pick.ObjectPref = "PickUpsChest";
		pick.Disappears = true;
		pick.ItemID = 11;
		pick.ActionIcon = Obj("Chest Icon", null, new Vector3(9, 1.5f, 0), chestItem);
		pick.PickUpSound = Silence;
		pick.TypeStater = SceneItemPickUp.TypesAndStates.PressAndPick;

		GameObject giver = Obj("Giver", null, new Vector3(13, 0.5f, 0));
		GameObject gift = Obj("Gift", null, new Vector3(13, 0.5f, 0));
		Box(gift, new Vector3(2, 1, 2), true);
		gift.AddComponent<AudioSource>();
		Talker(gift).Dialogs.Add(new DialogBuilder { Name = "Clerk", Line1 = "You will need this card to save." });
		var give = gift.AddComponent<SceneItemPickUp>();
		give.SceneObject = giver;
		give.PickUpPref = "PickUpsGiverItem";
		give.ObjectPref = "PickUpsGiver";
		give.ItemID = 4;
		give.ActionIcon = Obj("Gift Icon", null, new Vector3(13, 1.5f, 0), gift);
		give.PickUpSound = Silence;
		give.TypeStater = SceneItemPickUp.TypesAndStates.PressAndTalk;
	}

	/// <summary>J16: two potions, then spikes to be hurt on.</summary>
	static void BuildHudPotion()
	{
		Room(new Vector3(0, 1, 0));
		Loot("Potion", "Potion", 2);
		Loot("Potion", "Potion", 2.6f);
		Spikes(5);
	}

	/// <summary>
	/// J17: the Employee Card, the Journal and a Run Away to pick up, a map stand, and a save station, whose save
	/// the Run Away goes back to (arriving from a load, which shows the journal reminder). The camera is
	/// orthographic, as the journal and map zoom only there.
	/// </summary>
	static void BuildCardJournalMap()
	{
		ScenePlayerSpawner spawner = Room(new Vector3(0, 1, 0));
		GameObject.FindWithTag("MainCamera").GetComponent<Camera>().orthographic = true;
		Loot("Employee Card", "Key Item", 2, 4);
		Loot("Journal", "Key Item", 2.6f, 62);
		Loot("Run Away", "Run Away", 3.2f);

		GameObject stand = Obj("Map Stand", null, new Vector3(6, 0.5f, 0));
		Box(stand, new Vector3(2, 1, 2), true);
		var map = stand.AddComponent<MapInWorldCheckScr>();
		map.InteractIcon = Obj("Map Icon", null, new Vector3(6, 1.5f, 0), stand);
		map.MapFab = Host.MakePrefab(Book("Map", JournalResizerScr.ObjectTypes.Map, new[] { "Castle" }, new[] { "PlayerLevel" })).transform;

		SaveStation(10, GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>());

		// arriving from a load: at the station, with the journal reminder
		spawner.Scene1Alternative = "Load Scene";
		spawner.SpawnPosition1 = new Vector3(10, 1, 0);
		spawner.SpawnPoint1Right = true;
		var minder = Obj("Journal Minder").AddComponent<JournalReminderFab>();
		minder.Depther = 2;
		minder.IconRect = new Rect(1024, 1300, 128, 64);
		minder.KeyboardTextures = minder.ControllerTextures = new[] { Blank, Blank };
		minder.PreFadeTime = 0.5f;
		minder.FadeHoldTime = 2;
		minder.FadeSpeed = 2;
		minder.PerIconTime = 0.5f;
		spawner.JournalMinder = Host.MakePrefab(minder.gameObject).transform;
	}
}
