// J39 level puzzles, a scene each: the lava level switches ("Local Lava Level"), the lever that lowers a vine with a
// chest beside it ("Nameless Vine Lever"); only the objects and inspector values their scripts read.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string LavaLevel = "Local Lava Level", VineLever = "Nameless Vine Lever", FactoryWater = "Factory Water Switches",
		PlatformsLever = "Nameless Platforms Lever", LavaKey = "Lava Key Switch",
		FactoryVent = "Factory Vent Console";

	/// <summary>The puzzles' prefs as a new game sets them (NamelessChest 1: closed; LavaKeyPickUp, LavaKeyObject 1: the key not yet taken).</summary>
	static readonly (string, int)[] PuzzlePrefs =
	{
		("NamelessVineLever", 0), ("NamelessChest", 1), ("FactoryWaterLevel0", 0), ("FactoryWaterLevel1", 0), ("FactoryWaterLevel2", 0),
		("NamelessPlatformsLever", 0), ("LavaKeyPickUp", 1), ("LavaKeyObject", 1),
		("FactoryConsoleDoor", 0),
		("RelicHelmetPickUp", 1), ("RelicHelmetObject", 1), ("RelicAmuletPickUp", 1), ("RelicAmuletObject", 1), ("RelicRingPickUp", 1),
		("RelicRingObject", 1), ("RelicHiltPickUp", 1), ("RelicHiltObject", 1), ("PortraitHelmet", 0), ("PortraitAmulet", 0),
		("PortraitRing", 0), ("PortraitHilt", 0), ("PortraitHadMemento", 0), ("PortraitOver", 0),
		("DarkMazeChest", 1), ("MirrorsRoomCleared", 0), ("MirrorsRoomGate", 0), ("MirrorsSideDoorFaded", 0),
		("TreeSwitch1", 0), ("TreeSwitch2", 0), ("TreeSwitch3", 0), ("TreeSwitchesDone", 0),
	};

	static void RegisterPuzzleScenes()
	{
		Host.RegisterScene(LavaLevel, BuildLavaLevel);
		Host.RegisterScene(VineLever, BuildVineLever);
		Host.RegisterScene(FactoryWater, BuildFactoryWater);
		Host.RegisterScene(PlatformsLever, BuildPlatformsLever);
		Host.RegisterScene(LavaKey, BuildLavaKey);
		Host.RegisterScene(FactoryVent, BuildFactoryVent);
		RegisterPuzzle2Scenes();
		Watches.Add(() => Object.FindObjectOfType<LocalLavaManager>() is LocalLavaManager l
			? string.Format(System.Globalization.CultureInfo.InvariantCulture, "lava level {0} {1} at y {2:0.0}", l.CurrSalsaLevel, l.CurrSalsaState, Mathf.Round(l.LavaObject.transform.position.y * 2) / 2) : null);
		Watches.Add(() => GameObject.Find("Vine Holder")?.GetComponent<Nameless4VineScr>() is Nameless4VineScr v ? "vine " + v.CurrState + (v.CurrState == Nameless4VineScr.Staters.AtPos ? " climbable " + v.VineObjt.GetComponent<VineToClimbScript>().enabled : "") : null);
		Watches.Add(() => Object.FindObjectOfType<FactoryWorldWaterManager>() is FactoryWorldWaterManager w
			? string.Format(System.Globalization.CultureInfo.InvariantCulture, "water level {0} {1} at y {2:0.0}", w.CurrFluidLevel, w.CurrFluidState, Mathf.Round(w.FluidObject.transform.position.y * 2) / 2) : null);
		Watches.Add(() => Object.FindObjectOfType<Nameles5AfterLeverScr>() is Nameles5AfterLeverScr n
			? "platforms lever " + n.LeverScr.CurrState + ", after lever " + n.CurrState + ", trap " + (n.MachacaScrs[0].enabled ? "on" : "off") + ", camera " + Object.FindObjectOfType<Character_Follow>().CurrentStates : null);
		Watches.Add(() => Object.FindObjectsOfType<MovingPlatformScript>().FirstOrDefault(p => p.PlayerOn) is MovingPlatformScript on ? "riding the " + on.name : null);
		Watches.Add(() => Object.FindObjectOfType<LavaKeySpawnerSwitch>() == null ? null : string.Join(", ", Object.FindObjectsOfType<LavaKeySpawnerSwitch>().Select(k => k.name + " " + k.CurrState))
			+ string.Concat(GameObject.FindGameObjectsWithTag("Counting 1").Select(k => k.GetComponent<LavaFallingKeyScr>().Falter is GameObject on ? ", key on the " + on.name : ", key falling")));
		Watches.Add(() => Object.FindObjectOfType<LavaTimedUpperDowner>() is LavaTimedUpperDowner t ? "timed lava " + t.Direction + " level " + t.Manager.CurrSalsaLevel + ", platform " + t.Manager.Platforms[0].GetComponent<LavaPlatBeahaviour>().CurrState : null);
		Watches.Add(() => Object.FindObjectOfType<FactoryVentMoverScr>() is FactoryVentMoverScr v ? "vent " + v.CurrState + (v.CurrState == FactoryVentMoverScr.Staters.Moving ? "" : ", console " + Object.FindObjectOfType<FactorySecondConsoleScr>().CurrState + " [" + new string(Object.FindObjectOfType<FactorySecondConsoleScr>().DispCharArrayer ?? new char[0]) + "]" + ", door " + Object.FindObjectOfType<LabDoorsScr>().CurrDoorState) : null);
		Watches.Add(() => Object.FindObjectOfType<NeoChestScr>() is NeoChestScr c ? "chest " + c.CurrState : null);
	}

	/// <summary>A switch on the floor: a tk2d sprite with the big collider (ready) and the small one (pressed).</summary>
	static GameObject FloorSwitch(string name, float x)
	{
		GameObject go = Obj(name, null, new Vector3(x, 0.1f, 0));
		go.AddComponent<tk2dSprite>();
		Box(go, new Vector3(1.5f, 0.2f, 2), false);
		Box(go, new Vector3(1.5f, 0.1f, 2), false).enabled = false;
		return go;
	}

	/// <summary>Sets a switch's private inspector field (the scene's reference to its manager).</summary>
	static void Serialized(Component on, string field, object value) =>
		on.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(on, value);

	/// <summary>
	/// A lava pool at x = 12 with three levels (y -3, -1.5, 0); its up switch lies at x = 3, its down switch at x = 6:
	/// landing on one moves the lava a level after a second, carrying the player back to the height it pressed from.
	/// Two single switches to the left take it straight to a level, leaving the player free: the one at x = -2 up to
	/// the top, the one at x = -5 down to the bottom; each readies the other.
	/// </summary>
	static void BuildLavaLevel()
	{
		Room(new Vector3(3, 2, 0));
		var lava = Obj("Lava Manager").AddComponent<LocalLavaManager>();
		lava.LavaObject = Obj("Lava", null, new Vector3(12, -3, 0));
		lava.SalsaLevels = new[] { -3f, -1.5f, 0f }.Select((y, i) => new FloatsBuilder("Level " + i, y)).ToList();
		lava.Platforms = new GameObject[0];
		// [0] seconds before it moves, [1] speed, [2] shake force, [3] shake time
		lava.Vals = new[] { 1f, 1.5f, 0.1f, 0.1f }.Select((v, i) => new FloatsBuilder("Val " + i, v)).ToList();
		lava.SoundClips = Clips(3);
		lava.ShakeCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		lava.UpperSwitch = FloorSwitch("Lava Up Switch", 3);
		lava.UpperSwitch.AddComponent<LocalLavaSwitchScr>().Direction = LocalLavaSwitchScr.Directions.Upper;
		lava.DownerSwitch = FloorSwitch("Lava Down Switch", 6);
		lava.DownerSwitch.AddComponent<LocalLavaSwitchScr>().Direction = LocalLavaSwitchScr.Directions.Downer;
		foreach (var s in new[] { lava.UpperSwitch, lava.DownerSwitch }) typeof(LocalLavaSwitchScr).GetField("Manager", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(s.GetComponent<LocalLavaSwitchScr>(), lava);

		var top = FloorSwitch("Lava Top Switch", -2).AddComponent<LocalLavaSingleSwitchScr>();
		top.SwitchMode = LocalLavaSingleSwitchScr.Modes.Upper;
		top.LevelToMake = 2;
		var bottom = FloorSwitch("Lava Bottom Switch", -5).AddComponent<LocalLavaSingleSwitchScr>();
		bottom.SwitchMode = LocalLavaSingleSwitchScr.Modes.Downer;
		top.Activates = new[] { bottom };
		bottom.Activates = new[] { top };
		foreach (var single in new[] { top, bottom })
		{
			Serialized(single, "Manager", lava);
			single.GetComponent<tk2dSprite>().SetSprite("Local lava switch 1");
		}
	}

	/// <summary>
	/// A lever at x = 4 that lowers the vine at x = 8 (raised out of reach until it is pulled; NamelessVineLever keeps
	/// it), and a chest at x = -4 (NamelessChest: 1 closed, 0 opened).
	/// </summary>
	static void BuildVineLever()
	{
		Room(new Vector3(0, 1, 0));
		GameObject lever = Obj("Vine Lever", null, new Vector3(4, 0.5f, 0));
		lever.AddComponent<tk2dSprite>();
		Box(lever, new Vector3(1, 1, 2), true);
		var pull = lever.AddComponent<Nameles4VineLeverScr>();
		pull.UsedPref = new PrefsBuilderScript("NamelessVineLever", 1);
		pull.UseIcon = Obj("Lever Icon", null, new Vector3(4, 1.5f, 0), lever);
		pull.IdleSprite = "Lever Up";
		pull.UsedSprite = "Lever Down";
		pull.UseSound = Silence;

		GameObject holder = Obj("Vine Holder", null, new Vector3(8, 3, 0));
		GameObject vine = Obj("Vine", null, new Vector3(8, 3, 0), holder);
		Box(vine, new Vector3(0.5f, 4, 2), true);
		var climb = vine.AddComponent<VineToClimbScript>();
		climb.Values = new[] { 0.3f, 0.2f, 0, 0, 0, 0, 1, 2, 0 }.Select((v, i) => new FloatsBuilder("Value " + i, v)).ToList();
		climb.ClimbSound = Silence;
		var lowering = holder.AddComponent<Nameless4VineScr>();
		lowering.UsedPref = pull.UsedPref;
		lowering.VineObjt = vine;
		// [0] lowered height, [1] raised height, [2] speed, [3] hide time, [4] delay before it hides
		lowering.Values = new[] { 2f, 8f, 4f, 0f, 0.1f }.Select((v, i) => new FloatsBuilder("Value " + i, v)).ToList();
		pull.VineScr = lowering;

		Chest("Chest", -4, "NamelessChest");
	}

	/// <summary>A chest at x that opens once (its pref kept), with the upgrade screen its contents show.</summary>
	static NeoChestScr Chest(string name, float x, string pref)
	{
		GameObject chest = Obj(name, null, new Vector3(x, 0.5f, 0));
		Box(chest, new Vector3(1.5f, 1, 2), true);
		chest.AddComponent<AudioSource>();
		var box = chest.AddComponent<NeoChestScr>();
		box.ChestUsePref = pref;
		box.ActionIcon = Obj("Chest Icon", null, new Vector3(x, 1.5f, 0), chest);
		box.Anims = new[] { "Chest Closed", "Chest Opening", "Chest Open" }.Select(n => new StringsBuilder(n, n)).ToList();
		box.OpeningSound = Silence;
		tk2dSpriteAnimation clips = Library(box.Anims.Select(a => a.Text), tk2dSpriteAnimationClip.WrapMode.Once);
		clips.clips[0].wrapMode = clips.clips[2].wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		Animated(chest, clips);
		UpgradeScreenPool();
		return box;
	}

	/// <summary>
	/// The factory water at x = 14 with three levels (y -4, -2.5, -1; FactoryWaterLevel0..2 keep the one reached): an up
	/// switch at x = 3, at x = 6 an up switch that only takes the water to level 2 (its target) and stays pressed once the
	/// water is there, and a down switch at x = 9. A simple switch carries the player; the target one does not.
	/// </summary>
	static void BuildFactoryWater()
	{
		Room(new Vector3(3, 2, 0));
		var water = Obj("Water Manager").AddComponent<FactoryWorldWaterManager>();
		water.FluidObject = Obj("Water", null, new Vector3(14, -4, 0));
		Box(water.FluidObject, new Vector3(6, 1, 2), true);
		water.FluidLevels = Vals(-4, -2.5f, -1);
		water.FluidLevelsPref = Enumerable.Range(0, 3).Select(i => new StringsBuilder("Level " + i, "FactoryWaterLevel" + i)).ToList();
		water.UseableSprite = "Factory switch 1";
		water.PressedSprite = "Factory switch 2";
		// [0] seconds before it moves, [1] speed, [2] shake force, [3] shake time
		water.Vals = Vals(1, 1.5f, 0.1f, 0.1f);
		water.SoundClips = Clips(3);
		water.ShakeCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		GameObject up = FloorSwitch("Water Up Switch", 3), down = FloorSwitch("Water Down Switch", 9), target = FloorSwitch("Water Target Switch", 6);
		water.UpperSwitches = new[] { up, target };
		water.DownerSwitches = new[] { down };
		foreach (GameObject s in new[] { up, down, target })
		{
			var press = s.AddComponent<FactoryFluidSwitchScr>();
			Serialized(press, "Manager", water);
			press.UseableSprite = water.UseableSprite;
			press.PressedSprite = water.PressedSprite;
			press.Direction = s == down ? FactoryFluidSwitchScr.Directions.Downer : FactoryFluidSwitchScr.Directions.Upper;
		}
		target.GetComponent<FactoryFluidSwitchScr>().PressType = FactoryFluidSwitchScr.PressesType.TargetLevel;
		target.GetComponent<FactoryFluidSwitchScr>().TargetLevel = 2;
	}

	/// <summary>A platform moved by MovingPlatformScript between its bounds, on a rigidbody its constraints keep to its rail.</summary>
	static MovingPlatformScript Platform(string name, Vector3 at, MovingPlatformScript.TypeOfPlatform type, float min, float max, float speed)
	{
		GameObject go = Obj(name, "Platform", at);
		var body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.constraints = RigidbodyConstraints.FreezeAll;
		Box(go, new Vector3(2, 0.2f, 2), false);
		go.AddComponent<AudioSource>().clip = Silence;
		var mover = go.AddComponent<MovingPlatformScript>();
		mover.MovementType = type;
		if (type == MovingPlatformScript.TypeOfPlatform.Horizontal)
		{
			mover.MinX = min;
			mover.MaxX = max;
			mover.MoveRight = true;
		}
		else
		{
			mover.MinY = min;
			mover.MaxY = max;
			mover.MoveUp = true;
		}
		mover.MoveSpeed = speed;
		mover.PlayerYOffset = 0.6f;
		mover.OffsetSpeed = 0.02f;
		return mover;
	}

	/// <summary>
	/// A lever at x = 3 on a ledge (x 2 to 5, top at y 1.2), where the player arrives (at x = 2.3), that sets going a ferry platform as
	/// high (x 6 to 12, so it meets the ledge at its left end) and a lift (x 15, y 0.5 to 4) (MovingPlatSwitchScr); Nameles5AfterLeverScr then shows the ferry for 2 s, stops the crushing trap at x = 20 and keeps it all in
	/// NamelessPlatformsLever (1 done): entering again finds the platforms moving and the trap off.
	/// </summary>
	static void BuildPlatformsLever()
	{
		Room(new Vector3(2.3f, 2, 0));
		Box(Obj("Ledge", null, new Vector3(3.5f, 0.6f, 0)), new Vector3(3, 1.2f, 2), false);
		GameObject lever = Obj("Platforms Lever", null, new Vector3(3, 1.7f, 0));
		lever.AddComponent<tk2dSprite>();
		Box(lever, new Vector3(1, 1, 2), true);
		var pull = lever.AddComponent<MovingPlatSwitchScr>();
		pull.ActionIcon = Obj("Lever Icon", null, new Vector3(3, 2.7f, 0), lever);
		pull.IdleSprite = "Lever Up";
		pull.UsedSprite = "Lever Down";
		pull.UsingSound = Silence;
		pull.UseTime = 1;
		pull.ControlledPlats = new[]
		{
			Platform("Ferry Platform", new Vector3(6, 1.1f, 0), MovingPlatformScript.TypeOfPlatform.Horizontal, 6, 12, 1.5f).gameObject,
			Platform("Lift Platform", new Vector3(15, 0.5f, 0), MovingPlatformScript.TypeOfPlatform.Vertical, 0.5f, 4, 1).gameObject,
		};


		GameObject trap = Obj("Crushing Trap", null, new Vector3(20, 3, 0));
		trap.AddComponent<Rigidbody>().useGravity = false;
		Box(trap, new Vector3(1, 1, 2), false);
		trap.AddComponent<AudioSource>();
		var crush = trap.AddComponent<MachacabolaScr>();
		crush.RightDust = crush.LeftDust = Puff("Trap Dust");
		// waits a minute before its first fall: still waiting when the lever stops it
		crush.StartTime = 60;
		crush.FallingSpeed = crush.RisingSpeed = 4;
		crush.GroundTime = 1;
		crush.GroundHittingSound = Silence;

		var after = Obj("After Lever").AddComponent<Nameles5AfterLeverScr>();
		after.DonePref = new PrefsBuilderScript("NamelessPlatformsLever", 1);
		after.LeverScr = pull;
		after.MachacaScrs = new[] { crush };
		// [0] end, [1] start, [2] now of the camera's look, [3] its length
		after.Values = Vals(0, 0, 0, 2);
	}

	/// <summary>A floor switch that drops the lava key from a spawner at x (a key only while LavaKeyPickUp is 1).</summary>
	static void KeySwitch(string name, Vector3 at, float dropX, Component key)
	{
		GameObject go = FloorSwitch(name, at.x);
		go.transform.position = at;
		var press = go.AddComponent<LavaKeySpawnerSwitch>();
		press.KeyPref = new PrefsBuilderScript("LavaKeyPickUp", 1);
		press.UseableSprite = "Key switch 1";
		press.PressedSprite = "Key switch 2";
		press.PressingSound = press.UnpressingSound = press.SpawnPressSound = press.BadPressSound = Silence;
		var spawner = Obj(name + " Spawner", null, new Vector3(dropX, 5, 0)).AddComponent<ObjectSpawnerOnCmdScr>();
		spawner.Fabb = key;
		spawner.Preffer = press.KeyPref;
		Serialized(press, "Spawner", spawner);
	}

	/// <summary>
	/// A ledge (x 1 to 6, top at y 1.2) with two key switches, beside a lava pool (x 7 to 12) that LavaTimedUpperDowner
	/// raises and lowers every 2 s between y -0.3 and 0.3, with a platform floating on it at x = 7.5 (LavaPlatBeahaviour; no
	/// one-way PlatformScript, which it reads only once grounded, and this pool has no ground under it).
	/// The player arrives on the switch at x = 2, whose key drops into the lava (ForestLeaves) and is lost; the switch at
	/// x = 4.5 drops it onto the platform, where the player takes it from the ledge's end (LavaKeyPickUp, LavaKeyObject 0:
	/// taken; after that the switches drop nothing).
	/// </summary>
	static void BuildLavaKey()
	{
		Room(new Vector3(2, 2.5f, 0));
		Box(Obj("Ledge", null, new Vector3(3.5f, 0.6f, 0)), new Vector3(5, 1.2f, 2), false);
		GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().SalsaSplashFab = Puff("Salsa Splash");

		var lava = Obj("Lava Manager").AddComponent<LocalLavaManager>();
		lava.LavaObject = Obj("Lava", "ForestLeaves", new Vector3(9.5f, -0.3f, 0));
		Box(lava.LavaObject, new Vector3(5, 0.4f, 2), true);
		lava.SalsaLevels = new List<FloatsBuilder> { new FloatsBuilder("Low", -0.3f), new FloatsBuilder("High", 0.3f) };
		lava.Vals = Vals(0.5f, 1, 0.05f, 0.1f);
		lava.SoundClips = Clips(3);
		lava.ShakeCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		// the manager's own switches, out of the way
		lava.UpperSwitch = FloorSwitch("Lava Up Switch", 25);
		lava.DownerSwitch = FloorSwitch("Lava Down Switch", 27);
		var timer = lava.gameObject.AddComponent<LavaTimedUpperDowner>();
		timer.Manager = lava;
		timer.WaitTime = 2;

		GameObject raft = Platform("Lava Platform", new Vector3(7.5f, 0.5f, 0), MovingPlatformScript.TypeOfPlatform.Vertical, 0, 0, 0.1f).gameObject;
		raft.GetComponent<BoxCollider>().size = new Vector3(1, 0.2f, 2);
		raft.GetComponent<MovingPlatformScript>().UsesOffset = true;
		raft.GetComponent<MovingPlatformScript>().Offset = 0.05f;
		raft.AddComponent<LavaPlatBeahaviour>().SalsaObj = lava.LavaObject;
		lava.Platforms = new[] { raft };

		GameObject key = Obj("Lava Key", "Counting 1");
		var body = key.AddComponent<Rigidbody>();
		body.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		Box(key, new Vector3(0.3f, 0.3f, 0.3f), false);
		key.AddComponent<tk2dSprite>();
		var falling = key.AddComponent<LavaFallingKeyScr>();
		falling.FallingDetectRayDistance = 0.3f;
		falling.FallingDetectPlatformDistance = 0.25f;
		falling.SpawnSound = falling.LandingSound = falling.SplashingSound = falling.WrongSound = Silence;
		GameObject reach = Obj("Lava Key Pickup", null, default, key);
		Box(reach, new Vector3(2.6f, 0.8f, 2), true);
		var pick = reach.AddComponent<SceneItemPickUp>();
		pick.SceneObject = key;
		pick.PickUpPref = "LavaKeyPickUp";
		pick.ObjectPref = "LavaKeyObject";
		pick.Disappears = true;
		pick.ItemID = 1;
		pick.ActionIcon = Obj("Key Icon", null, new Vector3(0, 1, 0), key);
		pick.PickUpSound = Silence;
		Component keyFab = Host.MakePrefab(key).transform;
		KeySwitch("Key Switch Lava", new Vector3(2, 1.3f, 0), 10.5f, keyFab);
		KeySwitch("Key Switch Platform", new Vector3(4.5f, 1.3f, 0), 7.5f, keyFab);
	}

	/// <summary>
	/// A vent at x = 2.5 (FactoryVentMoverScr) that carries the hidden player up, along and down to x = 14 in 2 s; there a
	/// console (FactorySecondConsoleScr with FactoryDoorConsoleScr's letter styles) asks for two passwords, "ab" then
	/// "42", typed a letter a frame; the second opens the lab door at x = 19 and keeps it open (FactoryConsoleDoor 1).
	/// </summary>
	static void BuildFactoryVent()
	{
		Room(new Vector3(0, 1, 0));
		GameObject vent = Obj("Vent", null, new Vector3(2.5f, 0.5f, 0));
		Box(vent, new Vector3(1.5f, 1, 2), true);
		var mover = vent.AddComponent<FactoryVentMoverScr>();
		mover.CameraAnchorObjt = Obj("Vent Camera Anchor", null, new Vector3(2.5f, 0.5f, 0));
		mover.InteractIcon = Obj("Vent Icon", null, new Vector3(2.5f, 1.5f, 0), vent);
		mover.MovingTime = 2;
		mover.EndPos = new Vector2(14, 1);
		mover.Poosers = new[] { new Vector3(2.5f, 0.5f, 0), new Vector3(2.5f, 4, 0), new Vector3(13, 4, 0), new Vector3(14, 1, 0) }
			.Select((at, i) => Obj("Vent Point " + i, null, at).transform).ToArray();
		mover.UsingSound = mover.ExittingSound = mover.SpinSound = Silence;
		mover.ClankSounds = new[] { Silence };
		mover.MinClankTime = 0.3f;
		mover.MaxClankTime = 0.6f;

		GameObject door = Obj("Lab Door", null, new Vector3(19, 1, 0));
		Box(door, new Vector3(2, 2, 2), true).enabled = false;
		door.AddComponent<AudioSource>();
		var lab = door.AddComponent<LabDoorsScr>();
		lab.Bulb = Obj("Door Bulb", null, new Vector3(19, 2.5f, 0), door).AddComponent<tk2dSprite>();
		lab.RedColor = new Color(1, 0, 0, 1);
		lab.GreenColor = new Color(0, 1, 0, 1);
		lab.DoorPref = "FactoryConsoleDoor";
		lab.OpeningSound = lab.ClosingSound = Silence;
		lab.Anims = new[] { "Lab Door Closed", "Lab Door Opening", "Lab Door Open", "Lab Door Closing" }.Select(n => new StringsBuilder(n, n)).ToList();
		Animated(door, Library(lab.Anims.Select(a => a.Text), tk2dSpriteAnimationClip.WrapMode.Once));

		GameObject console = Obj("Door Console", null, new Vector3(15.5f, 0.5f, 0));
		Box(console, new Vector3(1.5f, 1, 2), true);
		var styles = console.AddComponent<FactoryDoorConsoleScr>();
		styles.Letters = styles.Letters2 = styles.Letters3 = new GUIStyle();
		var keys = console.AddComponent<FactorySecondConsoleScr>();
		keys.OpenManager = Obj("Door Opened");
		keys.OpenManager.SetActive(false);
		keys.ActionIcon = Obj("Console Icon", null, new Vector3(15.5f, 1.5f, 0), console);
		keys.DoorPref = lab.DoorPref;
		keys.Door = door;
		keys.Passwords = new[] { "ab", "42" };
		keys.CorrectPasswords = new bool[2];
		keys.BootingSound = keys.CorrectEnterSound = keys.IncorrectEnterSound = Silence;
		keys.KeysSound = new[] { Silence };
		keys.Letters4 = new GUIStyle();
		keys.OffsetY = 10;
		keys.Rects = keys.Passwords.Select(w => new RectListBuilder { RectsList = w.Select((c, i) => new BaseRectsBuilder { IndiRects = new Rect(900 + 60 * i, 700, 0, 0) }).ToList() }).ToList();
		keys.ConsoleSkin = new GUISkin { customStyles = new[] { new GUIStyle { name = "Filter" } } };
		keys.ConsoleSkin.customStyles[0].normal.background = Blank;
		keys.HeaderRect = new Rect(1024, 300, 0, 0);
		keys.SubRect = new Rect(1024, 400, 0, 0);
		keys.LowerRect = new Rect(1024, 1000, 0, 0);
	}
}
