// The host's part of the Unity player for the boot path: the scenes and prefabs are not in the repository, so each
// builder creates only the objects and inspector values its scripts read. Art and sounds are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string Splash = "Splash Scene", ControlsSplash = "Controls Splash", MainMenu = "Main Menu", Play = "Castle Intro Main Room";

	/// <summary>What the start prints ("[watch] ...") whenever it changes: a job's state the console shows no other way; null while absent.</summary>
	public static readonly List<Func<string>> Watches = new List<Func<string>>();

	/// <summary>The environment variable that names the build, as Unity's build settings fix it: editor, steam, gog or gamejolt.</summary>
	public const string BuildVariable = "GAME_BUILD";

	/// <summary>The build the splash's ApiSelektorScr is set to (editor unless GAME_BUILD names another).</summary>
	public static ApiSelektorScr.Platforms Build;

	/// <summary>Registers the scenes (in build order) and the prefabs that Resources gives.</summary>
	public static void Register()
	{
		Watches.Clear();
		switch ((Environment.GetEnvironmentVariable(BuildVariable) ?? "").ToLowerInvariant())
		{
			case "steam": Build = ApiSelektorScr.Platforms.SteamBuild; break;
			case "gog": Build = ApiSelektorScr.Platforms.GOG_Build; break;
			case "gamejolt": Build = ApiSelektorScr.Platforms.GamejoltBuild; break;
			default: Build = ApiSelektorScr.Platforms.EditorBuild; break;
		}
		Watches.Add(() => GameJolt.API.GameJoltAPI.Instance.CurrentUser != null ? "GameJolt: signed in as " + GameJolt.API.GameJoltAPI.Instance.CurrentUser.Name : null);
		Host.RegisterScene(Splash, BuildSplash);
		Host.RegisterScene(ControlsSplash, BuildControlsSplash);
		Host.RegisterScene(MainMenu, BuildMainMenu);
		Host.RegisterScene(Play, () => { BuildPlay(); SilentBeat(); });
		RegisterDoorScenes();
		RegisterDoorElevatorScenes();
		RegisterPlayerScenes();
		RegisterItemScenes();
		RegisterTalkScenes();
		RegisterCombatScenes();
		RegisterBossScenes();
		RegisterSetPieceScenes();
		RegisterStoryScenes();
		Host.Build(() =>
		{
			Host.RegisterResource("Prefabs/Data Manager", Host.MakePrefab(DataManager()));
			Host.RegisterResource("Prefabs/Main Character(Clone)", Host.MakePrefab(Player()));
		});
	}

	// ---- small helpers ----

	public static GameObject Obj(string name, string tag = null, Vector3 position = default, GameObject parent = null)
	{
		var go = new GameObject(name);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.position = position;
		return go;
	}

	static Texture2D Blank => Resources.Load<Texture2D>("Blank");

	static AudioClip Silence => Resources.Load<AudioClip>("Silence");

	/// <summary>An inspector value list, "Value 0" ...</summary>
	static List<FloatsBuilder> Vals(params float[] values) => values.Select((v, i) => new FloatsBuilder("Value " + i, v)).ToList();

	/// <summary>The scene's music box (tag "MusicBox", a silent track): its battle, dual and beat sources, the beat detector (tag "BeatBox").</summary>
	static MusicBoxScript MusicBox()
	{
		GameObject music = Obj("Music Box", "MusicBox");
		music.AddComponent<AudioSource>().clip = Silence;
		var box = music.AddComponent<MusicBoxScript>();
		box.BattleSoul = music.AddComponent<AudioSource>();
		GameObject beat = Obj("Beat Soul", "BeatBox", default, music);
		box.BeatSoul = beat.AddComponent<AudioSource>();
		beat.AddComponent<SpectrumDetektor>();
		box.DualSoul = music.AddComponent<AudioSource>();
		box.DualBattleSoul = music.AddComponent<AudioSource>();
		return box;
	}

	/// <summary>Sets a private serialized field, as the scene file gives it.</summary>
	static void Inspect(object script, string field, object value)
		=> script.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(script, value);

	/// <summary>A sound list of silent clips, "Sound 0" ...</summary>
	static List<AudioClipsBuilder> Clips(int count) => Enumerable.Range(0, count).Select(i => new AudioClipsBuilder { ClipName = "Sound " + i, Clip = Silence }).ToList();

	/// <summary>A clip library with blank frames: each name a clip of the given frames at 10 fps.</summary>
	public static tk2dSpriteAnimation Library(IEnumerable<string> names, tk2dSpriteAnimationClip.WrapMode mode, int frames = 4)
	{
		var lib = new tk2dSpriteAnimation();
		lib.clips = names.Distinct().Select(n => new tk2dSpriteAnimationClip
		{
			name = n,
			fps = 10,
			wrapMode = mode,
			frames = Enumerable.Range(0, frames).Select(_ => new tk2dSpriteAnimationFrame()).ToArray(),
		}).ToArray();
		return lib;
	}

	static tk2dSpriteAnimator Animated(GameObject go, tk2dSpriteAnimation library)
	{
		go.AddComponent<tk2dSprite>();
		var anim = go.AddComponent<tk2dSpriteAnimator>();
		anim.Library = library;
		return anim;
	}

	static GameObject MainCamera()
	{
		GameObject cam = Obj("Main Camera", "MainCamera", new Vector3(0, 0, -10));
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		return cam;
	}

	// ---- boot path ----

	static void BuildSplash()
	{
		MainCamera();
		// the build's service objects (those of other builds are destroyed); Steam and GOG have no client here, so their
		// stand-ins stay signed out, while GameJolt's stand-in answers on this machine
		var selector = Obj("Api Selektor").AddComponent<ApiSelektorScr>();
		selector.TargetPlatform = Build;
		foreach (var platform in new[] { ApiSelektorScr.Platforms.SteamBuild, ApiSelektorScr.Platforms.GamejoltBuild, ApiSelektorScr.Platforms.GOG_Build })
		{
			selector.ApiObjects.Add(new PlatformAndObjectBuilder { ObjectPlatform = platform, ApiObject = Obj(platform + " Api") });
		}
		if (Build == ApiSelektorScr.Platforms.GamejoltBuild) Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		GameObject man = Obj("Splash Manager");
		man.AddComponent<AudioSource>();
		var splash = man.AddComponent<SplashManager>();
		splash.NextScene = ControlsSplash;
		splash.WaitTimes = new[] { 0.2f, 0.4f, 0.5f };
		splash.FadeSpeed = 0.05f;
		splash.Filter = Blank;
		splash.BackSprite = Obj("Back Sprite");
		splash.FrontCastle = Obj("Front Castle");
		Animated(splash.FrontCastle, Library(new[] { "Castle Logo" }, tk2dSpriteAnimationClip.WrapMode.Once, 6));
		splash.BackCastle = Obj("Back Castle");
		splash.BackCastle.AddComponent<tk2dSprite>();
		splash.TargetVol = 1f;
		splash.VolSpeed = 0.05f;
		splash.SingleSource = Obj("Logo Sound").AddComponent<AudioSource>();
		splash.SingleSource.clip = Silence;
		splash.AmbianceSource = Obj("Ambiance").AddComponent<AudioSource>();
		splash.PreLogoTime = 0.2f;
		splash.CurrState = SplashManager.Staters.IniFadingIn;
	}

	static void BuildControlsSplash()
	{
		MainCamera();
		var splasher = Obj("Controls Splash Manager").AddComponent<ControlsSplasher>();
		splasher.Filter = Blank;
		splasher.FadeSpeed = 0.05f;
		splasher.Spritters = new[] { Obj("Controls Picture").AddComponent<tk2dSprite>() };
		splasher.WaitTime = 0.5f;
		var loader = Obj("File Loader").AddComponent<FileGameLoaderFabScr>();
		loader.FinalScene = ControlsSplash;
		loader.NextScene = MainMenu;
		loader.DoBlocksEveryFrames = 1;
		loader.PrefAmountPerFrame = loader.SlowerPrefAmountPerFrame = loader.FasterPrefAmountPerFrame = 20;
	}

	static void BuildMainMenu()
	{
		MainCamera();
		var menu = Obj("Main Menu").AddComponent<MainMenuScript>();
		menu.LettersStyle = new GUIStyle();
		menu.CursorArrow = Blank;
		menu.CursorSizeX = menu.CursorSizeY = 32;
		menu.CursorOffsetX = 40;
		for (int i = 0; i < 3; i++)
		{
			menu.OptionRects[i] = new Rect(450, 400 + 50 * i, 200, 40);
			menu.SlotRects[i] = new Rect(400, 300 + 60 * i, 300, 40);
		}
		// The GameJolt sign-in screen: the menu turns it on, and it only shows on a GameJolt build with a network
		GameObject login = Obj("GameJolt Login");
		login.SetActive(false);
		var logger = menu.GameJoltLogger = login.AddComponent<GameJoltLoggingScr>();
		logger.MenuScr = menu;
		logger.LoggingUser = logger.LoggingKey = "";
		logger.MaxVisualChars = 16;
		logger.FadeSpeed = 0.05f;
		logger.BgOppacity = 0.8f;
		logger.InputBlinkTime = 0.5f;
		logger.Filtert = logger.PcLogScreen = logger.ControlLogScreen = Blank;
		logger.InputBgRect = new Rect(1024, 768, 500, 300);
		logger.OverScreenStyle = logger.PerSlateScreenStyle = logger.MessageStyle = new GUIStyle();
		logger.UserButtonRect = new Rect(1024, 668, 300, 40);
		logger.KeyButtonRect = new Rect(1024, 788, 300, 40);
		logger.WrongMessageText = "Wrong user name or token";
		logger.WrongMessageRect = new Rect(1024, 908, 400, 40);
	}

	/// <summary>
	/// The "Data Manager" prefab: the saved prefs with their new-game values. Callers read the int list by index:
	/// [13] is the LevelEXP kept for PlayerTrackingFunctions.PlayerExperienceFailsafeM, [69] the slot's checkpoint
	/// mark that GameOverPlayerScript offers Continue on.
	/// </summary>
	static GameObject DataManager()
	{
		GameObject go = Obj("Data Manager", "Data Manager");
		var data = go.AddComponent<GamePlayerPrefList>();
		data.NewGameScene = Play;
		foreach (string name in SavedInts)
		{
			data.PrefList.Add(new PrefsBuilderScript(name, name == "TempShieldDurability" ? 10 : name == "UnbrokenShield" || name == "PlayerLevel" || TutorialPrefs.Contains(name) ? 1 : 0));
		}
		foreach (string name in DoorPrefsOnAtStart) data.PrefList.Add(new PrefsBuilderScript(name, 1));
		foreach (string name in PickUpPrefs) data.PrefList.Add(new PrefsBuilderScript(name, 1));
		foreach ((string name, int value) in PuzzlePrefs) data.PrefList.Add(new PrefsBuilderScript(name, value));
		foreach (string name in TutorialPrefs.Except(SavedInts)) data.PrefList.Add(new PrefsBuilderScript(name, 1));
		// The world's enemies (1 alive, 0 beaten) and whether each was bribed, as SalserissimoManagerScr keys them
		for (int i = 1; i <= 4; i++)
		{
			data.EnemiesList.Add(new PrefsBuilderScript("WorldEnemy" + i, 1));
			data.EnemiesBribeList.Add(new PrefsBuilderScript("WorldEnemy" + i + "Bribed", 0));
		}
		data.StringsList.Add(new StringsBuilder("FileName", "Masked Kid"));
		data.StringsList.Add(new StringsBuilder("SaveScene", ""));
		data.FloatsList.Add(new FloatsBuilder("TempMaxBurstEnergy", 24));
		data.FloatsList.Add(new FloatsBuilder("TempCurrBurstEnergy", 0));
		data.FloatsList.Add(new FloatsBuilder("CameraCountdownVal", 0));
		return go;
	}

	/// <summary>The int prefs a save keeps: the game's own keys for the player's progress.</summary>
	static readonly string[] SavedInts =
	{
		"UnbrokenShield", "TempMaxHealth", "TempMaxPotions", "TempMaxRunners", "TempShieldDurability", "CanUsePotion",
		"CanUseShield1", "CanUseShield4", "CanUseBribe", "CanUseBurst", "CanUseMrHandy", "ActiveMrHandy", "PlayerLevel",
		"LevelEXP", "TotalEXP", "MrHandyLife", "VidaUpgrade", "HammerStaminaUpgrade1", "HammerStaminaUpgrade2",
		"HammerStunUpgrade", "SlingshotReticuleUpgrade", "SlingshotSizeUpgrade1", "SlingshotSizeUpgrade2",
		"SlingshotSizeUpgrade3", "StaminaRegenUpgrade1", "StaminaRegenUpgrade2", "StaminaRegenUpgrade3",
		"SwordChargeUpgrade1", "SwordChargeUpgrade2", "SwordStaminaUpgrade1", "SoldAllHealth", "SoldAllPotions",
		"SoldColor", "SoldHammerUpgrade", "SoldSlingUpgrade", "SoldSwordUpgrade", "CombatTutorial", "BlockedAccessDialog",
		"Boss1Dialog1", "Boss1Dialog2", "Boss2Dialog1", "Boss2Dialog2", "ClerkAminoDialog1", "ClerkAminoDialog2",
		"CookyDialog1", "CookyDialog2", "SpeechGuyDialog1", "SpeechGuyDialog2", "World2MobDialog1", "World2MobDialog2",
		"World2MobDialog3", "CameraCountdownDone", "DefeatedMothQueen", "FloodedForestTree", "ForestScene4ShieldGate",
		"ForestScene4SlingGate", "ForestScene9GoldChest", "FrontScene3GoldChest", "SecretRoom1Chest", "SlingSceneChest1",
		"FactoryChest3", "T.BurDefeated", "SalserissimoDefeated", "SalserissimoDefeatedSequence", "SalseroLeftDefeated",
		"CastleNightTimeOn", "NightTimeCutSceneOn", "TakenByGhost", "PlayerGlitchedOnce", "CheckpointMade",
	};
}
