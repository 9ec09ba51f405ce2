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
		// damage and experience digits; the coins a beaten enemy drops (no script of the game's picks them up)
		words.NumbererFab = Word("Numberer");
		words.CoinDropFab = Fab("Coin Drop");
		items.AddComponent<PickUpLinersHolderScr>();
		items.AddComponent<DialogPitchHoldersScr>().PitchHolders.Add(new DialogPitchShiftBuilder());
		var savers = items.AddComponent<SaveObjtsFabsScr>();
		savers.FileSaverFab = Host.MakePrefab(FileSaver()).transform;
		savers.LaggedLoaderFab = Fab("Lagged Loader");
		savers.SaverFab = Fab("Saver");
		savers.VisualSavingFab = Host.MakePrefab(SavingVisual()).transform;
		savers.JournalFab = Fab("Journal");
		savers.RunningCommiterFab = Fab("Running Commiter");
		Obj("Draw Manager").AddComponent<DrawManagerScr>();
		// the game-over menu parents the dead player here, so it leaves with the scene when the menu loads another
		Obj("Mr Handy Manager");

		Box(Obj("Floor", null, new Vector3(0, -0.5f, 0)), new Vector3(60, 1, 4), false);

		var spawner = Obj("Player Spawner").AddComponent<ScenePlayerSpawner>();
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

		GameObject station = Obj("Save Station", null, new Vector3(8, 0.5f, 0));
		Box(station, new Vector3(2, 1, 2), true);
		station.AddComponent<AudioSource>();
		tk2dSpriteAnimation clips = Library(new[] { "Save Station Save", "Save Station Idle" }, tk2dSpriteAnimationClip.WrapMode.Once, 10);
		clips.clips[1].wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		Animated(station, clips);
		var saving = station.AddComponent<SaveStationScript>();
		saving.Tiling = saving.BatuqueoCaja = Silence;
		saving.LettersPrefab = words.LettersFabs[(int)NumberersSpawnerScr.AdditActs.Saved];
		saving.ActionIcon = Obj("Save Icon", null, new Vector3(8, 1.5f, 0), station);

		// an enemy standing away from the path, facing the player
		GameObject enemy = Obj("Aminowana", "Enemy", new Vector3(-15, 0.5f, 0));
		enemy.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		// the box is the contact that starts a fight, and the fight switches it off; the capsule is the body the
		// floor holds and the sword's ray hits
		Box(enemy, new Vector3(0.8f, 1, 0.8f), false);
		var body = enemy.AddComponent<CapsuleCollider>();
		body.radius = 0.3f;
		body.height = 1;
		enemy.AddComponent<AudioSource>();
		Talker(enemy);
		var foe = enemy.AddComponent<EnemyHealthPointsScript>();
		foe.TypeOfEnemy = EnemyHealthPointsScript.TypesOfEnemies.Aminowanas;
		foe.HP = 5;
		foe.MaxStamina = 5;
		for (int i = 0; i < 20; i++) foe.Anims.Add(new StringsBuilder("Anim " + i, "Aminowana Clip " + i));
		for (int i = 0; i < 26; i++) foe.Values.Add(new FloatsBuilder("Value " + i, 0));
		for (int i = 0; i < 7; i++) foe.Sounds.Add(new AudioClipsBuilder { ClipName = "Sound " + i, Clip = Silence });
		// idles [0] [1] loop; hints, strikes, hurts and stuns play once, and their end moves the fight on
		string[] bite = { "Aminowana Bite Hint Left", "Aminowana Bite Hint Right", "Aminowana Bite Left", "Aminowana Bite Right" };
		tk2dSpriteAnimation foeClips = Library(foe.Anims.Select(a => a.Text).Concat(bite).Append("Death Boom"), tk2dSpriteAnimationClip.WrapMode.Once);
		foeClips.clips[0].wrapMode = foeClips.clips[1].wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		Animated(enemy, foeClips);
		foe.ShieldPrefab = Fab("Enemy Shield");
		// a bite every 1 to 2 seconds: hint clip, then the strike, which lands on its frame 2 on a player standing
		// or airborne (ducking dodges it)
		foe.AttackTimes = new[] { 1f, 2f };
		foe.StunTimes = new[] { 1f, 2f };
		foe.Attacks.Add(new EnemyAttacksBuilder
		{
			AttackName = "Bite",
			PreAttackAnimLeft = bite[0], PreAttackAnimRight = bite[1],
			AttackAnimLeft = bite[2], AttackAnimRight = bite[3],
			HintSound = Silence, AttackSound = Silence,
			AnimDamageFrame = 2,
			Damage = 2,
			StaminaConsume = 1,
			StaminaRegenOnMiss = 1,
			AttackType = PlayerHeatlhScript.Statuses.Normal,
			AreasOfHit = new[] { Explore_Movement.PlayerBattleStates.Grounded, Explore_Movement.PlayerBattleStates.Airborne },
			CancellingAttacks = new Explore_Movement.Attack_HUD_Objects[0],
			NegatingAttacks = new Explore_Movement.Attack_HUD_Objects[0],
		});
		// off until the fight that beats it turns it on; it loads its boom from Resources
		Host.RegisterResource("Sounds/Enemy Sounds/Otros/BOOM Dead", Silence);
		var dead = enemy.AddComponent<DeadEnemyScript>();
		dead.enabled = false;
		dead.GivenEXP = 10;
		dead.CoinMoneyYield = 3;
		dead.MoneyChance = 100;

		// entries: from the main menu (6) at the left end, from a load (1) at the save station
		spawner.SpawnPosition6 = new Vector3(0, 1, 0);
		spawner.SpawnPoint6Right = true;
		spawner.Scene1Alternative = "Load Scene";
		spawner.SpawnPosition1 = new Vector3(8, 1, 0);
		spawner.SpawnPoint1Right = true;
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
		moves.GroundMask = ~0;
		moves.EnemMask = ~0;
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
		// J10-J13 explore, swim, climb, lava boarding. Chute: fall eased into g * [48] +- [49] at [50], air speed cap
		// [51]; a ledge left unjumped still jumps for [95] s
		moves.Values[48].ParamValue = 0.15f;
		moves.Values[49].ParamValue = 0.2f;
		moves.Values[50].ParamValue = 15;
		moves.Values[51].ParamValue = 0.6f;
		moves.Values[95].ParamValue = 0.15f;
		// vines: climbing speed [4], the Y and X axes' dead zones [5] [6]
		moves.Values[4].ParamValue = 2;
		moves.Values[5].ParamValue = 0.25f;
		moves.Values[6].ParamValue = 0.5f;
		// water: a stroke is [61] of a jump, sinking settles at g * [62] (held down: g * [66]), a stroke's lift fades
		// by g * [64]; a jet's push fades by [83] a second and ends under [107]
		moves.Values[61].ParamValue = 0.5f;
		moves.Values[62].ParamValue = 0.1f;
		moves.Values[64].ParamValue = 0.5f;
		moves.Values[66].ParamValue = 0.3f;
		// leaving the water, the hop is a jump as strong as the rise was of [61] * [73] of a jump
		moves.Values[73].ParamValue = 0.5f;
		moves.Values[107].ParamValue = 2;
		// lava board: speed [11] +- [12] by the X axis, jump [82], easing back to speed at [85]
		moves.Values[11].ParamValue = 5;
		moves.Values[12].ParamValue = 2;
		moves.Values[82].ParamValue = 6;
		moves.Values[85].ParamValue = 2;
		// the ground ray reaches as far as the feet touch (0.001): a player hovering over a platform is not yet grounded
		// on it, else the platform (PlatformScript), not yet touched, turns passable under it
		moves.GroundDiff = 0.501f;
		// and finds no ground in the volumes on the Ignore Raycast (2) and Water (4) layers: water, vines, jets, lava
		moves.GroundMask = ~(1 << 2 | 1 << 4);
		// the sitting idle, once it comes, loops as the idles do
		clips.clips[136].wrapMode = clips.clips[137].wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		// a swim stroke's frames are sprites of their own: the sink clip waits for the stroke's first four
		foreach (int i in new[] { 20, 21 }) clips.clips[i].frames = Enumerable.Range(1, 6).Select(id => new tk2dSpriteAnimationFrame { spriteId = id }).ToArray();
		// the HUD the lava pit calls up
		go.AddComponent<HudAlphaManager>().FadeSpeed = 2;
		return go;
	}
}
