// J39 level puzzles, last part, a scene each: the relic portrait ("Relic Portrait"), the dark maze with candles ("Dark
// Candles Maze"), the mirrors room ("Mirrors Room"), the tree switches and their big elevator ("Tree Switches"); only
// the objects and inspector values their scripts read.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string RelicPortrait = "Relic Portrait", DarkMaze = "Dark Candles Maze", MirrorsRoom = "Mirrors Room", TreeSwitches = "Tree Switches";

	/// <summary>The relics as PortraitManagerScript keys them (item id, the portrait's slot), left to right as they lie.</summary>
	static readonly (int id, string name)[] Relics = { (39, "Helmet"), (38, "Amulet"), (37, "Ring"), (40, "Hilt") };

	static void RegisterPuzzle2Scenes()
	{
		Host.RegisterScene(RelicPortrait, BuildRelicPortrait);
		Host.RegisterScene(DarkMaze, BuildDarkMaze);
		Host.RegisterScene(MirrorsRoom, BuildMirrorsRoom);
		Host.RegisterScene(TreeSwitches, BuildTreeSwitches);
		Watches.Add(() => Object.FindObjectOfType<MirrorsRoomManagerScr>() is MirrorsRoomManagerScr m
			? "mirrors room " + m.CurrState + ", doppel " + m.DoppelScr?.CurrState + ", lamps " + string.Join(",", m.LampObjts.Select(l => l.GetComponent<GhostLampScript>().CurrLampState))
				+ (m.NegaKids[0] != null && m.NegaKids[0].activeSelf ? ", nega kid at x " + Mathf.Round(m.NegaKids[0].transform.position.x) + (m.NegaKids[0].GetComponent<EnemyHealthPointsScript>().InCombat ? " fighting" : "") : "")
				+ (m.LaughObject.activeSelf ? ", laughing" : "") : null);
		Watches.Add(() => Object.FindObjectOfType<MirrorRoomGatesScr>() is MirrorRoomGatesScr g
			? "mirror gate " + g.CurrState + ", mirrors at x " + GameObject.Find("Left Mirror").transform.position.x + " and " + GameObject.Find("Right Mirror").transform.position.x
				+ ", " + (GameObject.Find("Right Mirror Camera").GetComponent<Camera>().enabled ? "right" : "left") + " camera"
				+ (GameObject.Find("Mirror Side Door") is GameObject door ? ", side door " + door.GetComponent<tk2dSprite>().color.a.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) : ", side door gone") : null);
		Watches.Add(() => GameObject.Find("Maze Lamp 1") != null
			? "maze lamps " + string.Join(",", new[] { "Maze Lamp 1", "Maze Lamp 2", "Candle Lamp" }.Select(n => GameObject.Find(n)?.GetComponent<GhostLampScript>().CurrLampState.ToString() ?? "-"))
				+ (GameObject.Find("Maze Darkness") != null ? ", dark" : ", lit")
				+ (GameObject.Find("Kidnap Zone")?.GetComponent<DarkDoorsMazeHandyRemover>() is DarkDoorsMazeHandyRemover k ? ", kidnap " + k.CurrState + ", eureka " + k.EurekaState : "")
				+ (GameObject.Find("Candle Platform")?.GetComponent<MovingPlatformScript>().Active == true ? ", candle platform moving" : "") : null);
		Watches.Add(() => Object.FindObjectOfType<TreeBigElevatorStarterScr>() is TreeBigElevatorStarterScr lever
			? "tree switches " + lever.SwitcherScr.CurrState + ", lever " + lever.CurrState + (lever.ActionIcon.activeSelf ? " (icon)" : "")
				+ ", elevator " + (lever.BigElev.GetComponent<MovingPlatformScript>().Active ? "rising" : "still at y " + Mathf.RoundToInt(lever.BigElev.transform.position.y)) : null);
		Watches.Add(() => GameObject.Find("Portrait")?.GetComponent<PortraitManagerScript>() is PortraitManagerScript p
			? "portrait " + p.CurrMode + (p.CurrMode == PortraitManagerScript.Modes.Offering ? " " + p.CurrSelec : "")
				+ ", placed " + string.Join(",", Relics.Where(r => GameObject.Find("Placed " + r.name) != null).Select(r => r.name))
				+ ", relics held " + (GameObject.FindWithTag("Player")?.GetComponent<PlayerInventory>() is PlayerInventory held ? Relics.Count(r => held.CheckIfInventoryContains(r.id)) : 0)
				+ (p.Transitioner.activeSelf ? ", passage open" : "") : null);
	}

	/// <summary>
	/// The portrait at x = -4 (PortraitManagerScript: a talk while the player has never held a relic; the offering screen,
	/// stick up/left/down/right for the helmet/amulet/ring/hilt slot, button 2 places the relic held, button 1 leaves;
	/// once all four are placed the portrait darkens and the passage behind it opens). The four relics lie at x = 3, 5, 7
	/// and 9 (RelicXPickUp, RelicXObject 1 until taken). Pref names are the scene's own: PortraitHelmet ... (1 placed),
	/// PortraitHadMemento, PortraitOver (darkened); T.BurDefeated 1 leaves the portrait as it was.
	/// </summary>
	static void BuildRelicPortrait()
	{
		Room(new Vector3(0, 1, 0));
		GameObject frame = Obj("Portrait", null, new Vector3(-4, 1.5f, 0));
		Box(frame, new Vector3(2, 3, 2), true);
		frame.AddComponent<tk2dSprite>();
		frame.AddComponent<AudioSource>();
		Talker(frame).BounceTime = 0.3f;
		frame.GetComponent<DialogScript>().Dialogs.Add(new DialogBuilder { Name = "Portrait", Line1 = "Four hollows wait in the frame.", Line2 = "Something is missing." });
		var portrait = frame.AddComponent<PortraitManagerScript>();
		portrait.T_BurPref = new PrefsBuilderScript("T.BurDefeated", 1);
		portrait.OverPref = "PortraitOver";
		portrait.HadMementoPref = "PortraitHadMemento";
		portrait.InteractingIcon = Obj("Portrait Icon", null, new Vector3(-4, 3.5f, 0), frame);
		portrait.Transitioner = Obj("Portrait Passage", null, new Vector3(-4, 1, 0));
		portrait.Transitioner.SetActive(false);
		portrait.AppearParticlerObjt = Obj("Relic Sparkles", null, new Vector3(-4, 1.5f, 0));
		portrait.AppearParticlerObjt.AddComponent<ParticleSystem>();
		portrait.WhiteFlashFab = Puff("White Flash");
		// [0] browse, [1] place, [3] appear, [4] darkened
		portrait.AuClips = Clips(5);
		portrait.Icons = Enumerable.Repeat(Blank, 9).ToArray();
		portrait.IconsRects = Enumerable.Range(0, 9).Select(i => new Rect(300 + 50 * i, 300, 48, 48)).ToArray();
		// [0] end, [1] start, [2] now, [3] progress; [4] a relic's appearing, [5] its white fading
		portrait.Values = Vals(0, 0, 0, 0, 0.5f, 0.5f);
		Vector3[] slots = { new Vector3(-4, 2.5f, 0), new Vector3(-4.7f, 1.5f, 0), new Vector3(-4, 0.5f, 0), new Vector3(-3.3f, 1.5f, 0) };
		for (int i = 0; i < Relics.Length; i++)
		{
			string name = Relics[i].name;
			GameObject placed = Obj("Placed " + name, null, slots[i], frame);
			placed.AddComponent<tk2dSprite>();
			placed.SetActive(false);
			tk2dSprite white = Obj("White " + name, null, slots[i], frame).AddComponent<tk2dSprite>();
			typeof(PortraitManagerScript).GetField(name + "Object").SetValue(portrait, placed);
			typeof(PortraitManagerScript).GetField(name + "White").SetValue(portrait, white);
			typeof(PortraitManagerScript).GetField(name + "Pref").SetValue(portrait, "Portrait" + name);

			GameObject relic = Obj(name, null, new Vector3(3 + 2 * i, 0.3f, 0));
			relic.AddComponent<tk2dSprite>();
			GameObject reach = Obj(name + " Pickup", null, new Vector3(3 + 2 * i, 0.5f, 0), relic);
			Box(reach, new Vector3(1, 1, 2), true);
			var pick = reach.AddComponent<SceneItemPickUp>();
			pick.SceneObject = relic;
			pick.PickUpPref = "Relic" + name + "PickUp";
			pick.ObjectPref = "Relic" + name + "Object";
			pick.Disappears = true;
			pick.ItemID = Relics[i].id;
			pick.ActionIcon = Obj(name + " Icon", null, new Vector3(3 + 2 * i, 1.5f, 0), relic);
			pick.PickUpSound = Silence;
		}
	}

	/// <summary>
	/// The dark maze with candles, x 4 to 14 (Maze Darkness: DeeperKindOfDark burns Mr Handy's candle, DarkFogManager's
	/// shrouds fade in while it burns; Kidnap Zone: DarkDoorsMazeHandyRemover takes a player without a lit candle, after
	/// 3 s of grace, back to x = 0 face down, lit or not). Bella's candle is given on arrival (call Mr Handy with button 4); the lamp
	/// hanging under the platform at x = -6 relights a burnt-out candle and smokes (CandlePlatScr then lets the platform
	/// rise); a lit candle lights the maze's lamps at x = 6 and 10, and with both on DarknessKillerByCandles clears the
	/// dark. The chest at x = 12 (DarkMazeChest: 1 closed, 0 opened) is the maze's loot: opened, the eureka sounds (on the
	/// Secondary Au Source); a maze looted before stays spent.
	/// </summary>
	static void BuildDarkMaze()
	{
		Room(new Vector3(0, 1, 0));
		GameObject gift = Obj("Bella's Candle", null, new Vector3(0, 1, 0));
		Box(gift, new Vector3(1, 2, 2), true);
		gift.AddComponent<PrefOnTriggerCollisionSetter>().ListOfPref.Add(new PrefsBuilderScript("CanUseMrHandy", 1));
		GameObject man = GameObject.Find("Mr Handy Manager");
		var manager = man.AddComponent<MrHandyManagerScript>();
		manager.AuClips = Clips(2);
		manager.MrHandy = HandyHand("Mr Handy", new Vector3(0, 1.2f, 0), man).gameObject;

		MovingPlatformScript lift = Platform("Candle Platform", new Vector3(-6, 2.5f, 0), MovingPlatformScript.TypeOfPlatform.Vertical, 2.5f, 5, 1);
		GhostLampScript candle = Lamp("Candle Lamp", new Vector3(-6, 1.1f, 0), GhostLampScript.LampStates.On, lift.gameObject);
		lift.gameObject.AddComponent<CandlePlatScr>();

		var killer = Obj("Darkness Killer").AddComponent<DarknessKillerByCandles>();
		killer.Lamps = new[] { Lamp("Maze Lamp 1", new Vector3(6, 1, 0), GhostLampScript.LampStates.Off, null), Lamp("Maze Lamp 2", new Vector3(10, 1, 0), GhostLampScript.LampStates.Off, null) };
		GameObject dark = Obj("Maze Darkness", null, new Vector3(9, 1.5f, 0));
		Box(dark, new Vector3(10, 4, 2), true);
		dark.AddComponent<DeeperKindOfDark>().ConsumeRate = 10;

		GameObject shroud = Obj("Dark Shroud", "Silver Key");
		shroud.AddComponent<tk2dSprite>();
		shroud.AddComponent<MeshRenderer>();
		Box(shroud, new Vector3(4, 2, 0.1f), true);
		var drift = shroud.AddComponent<DarkShroudScr>();
		drift.OffsetFromCamera = 8;
		drift.FadeSpeed = 0.02f;
		var fog = Obj("Dark Fog").AddComponent<DarkFogManager>();
		fog.ShroudFabs.Add(Host.MakePrefab(shroud).transform);
		// [0] shrouds kept, [1]-[2] x and [3]-[4] y from the camera, [5]-[8] scale x and y, [9]-[10] alpha, [11] z step, [12]-[13] speed
		fog.Values = Vals(3, -6, 6, -2, 2, 1, 2, 1, 2, 0.3f, 0.6f, 0, 0.5f, 1.5f);
		fog.AudioObjt = Obj("Fog Sound");
		fog.AudioObjt.AddComponent<AudioSource>().clip = Silence;
		fog.VolLerpSpeed = 0.1f;

		GameObject zone = Obj("Kidnap Zone", null, new Vector3(9, 1.5f, 0));
		Box(zone, new Vector3(10, 4, 2), true);
		var remover = zone.AddComponent<DarkDoorsMazeHandyRemover>();
		remover.KidnapGhosts = new[] { Obj("Kidnap Ghost 1"), Obj("Kidnap Ghost 2") };
		foreach (GameObject ghost in remover.KidnapGhosts) ghost.SetActive(false);
		remover.KidnapPos = new Vector2(0, 1);
		remover.Filtert = Blank;
		remover.Colort = new Color(0, 0, 0, 0);
		// [0] end, [1] start, [2] now; [3] black held 1 s, [4] ghosts' reach, [5]-[8] their offsets and jitter, [9] fade a second
		remover.Values = Vals(0, 0, 0, 1, 3, 1, 0.2f, 0.5f, 0.2f, 2);
		killer.DarknessObjects = new[] { dark, fog.gameObject };

		remover.Chests.Add(Chest("Maze Chest", 12, "DarkMazeChest"));
		// where the eureka sounds
		Obj("Secondary Au Source").AddComponent<AudioSource>();
	}

	/// <summary>A ghost lamp: a trigger Mr Handy's candle trades fire with, its flame and smoke.</summary>
	static GhostLampScript Lamp(string name, Vector3 at, GhostLampScript.LampStates state, GameObject parent)
	{
		GameObject go = Obj(name, null, at, parent);
		Box(go, new Vector3(1, 3, 2), true);
		go.AddComponent<AudioSource>();
		var lamp = go.AddComponent<GhostLampScript>();
		lamp.CurrLampState = state;
		lamp.FireObjt = Obj(name + " Fire", null, at + Vector3.up * 0.5f, go);
		lamp.SmokeParticles = Obj(name + " Smoke", null, at + Vector3.up * 0.5f, go).AddComponent<ParticleSystem>();
		lamp.LittingSound = Silence;
		return lamp;
	}

	/// <summary>
	/// The mirrors room: past x = 2 the player's tinted doppel fades in and trails behind until x = 8 (MirrorsRoomIntroDoppelManagerScr);
	/// the room (MirrorsRoomManagerScr) then waits for Mr Handy's lit candle (the lamp at x = -3 relights it; Bella's
	/// candle is given on arrival) and the dark over x 4 to 24 burns it. Its two lamps at x = 10 and 18 are safe ground while lit;
	/// each one smoked by a burnt-out candle (which it relights) lets a nega kid fade in between them once the player is away
	/// from a lit lamp, to chase and fight; with both smoked the room laughs and is cleared (MirrorsRoomCleared). Landing on
	/// the switch at x = 25 raises the gate at x = 27 (MirrorsRoomGate keeps it up). The mirrors ride the hallway's points as the player moves
	/// (MirrorsPosManagerScr), the left or right mirror camera is on by the side of x = 14 (MirrorCamerasHandler), and once
	/// the room is cleared the side door at x = -8 fades away on the next visit (AfterMirrorsRoomFaderScr, MirrorsSideDoorFaded).
	/// </summary>
	static void BuildMirrorsRoom()
	{
		Room(new Vector3(0, 1, 0));
		SilentBeat();
		GameObject gift = Obj("Bella's Candle", null, new Vector3(0, 1, 0));
		Box(gift, new Vector3(1, 2, 2), true);
		gift.AddComponent<PrefOnTriggerCollisionSetter>().ListOfPref.Add(new PrefsBuilderScript("CanUseMrHandy", 1));
		GameObject man = GameObject.Find("Mr Handy Manager");
		var handy = man.AddComponent<MrHandyManagerScript>();
		handy.AuClips = Clips(2);
		handy.MrHandy = HandyHand("Mr Handy", new Vector3(0, 1.2f, 0), man).gameObject;
		handy.MrHandy.GetComponent<MrHandyCharacterScript>().ConsumeRate = 25;
		Lamp("Entrance Lamp", new Vector3(-3, 1, 0), GhostLampScript.LampStates.On, null);
		GameObject dark = Obj("Mirrors Darkness", null, new Vector3(14, 1.5f, 0));
		Box(dark, new Vector3(20, 4, 2), true);
		dark.AddComponent<DeeperKindOfDark>().ConsumeRate = 25;

		var room = Obj("Mirrors Room Manager").AddComponent<MirrorsRoomManagerScr>();
		room.LampObjts = new[] { Lamp("Mirror Lamp 1", new Vector3(10, 1, 0), GhostLampScript.LampStates.On, null).gameObject, Lamp("Mirror Lamp 2", new Vector3(18, 1, 0), GhostLampScript.LampStates.On, null).gameObject };
		room.LaughObject = Obj("Mirror Laugh");
		room.LaughObject.AddComponent<AudioSource>().clip = Silence;
		room.LaughObject.SetActive(false);
		room.ClearedRoomPrefs = new[] { new PrefsBuilderScript("MirrorsRoomCleared", 1) };
		room.NegaColor = new Color(0.2f, 0.2f, 0.3f, 1);
		// [0] end, [1] start, [2] length of the wait before a kid; [3] a lit lamp's half reach; [4] fade smoothing, [5] its speed; [6] a kid's alpha
		room.Values = Vals(0, 0, 2, 2, 0.1f, 0, 0.8f);
		EnemyHealthPointsScript kid = Foe("Nega Kid", EnemyHealthPointsScript.TypesOfEnemies.Aminowanas, new Vector3(14, 0.5f, 0), 4);
		kid.CanChase = true;
		kid.DistanceDiff = 6;
		kid.HeighDiff = 1;
		kid.ChaseSpeed = 1.5f;
		kid.RowDistance = 2;
		kid.gameObject.AddComponent<NpcConversationScript>().TalkIcon = Obj("Nega Kid Talk Icon", null, new Vector3(14, 1.5f, 0), kid.gameObject);
		room.NegaKids = new[] { kid.gameObject };

		GameObject doppelRun = Obj("Doppel Intro");
		doppelRun.SetActive(false);
		var doppel = doppelRun.AddComponent<MirrorsRoomIntroDoppelManagerScr>();
		doppel.OverManagerScr = room;
		doppel.DoppelKid = Obj("Doppel Kid", null, new Vector3(0, 1, 0));
		doppel.DoppelKid.AddComponent<tk2dSprite>();
		doppel.DoppelColors = new[] { new Color(0.6f, 0.6f, 1, 1), new Color(1, 0.6f, 0.6f, 1) };
		// [3]-[4] seconds between tints, [6]-[7] a tint's blend, [8] most alpha, [9] alpha blend, [11]-[12] x behind,
		// [13] height lost, [14] z, [15] x it starts at, [16] x it ends at, [18] smoothing, [19]-[20] seconds between poses
		doppel.Values = Vals(0, 0, 0, 0.5f, 1, 0.3f, 0.3f, 0.6f, 0.5f, 0.3f, 0, 1, 2, 0.5f, 0.1f, 2, 8, 0, 0.1f, 0.1f, 0.3f);
		room.DoppelObjt = doppelRun;

		var mirrors = Obj("Mirrors", null, new Vector3(0, 3, 0)).AddComponent<MirrorsPosManagerScr>();
		mirrors.LeftMirror = Obj("Left Mirror", null, new Vector3(-6, 5, 0));
		mirrors.RightMirror = Obj("Right Mirror", null, new Vector3(6, 5, 0));
		mirrors.UpHallwayPos = new[] { new Vector2(-6, 5), new Vector2(6, 5) };
		mirrors.DownHallwayPos = new[] { new Vector2(-6, 1), new Vector2(6, 1), new Vector2(18, 1), new Vector2(30, 1) };
		var cameras = Obj("Mirror Cameras", null, new Vector3(14, 1, 0)).AddComponent<MirrorCamerasHandler>();
		cameras.LowValue = -2;
		cameras.HiValue = -1;
		cameras.LeftCamera = Obj("Left Mirror Camera", null, new Vector3(-6, 1, -5)).AddComponent<Camera>();
		cameras.RightCamera = Obj("Right Mirror Camera", null, new Vector3(18, 1, -5)).AddComponent<Camera>();

		GameObject gate = Obj("Mirror Gate", null, new Vector3(27, 1.5f, 0));
		Box(gate, new Vector3(1, 3, 2), false);
		var rise = gate.AddComponent<MirrorRoomGatesScr>();
		rise.GatePref = new PrefsBuilderScript("MirrorsRoomGate", 1);
		rise.Spped = 3;
		GameObject press = FloorSwitch("Mirror Gate Switch", 25);
		var gateSwitch = press.AddComponent<MirrorRoomGatesSwitchScr>();
		Serialized(gateSwitch, "GateScr", rise);
		gateSwitch.UseableSprite = "Mirror switch 1";
		gateSwitch.PressedSprite = "Mirror switch 2";

		GameObject door = Obj("Mirror Side Door", null, new Vector3(-8, 1, 0));
		Box(door, new Vector3(1, 2, 2), true);
		door.AddComponent<tk2dSprite>();
		var side = door.AddComponent<CastleSideDoorScr>();
		side.ActionIcon = Obj("Side Door Icon", null, new Vector3(-8, 2.5f, 0), door);
		side.TargetPosition = new Vector2(20, 1);
		side.BlackFilter = Blank;
		side.FadeFraction = 2;
		side.WaitTimeFade = 0.5f;
		// its Awake reads the values: the fader is made inactive and switched on once they are in
		GameObject fades = Obj("Side Door Fader");
		fades.SetActive(false);
		var fader = fades.AddComponent<AfterMirrorsRoomFaderScr>();
		fader.ClearedRoomPref = room.ClearedRoomPrefs[0];
		fader.FadedDoorPref = new PrefsBuilderScript("MirrorsSideDoorFaded", 1);
		fader.DoorObjt = door;
		// [0] fade start, [1] visit start, [2] now, [3] wait before fading, [4] smoothing, [5] its speed
		fader.Values = Vals(0, 0, 0, 1, 0.3f, 0);
		fades.SetActive(true);
	}

	/// <summary>
	/// The tree switches: three at x = 4, 8 and 12, each a trigger that sets its pref (TreeSwitch1..3) as the player
	/// passes; with all three on, TreeSwitchesEventManagerScr stops the player for its talk and keeps it done
	/// (TreeSwitchesDone). Only then does the lever at x = -6 (TreeBigElevatorStarterScr) take a press: the big elevator
	/// under it, flush with the floor, rises with the player until TreeBigElevatorStopperScr locks it at y 5, where the
	/// player is taken out to the tree's top ("Forest Scene 9"), as the game's other rides end in a scene change.
	/// </summary>
	static void BuildTreeSwitches()
	{
		Room(new Vector3(0, 1, 0));
		var manager = Obj("Tree Switches Manager").AddComponent<TreeSwitchesEventManagerScr>();
		for (int i = 1; i <= 3; i++)
		{
			GameObject press = Obj("Tree Switch " + i, null, new Vector3(4 * i, 1, 0));
			Box(press, new Vector3(1, 2, 2), true);
			var pref = new PrefsBuilderScript("TreeSwitch" + i, 1);
			press.AddComponent<PrefOnTriggerCollisionSetter>().ListOfPref.Add(pref);
			manager.SwitchPrefs.Add(pref);
		}
		manager.DonePref = new PrefsBuilderScript("TreeSwitchesDone", 1);
		manager.DialogObjt = Obj("Tree Switches Dialog");
		Talker(manager.DialogObjt).BounceTime = 0.3f;
		manager.Dialogs.Add(Say("Masked Kid", "The tree is rumbling.", "The big elevator must be free now."));

		MovingPlatformScript elevator = Platform("Big Elevator", new Vector3(-6, -0.08f, 0), MovingPlatformScript.TypeOfPlatform.Vertical, -0.08f, 10, 1);
		elevator.Active = false;
		elevator.gameObject.AddComponent<PlatformScript>().enabled = false;
		GameObject lever = Obj("Elevator Lever", null, new Vector3(-6, 1, 0));
		Box(lever, new Vector3(2, 2, 2), true);
		var starter = lever.AddComponent<TreeBigElevatorStarterScr>();
		starter.ActionIcon = Obj("Lever Icon", null, new Vector3(-6, 2.5f, 0), lever);
		starter.ActionIcon.SetActive(false);
		starter.SwitcherScr = manager;
		starter.BigElev = elevator.gameObject;
		var stopper = Obj("Elevator Stopper").AddComponent<TreeBigElevatorStopperScr>();
		stopper.BigElevatorObjt = elevator.gameObject;
		stopper.TopY = 5;
		// the ride's top (its foot just under the player's head on the stopped elevator) leads out to the tree's top, whose
		// arrival gives the player back
		GameObject top = Obj("Elevator Top", null, new Vector3(-6, 6.6f, 0));
		Box(top, new Vector3(3, 1, 4), true);
		top.AddComponent<BoxSceneSwitcher>().NextScene = Forest9;
	}
}
