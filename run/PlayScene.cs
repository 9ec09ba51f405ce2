// The playable scene of the start and the player prefab: only the objects and inspector values their scripts read.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	// ---- the playable scene ----

	/// <summary>
	/// The things every playable scene of the start holds: a camera that follows the player, the item database with its
	/// pools, the draw manager, a floor 60 wide under y = 0, and the player spawner, whose ElseSpawn is where a player
	/// arrives from a scene it has no entry for (the console's `scene NAME` from elsewhere).
	/// </summary>
	public static ScenePlayerSpawner Room(Vector3 arrival)
	{
		GameObject cam = MainCamera();
		var follow = cam.AddComponent<Character_Follow>();
		follow.Explore_Distance = follow.OtherDistance = 5;
		follow.spped = follow.ZoomSpeed = 5;
		// the victory effect a won fight turns on; the inventory waits for it to end
		var victory = cam.AddComponent<CombatEnderEffectScr>();
		victory.enabled = false;
		victory.EffectTime = 1;

		GameObject databases = Obj("Databases");
		GameObject items = Obj("Item Database", "Item Database", default, databases);
		items.AddComponent<ItemDatabase>();
		var words = items.AddComponent<NumberersSpawnerScr>();
		words.LettersFabs = System.Enum.GetNames(typeof(NumberersSpawnerScr.AdditActs)).Select(Word).ToArray();
		// damage and experience digits
		words.NumbererFab = Word("Numberer");
		words.GameJoltTrophyFab = Host.MakePrefab(TrophyPopUp()).GetComponent<GameJoltTrophyUnlockFabScr>();
		items.AddComponent<PickUpLinersHolderScr>();
		items.AddComponent<DialogPitchHoldersScr>().PitchHolders.Add(new DialogPitchShiftBuilder());
		var savers = items.AddComponent<SaveObjtsFabsScr>();
		savers.FileSaverFab = Host.MakePrefab(FileSaver()).transform;
		// a door taken while the save file is still being written loads its scene through this once the file is done
		var lagged = Obj("Lagged Loader").AddComponent<LaggedSceneLoaderScr>();
		lagged.Filter = Blank;
		savers.LaggedLoaderFab = Host.MakePrefab(lagged.gameObject).transform;
		savers.SaverFab = Fab("Saver");
		savers.VisualSavingFab = Host.MakePrefab(SavingVisual()).transform;
		savers.RunningCommiterFab = Fab("Running Commiter");
		ItemFabs(items);
		Obj("Draw Manager").AddComponent<DrawManagerScr>();
		// the game-over menu parents the dead player here, so it leaves with the scene when the menu loads another
		Obj("Mr Handy Manager");

		Box(Obj("Floor", null, new Vector3(0, -0.5f, 0)), new Vector3(60, 1, 4), false);

		// named and tagged as the music box and the out-of-bounds repositioner find it
		var spawner = Obj("Character Spawner", "Player Spawner").AddComponent<ScenePlayerSpawner>();
		spawner.HandyComp = Fab("Mr Handy Spot");
		spawner.JournalMinder = Fab("Journal Minder");
		spawner.ElseSpawn = arrival;
		spawner.AdditionalSceneAlternatives = new string[0];
		spawner.Filter = spawner.WhiteFilter = Blank;
		return spawner;
	}

	/// <summary>The start's playable scene: a guard to talk to, a save station, and an enemy away to the left.</summary>
	static void BuildPlay()
	{
		ScenePlayerSpawner spawner = Room(new Vector3(0, 1, 0));
		NumberersSpawnerScr words = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();

		GameObject npc = Obj("Npc", null, new Vector3(4, 0.5f, 0));
		Box(npc, new Vector3(2, 1, 2), true);
		npc.AddComponent<AudioSource>();
		Talker(npc).BounceTime = 0.3f;
		var talk = npc.AddComponent<NpcConversationScript>();
		talk.TalkIcon = Obj("Talk Icon", null, new Vector3(4, 1.5f, 0), npc);
		talk.DialogsArray.Add(new DialogPrefChooserScript { Dialog = "GuardNpcDialog1" });
		talk.DialogsArray[0].Dialogs.Add(new DialogBuilder { Name = "Guard", Line1 = "Welcome to the castle.", Line2 = "Mind the stairs." });
		talk.DialogsArray[0].Dialogs.Add(new DialogBuilder { Name = "Guard", Line1 = "The save station is to the right." });

		SaveStation(8, words);

		// an enemy standing away from the path, facing the player; beaten, it always drops 3 coins
		var dead = Foe("Aminowana", EnemyHealthPointsScript.TypesOfEnemies.Aminowanas, new Vector3(-15, 0.5f, 0), 5).GetComponent<DeadEnemyScript>();
		dead.CoinMoneyYield = 3;
		dead.MoneyChance = 100;

		// entries: from the main menu (6) at the left end, from a load (1) at the save station
		spawner.SpawnPosition6 = new Vector3(0, 1, 0);
		spawner.SpawnPoint6Right = true;
		spawner.Scene1Alternative = "Load Scene";
		spawner.SpawnPosition1 = new Vector3(8, 1, 0);
		spawner.SpawnPoint1Right = true;
		MainRoomDoors(spawner);
	}

	/// <summary>The GameJolt trophy pop-up: slides in from the top right, holds, slides out; trophies named as the Steam build names them.</summary>
	static GameObject TrophyPopUp()
	{
		var fab = Obj("GameJolt Trophy").AddComponent<GameJoltTrophyUnlockFabScr>();
		fab.TransistSpeed = 0.1f;
		fab.HoldTime = 1f;
		fab.BgBox = Blank;
		fab.BgBoxRect = new Rect(1400, -300, 600, 150);
		fab.PreAppearRect = new Vector2(1400, -300);
		fab.HoldRect = new Vector2(1400, 150);
		fab.LeavingRect = new Vector2(1400, -300);
		fab.TrophyNameRect = new Rect(120, 0, -200, -100);
		fab.TrophyIconRect = new Rect(-200, 0, -500, -50);
		var names = new PlayerTrackingFunctions();
		fab.TrophyNames = Enumerable.Range(0, 44).Select(names.SteamNamesGetterM).ToArray();
		fab.TrophyIcons = Enumerable.Range(0, 44).Select(_ => Blank).ToArray();
		fab.LettersStyle = new GUIStyle();
		return fab.gameObject;
	}

	/// <summary>An empty prefab for a pool the session never spawns from.</summary>
	static Transform Fab(string name) => Host.MakePrefab(Obj(name)).transform;

	static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>The file saver that SaveObjtsFabsScr spawns: it writes SaveFile.dat a block of prefs a frame.</summary>
	static GameObject FileSaver()
	{
		var saver = Obj("File Saver").AddComponent<FileGameSaverFabScr>();
		saver.DoBlocksEveryFrames = 1;
		saver.PrefAmountPerFrame = saver.SlowerPrefAmountPerFrame = saver.FasterPrefAmountPerFrame = 20;
		saver.ListSplitterAmount = 1;
		return saver.gameObject;
	}

	/// <summary>A save station at x: its save clip plays once, then it idles; the "Saved" letters rise from it.</summary>
	static void SaveStation(float x, NumberersSpawnerScr words)
	{
		GameObject station = Obj("Save Station", null, new Vector3(x, 0.5f, 0));
		Box(station, new Vector3(2, 1, 2), true);
		station.AddComponent<AudioSource>();
		tk2dSpriteAnimation clips = Library(new[] { "Save Station Save", "Save Station Idle" }, tk2dSpriteAnimationClip.WrapMode.Once, 10);
		clips.clips[1].wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		Animated(station, clips);
		var saving = station.AddComponent<SaveStationScript>();
		saving.Tiling = saving.BatuqueoCaja = Silence;
		saving.LettersPrefab = words.LettersFabs[(int)NumberersSpawnerScr.AdditActs.Saved];
		saving.ActionIcon = Obj("Save Icon", null, new Vector3(x, 1.5f, 0), station);
	}

	/// <summary>The saving icon the file saver spawns: it fades in, holds until the file is written, and fades out.</summary>
	static GameObject SavingVisual()
	{
		var icon = Obj("Saving Visual").AddComponent<SavingGameVisualFabScr>();
		icon.GuiDepth = 1;
		icon.CheckEveryFrames = 5;
		icon.PerFrameTime = 0.1f;
		icon.Colort = Color.white;
		icon.FadeSpeed = 4;
		for (int i = 0; i < 3; i++) icon.Textures.Add(new IconAndRectBuild { Recter = new Rect(1900, 1400, 64, 64), Texturer = Blank });
		icon.BorderOffsetX = icon.BorderOffsetY = 2;
		return icon.gameObject;
	}

	/// <summary>
	/// The game-over menu on the player, off until the health script turns it on: Continue, Load and Quit? laid out
	/// on the 1024x768 base screen, its cursor and the help lines for each choice ([3] is Continue's while a
	/// "Player Pos Handler" exists).
	/// </summary>
	static void GameOver(GameObject go)
	{
		go.AddComponent<AudioListener>();
		var over = go.AddComponent<GameOverPlayerScript>();
		over.enabled = false;
		over.Elizabetha = Fab("Elizabetha Mourning");
		over.GuiDepth = -1;
		over.CursorArrow = Blank;
		over.CursorSizeX = over.CursorSizeY = 32;
		over.ContinueX = over.LoadX = over.QuitX = over.LoadX2 = over.QuitX2 = over.NoX = over.YesX = 512;
		over.ContinueY = 380;
		over.LoadY = 430;
		over.QuitY = 480;
		over.LoadY2 = over.NoY = 405;
		over.QuitY2 = over.YesY = 455;
		over.CursorContinueX = over.CursorLoadX = over.CursorQuitX = over.CursorLoadX2 = over.CursorQuitX2 = over.CursorNoX = over.CursorYesX = 440;
		over.CursorY1 = 364;
		over.CursorY3 = 414;
		over.CursorY2 = 464;
		over.CursorY5 = over.CursorY6 = 389;
		over.CursorY4 = over.CursorY7 = 439;
		over.AuSource = go.GetComponent<AudioSource>();
		over.LinesDiff = 20;
		over.HelpStyler = new GUIStyle();
		string[][] lines =
		{
			new[] { "Start again from the last checkpoint" },
			new[] { "Back to the main menu" },
			new[] { "Load the last save" },
			new[] { "Start again from the last checkpoint", "in this room" },
		};
		foreach (string[] help in lines)
			over.Helpers.Add(new PauseGUiBuilderScr { IconRect = new Rect(300, 600, 48, 48), DrawIcon = Blank, Lines = help, LinesBaseRect = new Rect(512, 624, 0, 0) });
		over.JustReloadScenes = new string[0];
	}

	/// <summary>A dialog bubble (switched off until a talk enables it) with its box and portrait.</summary>
	static DialogScript Talker(GameObject go)
	{
		go.AddComponent<DialogIconScript>().enabled = false;
		go.AddComponent<DialogBoxScript>().enabled = false;
		var dialog = go.AddComponent<DialogScript>();
		dialog.enabled = false;
		for (int i = 0; i < 7; i++) dialog.Offsets.Add(new GuiXYoffsets());
		return dialog;
	}

	/// <summary>A floating word ("Saved", "Gold" ...) that grows, floats and shrinks back into its pool.</summary>
	static Component Word(string name)
	{
		GameObject go = Obj(name + " Word");
		go.AddComponent<tk2dSprite>();
		var word = go.AddComponent<AnimatedNumbererScr>();
		word.MaxSizer = Vector3.one;
		word.MinStartTime = word.MaxStartTime = word.MinShrinkTime = word.MaxShrinkTime = 0.2f;
		word.MinFloatTime = word.MaxFloatTime = 0.5f;
		word.FloatSpeed = 1;
		word.TypeOfObjt = AnimatedNumbererScr.ObjtTypes.RecycleObjt;
		return Host.MakePrefab(go).transform;
	}

	/// <summary>A pooled particle puff that recycles itself after half a second.</summary>
	static Component Puff(string name)
	{
		GameObject go = Obj(name);
		go.AddComponent<ParticleSystem>();
		go.AddComponent<ParticlerRecicleScr>().LifeTimer = 0.5f;
		return Host.MakePrefab(go).transform;
	}

	/// <summary>A child with a light and particles, as the shield's block and counter effects.</summary>
	static GameObject Effects(string name, GameObject parent)
	{
		GameObject go = Obj(name, null, default, parent);
		go.AddComponent<Light>();
		go.AddComponent<ParticleSystem>();
		return go;
	}

	/// <summary>
	/// The pause menu on the player, off until Explore_Movement turns it on: Resume, Controls, Options and Quit laid out
	/// on the 1024x768 base screen, the options rows (SFX, music, resolution, brightness, V-Sync) and the quit question.
	/// The time keeper slows the game to FrezzeTime while the menu is on: below the 0.95 at which Explore_Movement stops
	/// taking the pause key (so only the menu's own Escape closes it) and above 0, as the brightness row moves by
	/// Time.deltaTime. The menu spawns the brightness overlay from Resources whenever there is none.
	/// </summary>
	static void PauseMenu(GameObject go)
	{
		var pause = go.AddComponent<PauseMenuScript>();
		pause.enabled = false;
		pause.LettersStyle = new GUIStyle();
		pause.MaskCursor = Blank;
		pause.CursorSizeX = pause.CursorSizeY = 32;
		pause.ResumeX = pause.ControlsX = pause.OptionsX = pause.QuitX = 480;
		pause.CursorX = pause.CursorX2 = pause.CursorX3 = pause.CursorX4 = 440;
		pause.ResumeY = pause.CursorResumeY = 300;
		pause.ControlsY = pause.CursorControlsY = 350;
		pause.OptionsY = pause.CursorOptionsY = 400;
		pause.QuitY = pause.CursorQuitY = 450;
		pause.SureYouWantRect = new Rect(400, 220, 300, 40);
		pause.InputDrawRect = new Rect(1024, 768, 800, 600);
		pause.KeyInputText = Resources.Load<Texture2D>("Keyboard Controls");
		pause.ContInputText = Resources.Load<Texture2D>("Controller Controls");
		pause.SfxTitleRect = new Rect(300, 200, 200, 40);
		pause.MusicTitleRect = new Rect(300, 260, 200, 40);
		pause.OtherTitleRect2 = new Rect(300, 320, 200, 40);
		pause.OtherTitleRect = new Rect(300, 380, 200, 40);
		pause.VSyncTitleRect = new Rect(300, 440, 200, 40);
		pause.SfxValueRect = new Rect(620, 200, 60, 40);
		pause.MusicValueRect = new Rect(620, 260, 60, 40);
		pause.OtherValueRect2 = new Rect(620, 320, 200, 40);
		pause.OtherValueRect = new Rect(620, 380, 60, 40);
		pause.VSyncSquareRect = new Rect(620, 440, 32, 32);
		pause.LeftOptionArrowX = pause.LeftOptionArrowX2 = 600;
		pause.RightOptionArrowX = 680;
		pause.RightOptionArrowX2 = 840;
		pause.SfxArrowY = 200;
		pause.MusicArrowY = 260;
		pause.ResArrowY = 320;
		pause.BrightnessArrowY = 380;
		pause.CheckBox = Resources.Load<Texture2D>("Check Box");
		pause.UnCheckBox = Resources.Load<Texture2D>("Uncheck Box");
		pause.OptionsKeys = pause.OptionsKeysV = Resources.Load<Texture2D>("Options Keys");
		pause.OptionsButtons = pause.OptionsButtonsV = Resources.Load<Texture2D>("Options Buttons");
		pause.ButtonsRect = new Rect(200, 620, 300, 60);
		pause.ButtonsRectV = new Rect(540, 620, 300, 60);
		pause.AuSource = go.GetComponent<AudioSource>();
		pause.Pause = pause.Back = pause.Accept = pause.Selectioner = Silence;
		var time = go.AddComponent<GamePausewrScr>();
		time.StandarTime = 1;
		time.FrezzeTime = 0.01f;
		time.ExceptionScenes = new string[0];

		GameObject overlay = Obj("Screen Overlayer Fab");
		overlay.AddComponent<tk2dSprite>();
		var filter = overlay.AddComponent<ScreenBlackOvlFab>();
		filter.CameraOffset = 1;
		// ScreenFilterGamma is the overlay's alpha: 0 is full brightness (shown as 10), 0.5 the darkest (0);
		// at FrezzeTime the stick moves it 0.25 a second
		filter.MinOpp = 0;
		filter.MaxOpp = 0.5f;
		filter.ModSpeed = 25;
		Host.RegisterResource("Prefabs/Misc Prefabs/Screen Overlayer Fab", Host.MakePrefab(overlay));
	}

	/// <summary>The player prefab, "Prefabs/Main Character(Clone)".</summary>
	static GameObject Player()
	{
		GameObject go = Obj("Main Character", "Player");
		var body = go.AddComponent<Rigidbody>();
		body.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		var capsule = go.AddComponent<CapsuleCollider>();
		capsule.radius = 0.25f;
		capsule.height = 1f;
		go.AddComponent<AudioSource>();
		var moves = go.AddComponent<Explore_Movement>();
		go.AddComponent<MeshRenderer>();
		tk2dSpriteAnimation clips = Library(Enumerable.Range(0, 138).Select(i => "Player Clip " + i), tk2dSpriteAnimationClip.WrapMode.Once);
		// the idles ([0] [1], tired in a fight [132] [133]) and the hurt poses in a fight (ground [38] [39], air [3] [4])
		// loop until something else plays; standing idle 10 to 15 s ([104] [105]) turns to the sitting idle
		foreach (int i in new[] { 0, 1, 132, 133, 3, 4, 38, 39 }) clips.clips[i].wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		Animated(go, clips);
		for (int i = 0; i < 138; i++) moves.Anims.Add(new StringsBuilder("Anim " + i, "Player Clip " + i));
		for (int i = 0; i < 108; i++) moves.Values.Add(new FloatsBuilder("Value " + i, 1));
		for (int i = 0; i < 57; i++) moves.CharacterSounds.Add(new AudioClipsBuilder { ClipName = "Sound " + i, Clip = Silence });
		// walking: top speed, start step, acceleration (speed / MoveFracAddMult a second), turning, braking
		moves.Movement_Speed = 4;
		moves.StartMoveMult = moves.JumpDragger = moves.AvityMult = 1;
		moves.MoveFracAddMult = 0.5f;
		moves.RepiqueBooster = moves.AirPiqueBooster = 2;
		// walking (Shift held) scales the start step, top speed and acceleration by [76]
		moves.Values[76].ParamValue = 0.5f;
		moves.GroundBrakes = 20;
		moves.AirBrakes = 10;
		moves.GroundZeroBrakeOffset = 0.5f;
		// jumping: take-off speed [54], release cut [57], spent at [58], fall slowing JumpReductor; air start speed / [101]
		moves.Values[54].ParamValue = 6;
		moves.Values[57].ParamValue = 0.5f;
		moves.Values[58].ParamValue = 0;
		moves.Values[101].ParamValue = 4;
		moves.Values[104].ParamValue = 10;
		moves.Values[105].ParamValue = 15;
		moves.JumpReductor = 20;
		moves.Values[19].ParamValue = 0.3f;
		moves.DoGroundChecks = moves.Jump_Enabler = true;
		moves.GroundDiff = 0.6f;
		// a toss that has not ended by itself after 1.5 s gives the player back
		moves.FailSafeTime = 1.5f;
		// no ground in the volumes on the Ignore Raycast (2) and Water (4) layers: water, vines, jets, lava
		moves.GroundMask = ~(1 << 2 | 1 << 4);
		moves.EnemMask = ~0;
		// the hammer's rays fan from level up to 45 degrees ahead in 4 steps, reaching an enemy above (the Itzy spider)
		moves.HammerRays = 4;
		moves.MaxStamina = moves.CurrStamina = 10;
		moves.AuSource1 = go.AddComponent<AudioSource>();
		moves.AuSource2 = go.AddComponent<AudioSource>();
		moves.Battle_HUD = Obj("Battle HUD", null, default, go);
		moves.Battle_HUD.AddComponent<FixInY>();
		moves.RunnersText = Obj("Runners Count", null, default, moves.Battle_HUD).AddComponent<UnityEngine.UI.Text>();
		moves.Dialog = Obj("Talk Button", null, default, moves.Battle_HUD);
		// the sword from the start: a swing costs [20] stamina, lands on frame [24] of the strike clip and reaches
		// [41] ahead; PlayerPower is its damage; stamina comes back StaminaRegenSpeed a frame
		moves.CanSwordUse = true;
		moves.PlayerPower = 2;
		moves.Values[20].ParamValue = 3;
		moves.Values[24].ParamValue = 2;
		moves.StaminaRegenSpeed = 0.05f;
		// a hit flashes a light and the sword's particles at the enemy
		moves.LightObject = Effects("Hit Light", go);
		moves.LightComp = moves.LightObject.GetComponent<Light>();
		moves.SwordParticleObjt = Effects("Sword Particles", go);
		moves.Battle_Attack_HUD = Obj("Battle Attack HUD", null, default, go);
		moves.PlayerShield = Obj("Shield", null, default, go);
		moves.LeftDust = Obj("Left Dust", null, new Vector3(-0.3f, -0.5f, 0), go);
		moves.RightDust = Obj("Right Dust", null, new Vector3(0.3f, -0.5f, 0), go);
		moves.LeftDuster = moves.RightDuster = Puff("Dust");
		moves.SlingObjts = Obj("Sling", null, default, go);
		moves.Poisontier = Obj("Potions Count", null, default, moves.Battle_HUD);
		moves.Poisontier.AddComponent<TextMesh>();
		moves.Poisontier.AddComponent<AmountOfPotionsGetter>().enabled = false;
		var shield = moves.PlayerShield.AddComponent<PlayerShieldScr>();
		shield.Explorer = moves;
		shield.CoverSpriteObjt = Obj("Shield Cover", null, default, moves.PlayerShield);
		shield.CoverSpriteObjt.AddComponent<tk2dSprite>();
		GameObject shieldButton = Obj("Shield Button", null, default, moves.Battle_HUD);
		shieldButton.AddComponent<tk2dSprite>();
		shield.ShieldHudScr = shieldButton.AddComponent<BattleHudButtonManagerScr>();
		shield.ShieldHudScr.PerCase = BattleHudButtonManagerScr.SpecialCases.ShieldNormal;
		shield.ShieldLevelsDarability.Add(new FloatsBuilder("Basic", 10));
		shield.Anims.Add(new StringListBuilderSCr { Listt = Enumerable.Range(0, 5).Select(i => new StringsBuilder("Shield " + i, "Shield Clip " + i)).ToList() });
		Animated(moves.PlayerShield, Library(shield.Anims[0].Listt.Select(c => c.Text), tk2dSpriteAnimationClip.WrapMode.Loop));
		shield.BlockEffects = Effects("Block Effects", moves.PlayerShield);
		shield.CounterEffects = Effects("Counter Effects", moves.PlayerShield);
		go.AddComponent<MultiVolumeSetter>();
		go.AddComponent<PlayerBurstEnergyManagerScr>();
		PauseMenu(go);
		var screen = go.AddComponent<MenuBlackScreenScript>();
		screen.BlackScreen = Blank;
		screen.enabled = false;
		go.AddComponent<PlayerCardScript>();
		var exp = go.AddComponent<PlayerExperienceTracker>();
		exp.PlayerLevel = 1;
		exp.RequiredEXP = 100;
		var life = go.AddComponent<PlayerHeatlhScript>();
		life.CurrentHealth = life.MaxHealth = 10;
		GameOver(go);
		go.AddComponent<PlayerPurseScript>();
		var potions = go.AddComponent<PotionHandlerScript>();
		potions.MaxPotions = potions.MaxRunners = 3;
		var inventory = go.AddComponent<PlayerInventory>();
		for (int i = 0; i < 14; i++) inventory.BounceVals.Add(new FloatsBuilder("Bounce " + i, 0));
		inventory.WhiteScreen = screen;
		inventory.MaxItemsPosible = 60;
		go.AddComponent<PlayerDialogHolder>();
		Talker(go);
		// J14-J17: the inventory on the 1024x768 screen (a 5x4 grid, tabs, item text, the spinning coin and money),
		// sliding in over 0.4 s of the paused game's time; the item a pickup shows over the player; the key items kept;
		// the HUD potion icon with the HUD layers it reads (the low-health mark off); the character card; the
		// potion's particles
		inventory.SlotsX = 5;
		inventory.SlotsY = 4;
		inventory.WindowX = inventory.WindowY = 84;
		inventory.WindowSizeX = 856;
		inventory.WindowSizeY = 600;
		inventory.BoxesAnchorX = inventory.BoxesAnchorY = 160;
		inventory.BoxSizesX = inventory.BoxSizesY = 64;
		inventory.BoxOffsetX = inventory.BoxOffsetY = 80;
		inventory.ItemNameRect = new Rect(600, 160, 300, 30);
		inventory.ItemTypeRect = new Rect(600, 200, 300, 30);
		inventory.ItemDescRect = new Rect(600, 250, 300, 30);
		inventory.ItemDescriptionOffsetY = 25;
		// three lines of it hold the longest item text (the Run Away's, 110 characters)
		inventory.CharactersPerLine = 37;
		inventory.ButtonsGuideRect = new Rect(160, 520, 300, 40);
		inventory.TabKeysGuideRect = new Rect(110, 160, 32, 32);
		inventory.KeysOffsetX = 8;
		inventory.KeysOffsetY = 40;
		inventory.TabButtGuideRect = new Rect(110, 120, 64, 32);
		inventory.ButtOffsetX = 700;
		inventory.CoinRect = new Rect(600, 460, 32, 32);
		inventory.MoneyRect = new Rect(640, 460, 200, 32);
		inventory.BoxesSkin = new GUISkin { customStyles = new[] { "Slot", "SelectedSlot", "Inv Tab 1", "Inv Tab 2", "Inv Tab 3" }.Select(n => new GUIStyle { name = n }).ToArray() };
		inventory.LettersStyle = new GUIStyle();
		inventory.WhiteFilter = inventory.Coin1 = inventory.Coin2 = inventory.Coin3 = inventory.Coin4 = Blank;
		inventory.FilterColor = new Color(0, 0, 0, 0.5f);
		inventory.ShieldTextures = Enumerable.Range(0, 4).Select(_ => Blank).ToList();
		inventory.InventorySounds = new[] { Silence };
		inventory.BounceCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		inventory.BounceVals[4].ParamValue = 0.004f;
		inventory.BounceVals[5].ParamValue = -400;
		potions.OverheadSprite = Obj("Overhead Item", null, new Vector3(0, 1, 0), go);
		potions.OverheadSprite.AddComponent<tk2dSprite>();
		var overhead = potions.OverheadSprite.AddComponent<OverheadspriteDisabler>();
		overhead.StartSize = Vector3.zero;
		overhead.MaxSize = Vector3.one;
		// grows and shrinks in 0.2 to 0.3 s, held 1 to 1.5 s
		float[] overheadValues = { 0, 0, 0, 0, 0.2f, 0.3f, 1, 1.5f };
		overhead.Values = overheadValues.Select((v, i) => new FloatsBuilder("Value " + i, v)).ToList();
		potions.OverheadSprite.SetActive(false);
		potions.PickUpSound = Silence;
		potions.SecondaryAudio = moves.AuSource2;
		potions.MoneyForPotions = 5;
		go.AddComponent<KeyItemsHandler>().KeyItems = new GameObject[0];
		go.AddComponent<GuiCharacterElements>().GuiLayerDepth = 3;
		var hud = go.AddComponent<HudAlphaManager>();
		hud.FadeSpeed = 2;
		hud.HoldTime = 2;
		go.AddComponent<LowHealthScript>().enabled = false;
		var icon = go.AddComponent<ExplorePotionManagerScr>();
		icon.GuiColort = new Color(1, 1, 1, 0);
		icon.BaseIconUnpressed = new IconAndRectBuild { Recter = new Rect(160, 1400, 96, 96), Texturer = Blank };
		icon.KeyboardIconUnpressed = new IconAndRectBuild { Recter = new Rect(240, 1440, 48, 48), Texturer = Blank };
		icon.ControllerIconUnpressed = new IconAndRectBuild { Recter = new Rect(240, 1440, 48, 48), Texturer = Blank };
		icon.BaseIconPressed = icon.KeyboardIconPressed = icon.ControllerIconPressed = Blank;
		icon.NumbersRect = new Rect(160, 1400, 40, 30);
		icon.LettersStyle = new GUIStyle();
		// fade 4 alpha a second, held 3 s after a press, a second press within 0.5 s drinks
		float[] iconValues = { 4, 0, 3, 0, 0.5f };
		icon.Values = iconValues.Select((v, i) => new FloatsBuilder("Value " + i, v)).ToList();
		var card = go.GetComponent<PlayerCardScript>();
		card.Filter = Blank;
		card.Style1 = card.Style2 = new GUIStyle();
		Rect[] cardRects = { new Rect(262, 234, 500, 300), new Rect(520, 280, 200, 30), new Rect(520, 320, 60, 30), new Rect(520, 360, 60, 30), new Rect(520, 400, 60, 30), new Rect(400, 460, 300, 30) };
		card.Texters = cardRects.Select(r => new IconAndRectBuild { Recter = r, Texturer = Blank }).ToList();
		card.ScenePossibilities.Add(new StringsBuilder(Play, "Castle Main Room"));
		card.ScenePossibilities.Add(new StringsBuilder(CardJournalMap, "Castle Map Room"));
		moves.HealingParticles = Puff("Healing Particles");
		moves.AntidoteParticles = Puff("Antidote Particles");
		// J38 stores: the stores hide the HUD's three layers
		go.AddComponent<GuiCharacterElements2>();
		go.AddComponent<GuiCharacterElements3>();
		// J22-J26: the fight's pools (bribe coins, sling stones, the miss word, healing puffs, burst effects), the
		// combat jump [68], the potion pickups (the one past MaxPotions at full health turns into MoneyForPotions)
		moves.BribeCoins = Puff("Bribe Coins");
		moves.SlingStones = Puff("Sling Stone");
		moves.MissObjt = Puff("Miss");
		// a strike on the beat (UseBeat): the notes at the enemy, a sound and colour for each of a burst's 10 notes, and
		// in a burst the particles that rain on the beat ("Burst Particler Objt", found by its clone name)
		moves.UseBeat = true;
		moves.Notes1Particles = (moves.Notes1Objt = Effects("Notes 1", go)).GetComponent<ParticleSystem>();
		moves.Notes2Particles = (moves.Notes2Objt = Effects("Notes 2", go)).GetComponent<ParticleSystem>();
		moves.NoteSounds = Enumerable.Repeat(Silence, 10).ToArray();
		moves.NoteColors = Enumerable.Repeat(Color.white, 10).ToArray();
		var ki = Obj("Burst Particler Objt").AddComponent<BurstKiFabManagerScr>();
		ki.KiParticles = ki.BeatParticler = ki.gameObject.AddComponent<ParticleSystem>();
		moves.BurstFabs = new[] { Puff("Burst Aura"), Host.MakePrefab(ki.gameObject).transform };
		moves.BurstInputObjt = Obj("Burst Prompt", null, default, moves.Battle_HUD);
		moves.SwordBlueParticleObjt = Effects("Sword Blue Particles", go);
		moves.SwordRedParticleObjt = Effects("Sword Red Particles", go);
		moves.HammerParticleObjt = Effects("Hammer Particles", go);
		moves.SlingParticleObjt = Effects("Sling Particles", go);
		// the prompt to tap jump shown while down after a pit
		moves.StickedTapPresser = Obj("Tap Presser", null, new Vector3(0, 1, 0), go);
		moves.StickedTapPresser.SetActive(false);
		moves.CombatDamageCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		moves.BurstStaminaConsumeSpeed = 0.05f;
		moves.Values[68].ParamValue = 6;
		potions.PInventory = inventory;
		// stamina given back by a dodge or a counter flies to the bar on the HUD, then feeds in AddSpeed a frame; the
		// upgrade prefs lower the sword [20] (to 3) and hammer [22] (to 6) costs and raise the regain
		var stamina = go.AddComponent<PlayerStaminaManagerScr>();
		stamina.StaminaRegenUpgradePref = "StaminaRegenUpgrade";
		stamina.AdditRegenSpeed = new[] { 0.01f, 0.01f, 0.01f };
		stamina.SwordStaminaUpgradePref = "SwordStaminaUpgrade";
		stamina.SwordStaminaUpgradesAmount = 1;
		stamina.SwordStaminaReduceVal = 20;
		stamina.HammerStaminaUpgradePref = "HammerStaminaUpgrade";
		stamina.HammerStaminaUpgradesAmount = 2;
		stamina.HammerStaminaReduceVal = 22;
		stamina.AddSpeed = 0.1f;
		stamina.LetterFabs = new[] { Puff("Dodged Word") };
		stamina.BlockFab = Puff("Block Flash");
		stamina.ParryFab = Puff("Parry Flash");
		Obj("Stamina Bar", "Stamina Bar", new Vector3(-2, 2, 0), moves.Battle_HUD);
		var feed = Obj("Stamina Feed", null, new Vector3(-2, 2, 0), moves.Battle_HUD).AddComponent<StaminaBarAnimScr>();
		feed.GrowTime = feed.ShrinkTime = 0.2f;
		stamina.BarAnimer = feed;
		GameObject flashy = Obj("Flashy Stamina", "Stamina Counter");
		flashy.AddComponent<Light>();
		var flash = flashy.AddComponent<FlashyStaminaFabScr>();
		for (int i = 0; i < 10; i++) flash.Values.Add(new FloatsBuilder("Value " + i, i == 0 ? 10 : 5));
		flash.MinScale = flash.MaxScale = Vector3.one;
		flash.Pieces = new[] { Obj("Piece", null, default, flashy) };
		flash.Pieces[0].AddComponent<FlashyStaminaFabPieceScr>();
		flash.Pieces[0].SetActive(false);
		stamina.FlashyFab = Host.MakePrefab(flashy).transform;
		// J18-J21: the talk's own lines hold an entry before Elizabeth is first asked (PlayerDialogHolder talks only
		// then), the zone's lines replace it; the holder's own default entry is what she says where no zone gives hers
		go.GetComponent<DialogScript>().Dialogs.Add(new DialogBuilder { Name = "Elizabeth", Line1 = "Let's keep going." });
		go.GetComponent<PlayerDialogHolder>().Dialogs.Add(new DialogPrefChooserScript { Dialogs = { new DialogBuilder { Name = "Elizabeth", Line1 = "Let's keep going." } } });
		go.GetComponent<DialogScript>().BounceTime = 0.3f;
		// J23, J34: the sparks a strike throws off an enemy it cannot hurt (a Volcanoid up, a bomb turned, El Duro's walls)
		moves.SparksEffect = Effects("Sparks", go);
		moves.SparkEffectLight = moves.SparksEffect.GetComponent<Light>();
		moves.SparksParticles = moves.SparksEffect.GetComponent<ParticleSystem>();
		// J25 combat tutorials: the HUD's sword, hammer, potion and talk buttons, found by name by the prompts that show
		// them; the hammer strike facing left [58] as long as the hammer lesson reads it (it lands on frame 20); the
		// burst idle [85] loops
		foreach (string button in new[] { "Sword Button", "Hammer Button", "Potion Button" }) Obj(button, null, default, moves.Battle_HUD).AddComponent<tk2dSprite>();
		moves.Dialog.AddComponent<tk2dSprite>();
		// the burst prompt slides up into place when shown; the burst meter
		var slide = moves.BurstInputObjt.AddComponent<CombatHudPieceMoverScr>();
		slide.StartPos = new Vector3(0, -1, 0);
		slide.LerpSpeed = 10;
		go.GetComponent<PlayerBurstEnergyManagerScr>().MeterObjt = Obj("Burst Meter", null, default, moves.Battle_HUD);
		// the bribe button, unseen until the bribe lesson fades it in
		var bribe = go.AddComponent<BribeGuiManagerScr>();
		bribe.BribeSpritter = Obj("Bribe Button", null, default, moves.Battle_HUD).AddComponent<tk2dSprite>();
		bribe.BribeSpritter.color = new Color(1, 1, 1, 0);
		bribe.FadeSpeed = 2;
		go.GetComponent<tk2dSpriteAnimator>().Library.clips[58].frames = Enumerable.Range(0, 24).Select(_ => new tk2dSpriteAnimationFrame()).ToArray();
		go.GetComponent<tk2dSpriteAnimator>().Library.clips[85].wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		// J31 Mr Stitches: the player's own light, off until the dark of the second phase turns it on
		moves.LightObjts = new[] { Effects("Player Light", go).GetComponent<Light>() };
		moves.LightObjts[0].gameObject.SetActive(false);
		// J23, the last enemy types: the shield raised up to 0.3 s before a strike lands counters it (the Blowie ghost is
		// hit only while a counter has it stunned); its hide or hit [0] and break [1] clips play once, their ends put it
		// away (or back to its wear)
		moves.CounterTimeWindow = 0.3f;
		tk2dSpriteAnimationClip[] shieldClips = moves.PlayerShield.GetComponent<tk2dSpriteAnimator>().Library.clips;
		shieldClips[0].wrapMode = shieldClips[1].wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
		// J23 the Masked Kid: the sling's stone has a body, which a ducking kid waits to see past it (or gone)
		var stone = moves.SlingStones.gameObject.AddComponent<SphereCollider>();
		stone.radius = 0.1f;
		stone.isTrigger = true;
		// J22 the sling: the stone leaves the hand [7] ahead and [8] up and flies at 4 a second; each pellet upgrade makes
		// it bigger
		moves.Values[7].ParamValue = 0.1f;
		moves.Values[8].ParamValue = 0.2f;
		moves.SlingStones.gameObject.AddComponent<Rigidbody>().useGravity = false;
		var sling = moves.SlingStones.gameObject.AddComponent<SlingStoneScr>();
		sling.Speed = 4;
		sling.Sizes = new[] { Vector3.one, Vector3.one * 1.5f, Vector3.one * 2, Vector3.one * 2.5f };
		// the sword's charge upgrades: held 0.5 s it strikes for [89] times the power, held 1 s for [90] times; the charge
		// effect shows meanwhile
		moves.SwordChargeTime1 = 0.5f;
		moves.SwordChargeTime2 = 1;
		moves.Values[89].ParamValue = 1.5f;
		moves.Values[90].ParamValue = 2;
		GameObject charge = Obj("Sword Charge");
		charge.AddComponent<ParticleSystem>();
		var glow = charge.AddComponent<PlayerSwordChargePartsScr>();
		glow.NormalPlaybackSpeed = 1;
		glow.EndPlaybackSpeed = 2;
		moves.SwordChargeParts = Host.MakePrefab(charge).transform;
		// J10-J13 explore, swim, climb, lava boarding. Chute: fall eased into g * [48] +- [49] at [50]; a ledge left
		// unjumped still jumps for [95] s
		moves.Values[48].ParamValue = 0.15f;
		moves.Values[49].ParamValue = 0.2f;
		moves.Values[50].ParamValue = 15;
		moves.Values[95].ParamValue = 0.15f;
		// vines: climbing speed [4], the Y and X axes' dead zones [5] [6]
		moves.Values[4].ParamValue = 2;
		moves.Values[5].ParamValue = 0.25f;
		moves.Values[6].ParamValue = 0.5f;
		// water: a stroke is [61] (1: all) of a jump, sinking settles at g * [62] (held down: g * [66]), a stroke's lift
		// fades by JumpReductor * [64] a second; a jet's push fades by [83] a second and ends under [107]
		moves.Values[62].ParamValue = 0.1f;
		moves.Values[64].ParamValue = 1.75f;
		moves.Values[66].ParamValue = 0.3f;
		// leaving the water, the hop is a jump as strong as the rise was of [61] * [73] of a jump
		moves.Values[73].ParamValue = 0.5f;
		moves.Values[107].ParamValue = 2;
		// lava board: speed [11] +- [12] by the X axis, jump [82], easing back to speed at [85]
		moves.Values[11].ParamValue = 5;
		moves.Values[12].ParamValue = 2;
		moves.Values[82].ParamValue = 6;
		moves.Values[85].ParamValue = 2;
		// a swim stroke's frames are sprites of their own: the sink clip waits for the stroke's first four
		foreach (int i in new[] { 20, 21 }) clips.clips[i].frames = Enumerable.Range(1, 6).Select(id => new tk2dSpriteAnimationFrame { spriteId = id }).ToArray();
		return go;
	}
}
