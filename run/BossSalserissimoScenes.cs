// J30 Salserissimo: the start's scene of his lair, with only the objects and inspector values its scripts read.
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	public const string Salserissimo = "Salserissimo Lair";
	/// <summary>Where the ghost leaves the player after the escape: SalseroFinalSceneManager's scene, named after it.</summary>
	public const string SalseroFinal = "Salsero Final Scene";

	static void RegisterSalserissimoScenes()
	{
		Host.RegisterScene(Salserissimo, BuildSalserissimo);
		Watches.Add(SalserissimoWatch);
		Host.RegisterScene(SalseroFinal, BuildSalseroFinal);
		Watches.Add(() => Object.FindObjectOfType<SalseroFinalSceneManager>() is SalseroFinalSceneManager final ? "salsero final " + final.CurrState : null);
	}

	/// <summary>His phase: before the fight, the fight's state with the active body's (its attack), inside him and how far.</summary>
	static string SalserissimoWatch()
	{
		GameObject found = GameObject.Find("Salserissimo Manager");
		var manager = found != null ? found.GetComponent<SalserissimoManagerScr>() : null;
		if (manager == null) return null;
		if (manager.CurrNonCombatState != SalserissimoManagerScr.NonCombatStates.Done)
		{
			var bag = GameObject.FindGameObjectWithTag("Player")?.GetComponent<PlayerInventory>();
			int salsa = bag != null ? bag.GetIdOfFirstType(ItemAspects.ItemType.Salsa) : 0;
			return "salserissimo " + manager.CurrNonCombatState + ", HP " + manager.SalserissimoHealth + (salsa > 0 ? ", the player holds the " + bag.ItemsDatabase.ItemsCompendium[salsa].ItemName : "");
		}
		string body = manager.OverCombatState switch
		{
			SalserissimoManagerScr.OverCombatStates.BackActive => " back " + manager.CurrBackState,
			SalserissimoManagerScr.OverCombatStates.SideActive => " side " + manager.CurrSideState,
			SalserissimoManagerScr.OverCombatStates.TailHitting => " tail " + manager.CurrTailState,
			_ => "",
		};
		string inside = manager.CurrInsideState != SalserissimoManagerScr.InsidesStates.Outside ? ", inside " + manager.CurrInsideState : "";
		if (manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.Enterable) inside += ", mouth open at x " + manager.BackSalserissimo.transform.position.x.ToString("0.0");
		return "salserissimo fight " + manager.OverCombatState + body + inside + ", damage level " + manager.FightDamageLevel + ", HP " + manager.SalserissimoHealth;
	}

	/// <summary>An inspector value of a field the script keeps private (serialized in the scene).</summary>
	static void Serialized(object script, string field, object value)
	{
		script.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, value);
	}

	static GameObject Salsero(string name, Vector3 position, params string[] clips)
	{
		GameObject go = Obj(name, null, position);
		go.AddComponent<AudioSource>();
		Animated(go, Library(clips, tk2dSpriteAnimationClip.WrapMode.Once));
		return go;
	}

	/// <summary>His clips that loop (idle, sinking, flaming, the dance moves, erupting, spewing, beaten); the others play once and hand on.</summary>
	static readonly int[] LoopedAnims = { 0, 1, 4, 6, 7, 8, 9, 14, 15, 21, 23 };

	/// <summary>One of his bodies, playing every clip of Anims.</summary>
	static GameObject Body(string name, Vector3 position, SalserissimoManagerScr manager)
	{
		GameObject go = Salsero(name, position, manager.Anims.Select(a => a.Text).ToArray());
		foreach (int i in LoopedAnims) go.GetComponent<tk2dSpriteAnimator>().Library.clips[i].wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		return go;
	}

	/// <summary>A piece of him: an enemy with the health the manager shares out.</summary>
	static BossHealthPointsScript Appendage(string name, Vector3 position, GameObject parent = null)
	{
		GameObject go = Obj(name, "Enemy", position, parent);
		if (parent != null) go.transform.localPosition = position;
		Animated(go, Library(new[] { "Appendage Idle", "Appendage Damage" }, tk2dSpriteAnimationClip.WrapMode.Once));
		var health = go.AddComponent<BossHealthPointsScript>();
		health.Boss = BossHealthPointsScript.TypesOfBosses.ElFuegoDragon;
		health.BoomSound = health.AuxSound = Silence;
		return health;
	}

	/// <summary>His erupted debris: it rises, then falls on the player's x and hurts (1) and tosses the player it meets.</summary>
	static Component Debris()
	{
		GameObject go = Obj("Salsero Debris", "Explosion");
		go.AddComponent<Rigidbody>().useGravity = false;
		Box(go, new Vector3(0.6f, 0.6f, 2), true).enabled = false;
		var debris = go.AddComponent<SalseroDebrisScr>();
		debris.Damage = 1;
		Serialized(debris, "Dusters", new GameObject[0]);
		// rise 0.5 to 0.8 s at 8, then fall within 1 of the player's x; toss 4; no life drops
		debris.Values.AddRange(BossValues(0.5f, 0.8f, 8, 1, 0.05f, 4, 0.5f, 0));
		return Host.MakePrefab(go).transform;
	}

	/// <summary>What the cauldron drops: an item (its id held) falling through into the salsa.</summary>
	static Component Drop(string name, int id)
	{
		GameObject go = Obj(name, "ForestLeaves");
		go.AddComponent<Rigidbody>();
		Box(go, new Vector3(0.4f, 0.4f, 1), true);
		go.AddComponent<ItemIdHolderScript>().ItemId = id;
		var drop = go.AddComponent<SalserissimoDropObjtScr>();
		drop.CurrState = SalserissimoDropObjtScr.DropperStates.Falling;
		drop.Cauldroner = true;
		Serialized(drop, "RottAnchor", go);
		Serialized(drop, "Timer", 1f);
		return Host.MakePrefab(go).transform;
	}

	/// <summary>Inside him: a room of its own far above the lair.</summary>
	const float InsideX = 40, InsideY = 40;

	/// <summary>
	/// His mouth, open once he has fallen: standing still in it, joystick button 2 goes in (SalserisimoEnterDoorScr),
	/// to the inside's first, second or third part as the fight has got on.
	/// </summary>
	static GameObject Swallow(SalserissimoManagerScr manager)
	{
		GameObject go = Obj("Enter Door", null, new Vector3(0, 0, 0), manager.BackSalserissimo);
		go.transform.localPosition = Vector3.zero;
		Box(go, new Vector3(2, 4, 2), true);
		var door = go.AddComponent<SalserisimoEnterDoorScr>();
		door.Manager = manager;
		door.ActionIcon = Obj("Enter Door Icon", null, new Vector3(0, 2.5f, 0), go);
		door.BlackFilter = Blank;
		door.FadeFraction = 10;
		door.WaitTimeFade = 0.3f;
		door.PreSpewTime = 0.5f;
		door.PushForce = 2;
		door.UpPushForce = 4;
		Vector2 room = new Vector2(InsideX - 4, InsideY + 1);
		door.TargetPositionsLevel1 = new[] { room };
		door.TargetPositionsLevel2 = new[] { room + new Vector2(1, 0), room + new Vector2(1, 0) };
		door.TargetPositionsLevel3 = new[] { room + new Vector2(2, 0), room + new Vector2(2, 0) };
		door.Backgrounds = Enumerable.Range(0, 5).Select(i => Obj("Inside Background " + i)).ToArray();
		door.NormalLights = door.InsideDryLights = door.InsideWetLights = door.EnableOnUse = new GameObject[0];
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// The inside: its floor, the appendage to strike (built with the others), and on the second visit the Puzzle
	/// Man, whose talk takes the player deeper.
	/// </summary>
	static void Inside(SalserissimoManagerScr manager, SalserisimoEnterDoorScr door)
	{
		Box(Obj("Inside Floor", null, new Vector3(InsideX, InsideY - 0.5f, 0)), new Vector3(16, 1, 4), false);
		GameObject go = Obj("Salsero Puzzleman", null, new Vector3(InsideX - 2, InsideY + 1, 0));
		Box(go, new Vector3(1, 2, 2), true);
		Talker(go).BounceTime = 0.3f;
		var puzzle = go.AddComponent<SalseroPuzzlemanScr>();
		puzzle.Manager = manager;
		puzzle.DoorManager = door;
		puzzle.AnchorObjt = Obj("Puzzle Anchor");
		puzzle.PuzzleMan = Obj("Puzzle Man", null, new Vector3(InsideX - 1, InsideY + 1, 0));
		tk2dSpriteAnimator appear = Animated(puzzle.PuzzleMan, Library(new[] { "Puzzle Appear", "Puzzle Idle" }, tk2dSpriteAnimationClip.WrapMode.Once));
		appear.Library.clips[1].wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		appear.Play("Puzzle Appear");
		puzzle.PuzzleMan.SetActive(false);
		puzzle.PuzzleAnims.Add(new StringsBuilder("Idle", "Puzzle Idle"));
		puzzle.Sounds.AddRange(Enumerable.Range(0, 2).Select(i => new AudioClipsBuilder { ClipName = "Sound " + i, Clip = Silence }));
		foreach (string line in new[] { "Psst. Over here.", "Deeper in is where he hurts.", "Go on, then." })
		{
			var chooser = new DialogPrefChooserScript();
			chooser.Dialogs.Add(new DialogBuilder { Name = "Puzzle Man", Line1 = line });
			puzzle.Dialogs.Add(chooser);
		}
		go.SetActive(false);
		door.PuzzleMan = go;
	}

	/// <summary>
	/// What the win sets going (the manager turns it on): the volcano's countdown, the killer salsa it sends rising,
	/// the Lava Stone he leaves, and the way out on the left, where the ghost takes the player to the final scene.
	/// </summary>
	static GameObject Escape()
	{
		GameObject go = Obj("Escaping");
		var countdown = go.AddComponent<CameraCountDownScr>();
		countdown.enabled = false;
		countdown.Styler = new GUIStyle();
		countdown.DrawRect = new Rect(900, 40, 200, 60);
		countdown.CamShakeCurve = new AnimationCurve();
		Obj("Killer Salsa", null, new Vector3(0, -6, 0), go).AddComponent<KillerSalsaScr>().RiseSpeed = 1;
		Loot("Lava Stone", "Key Item", -2, 47).transform.SetParent(go.transform, true);
		GameObject ghost = Obj("Taken By Ghost", null, new Vector3(-12, 1, 0), go);
		Box(ghost, new Vector3(1, 2, 2), true);
		ghost.AddComponent<SetTakenGhostTrigger>();
		BossDoor("Volcano Exit", new Vector3(-13, 1, 0), SalseroFinal, go);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Salserissimo's lair: he stands in the salsa at x 4 behind the talk trigger, Elizabeth's lines around him follow
	/// the fight. Talking (joystick button 2 at him) gives his first words, then asks for salsa; a salsa in the
	/// inventory is handed over and eaten: the wrong one (not the Terrible Salsa, item 57) gets a complaint, his own
	/// makes him sink while the gate closes behind the player; then the lava rises to level 1 and the fight begins.
	/// </summary>
	static void BuildSalserissimo()
	{
		ScenePlayerSpawner spawner = Room(new Vector3(-8, 1, 0));
		// the Puzzle Man comes with a white flash
		GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().WhiteFlashFab = Fab("White Flash");
		Character_Follow camera = GameObject.Find("Main Camera").GetComponent<Character_Follow>();

		GameObject go = Obj("Salserissimo Manager", null, new Vector3(4, 1, 0));
		Talker(go).BounceTime = 0.3f;
		var manager = go.AddComponent<SalserissimoManagerScr>();
		var countdown = go.AddComponent<SalserissimoCountdownScr>();
		countdown.enabled = false;
		countdown.Styler = new GUIStyle();
		countdown.TimerTime = 20;
		countdown.DrawRect = new Rect(900, 40, 200, 60);
		// his body before the fight: idle [1], eating [2], after eating [3], sinking [4]; the rest are the fight's
		manager.Anims.AddRange(Enumerable.Range(0, 25).Select(i => new StringsBuilder("Anim " + i, "Salserissimo Clip " + i)));
		manager.StartSalserissimo = Body("Start Salserissimo", new Vector3(4, 1, 0), manager);
		manager.StartSmoker = Obj("Start Smoke");
		manager.StartSmoker.SetActive(false);
		manager.SideSalserissimo = Body("Side Salserissimo", new Vector3(8, -3, 0), manager);
		manager.SideSalserissimo.tag = "Enemy";
		Box(manager.SideSalserissimo, new Vector3(1, 3, 2), false).enabled = false;
		// the back body plays every clip of Anims; its triggers: the vertical and the horizontal slash, then the mouth
		manager.BackSalserissimo = Body("Back Salserissimo", new Vector3(0, -4, 0), manager);
		Box(manager.BackSalserissimo, new Vector3(1.5f, 4, 2), true).enabled = false;
		Box(manager.BackSalserissimo, new Vector3(4, 1.5f, 2), true).center = new Vector3(1.5f, 0, 0);
		Box(manager.BackSalserissimo, new Vector3(4, 3, 2), true).center = new Vector3(0.5f, 0, 0);
		foreach (BoxCollider trigger in manager.BackSalserissimo.GetComponents<BoxCollider>()) trigger.enabled = false;
		Serialized(manager.BackSalserissimo.AddComponent<BackSalserissimoTriggerDetect>(), "Manager", manager);
		manager.BackSalserissimo.AddComponent<SalseroPosionScr>().enabled = false;
		manager.BackSalserissimo.AddComponent<SalseroBurntScr>().enabled = false;
		manager.SalserissimoTail = Salsero("Salserissimo Tail", new Vector3(-8, -3, 0), "Tail");
		// the tail's thrust tosses the player
		Box(manager.SalserissimoTail, new Vector3(0.6f, 3, 2), true).enabled = false;
		var lash = manager.SalserissimoTail.AddComponent<SalseroTriggerTailScr>();
		lash.Manager = manager;
		lash.Damage = 1;
		lash.LaunchVect = new Vector3(1, 1, 0);
		lash.LaunchForce = 4;
		// his appendages share one health: one on his back and one on his side (out of the sword's reach), and the
		// one inside him that the swallowed player strikes
		BossHealthPointsScript back = Appendage("Back Appendage", new Vector3(0, 1.5f, 0), manager.BackSalserissimo);
		BossHealthPointsScript side = Appendage("Side Appendage", new Vector3(0, 1, 0), manager.SideSalserissimo);
		BossHealthPointsScript inside = Appendage("Inside Appendage", new Vector3(InsideX + 4, InsideY + 0.75f, 0));
		Box(inside.gameObject, new Vector3(0.8f, 1.5f, 2), false);
		manager.AppendagesHealthScrs = new[] { back, side, inside };
		manager.SalserissimoHealth = 30;
		// 0/1 camera (read at start), 7 sinking speed, 8 depth at which the fight starts, 9 wait before the lava
		// rises, 18 back counters, 24 spewing range
		manager.Values.AddRange(BossValues(Enumerable.Range(0, 65).Select(i => 1f).ToArray()));
		manager.Values[7].ParamValue = 2;
		manager.Values[8].ParamValue = -2;
		manager.Values[9].ParamValue = 1;
		// 10 the back's top, 13 rising speed, 15 wait before an attack, 17 the depth the bodies hide at, 20/21 the
		// slashes' live frame, 22/23 their damage and push, 26-29 debris shots and their waits, 30/31 the dance
		// window in the track, 48 a pepper's heal, 49 the escape's countdown, 52/53 where he dances (under the
		// cauldron), 56-58 where he and the blocker stay at the end, 63 the defeat's deadline
		foreach ((int i, float v) in new (int, float)[]
		{
			(10, 1), (13, 4), (15, 2), (17, -4), (18, 3), (20, 2), (21, 2), (22, 1), (23, 4), (26, 1), (27, 2), (28, 0.4f),
			(29, 0.6f), (30, 5), (31, 15), (36, -1), (37, 0), (38, 2.5f), (39, 8), (40, 1), (41, 2), (48, 5), (49, 90),
			(52, 1), (53, 3), (54, 0.2f), (55, 0.5f), (56, 3), (57, 8), (58, 1), (63, 8),
		}) manager.Values[i].ParamValue = v;
		manager.Sounds.AddRange(Enumerable.Range(0, 22).Select(i => new AudioClipsBuilder { ClipName = "Sound " + i, Clip = Silence }));
		// shots and the spat-out player leave his mouth 1 above the back
		manager.DebrisShootingOffsets.AddRange(BossValues(1, 0, 0, 0, 0, 0));
		Serialized(manager, "PrefList", new[] { "SalserissimoTalked", "SalserissimoAteHisSalsa", "SalserissimoAteOtherSalsa" }.Select(p => new StringsBuilder(p, p)).ToList());
		string[][] lines =
		{
			new[] { "Who dares wake Salserissimo?" },
			new[] { "Bring me salsa, little one." },
			new[] { "Salsa! Give it here!" },
			new[] { "Bah! Not the salsa I crave." },
			new[] { "Enough... the salsa is yours." },
			new[] { "Now you burn!" },
		};
		foreach (string[] line in lines)
		{
			var chooser = new DialogPrefChooserScript();
			chooser.Dialogs.Add(new DialogBuilder { Name = "Salserissimo", Line1 = line[0] });
			manager.Dialogs.Add(chooser);
		}
		manager.IdOfWant = 57;
		manager.TitleObjt = Obj("Salserissimo Title");
		manager.StartBlocker = Obj("Start Blocker");
		manager.SinkingAnchor = Obj("Sinking Anchor", null, new Vector3(4, -1, 0));
		manager.BackTrackingObjt = Obj("Back Tracking");
		manager.ArenaCenterObjt = Obj("Arena Center", null, new Vector3(2, 0, 0));
		manager.FinalTurnOff = Obj("Final Turn Off");
		manager.BackSpewParticles = Obj("Back Spew").AddComponent<ParticleSystem>();
		manager.DebrisPrefab = Debris();
		manager.DebrisParticles = Puff("Debris Puff");
		manager.LifeDebriDrop = Fab("Life Debris");
		manager.SideParticlesObjt = Obj("Side Particles");
		manager.SideParticlesObjt.AddComponent<ParticleSystem>();
		manager.VerticalShine = Obj("Vertical Shine");
		manager.HorizontalShine = Obj("Horizontal Shine");
		manager.ConveyorBeltObjt = Obj("Conveyor Belt", null, new Vector3(2, -2, 0));
		Box(manager.ConveyorBeltObjt, new Vector3(6, 0.2f, 2), false);
		manager.ConveyorBeltObjt.AddComponent<PlatformScript>();
		manager.SmokedParticler = Obj("Smoked");
		manager.DeathBooms = Puff("Death Boom");
		// beaten, he lowers the salsa once the player is back at the gate, and talks there
		manager.WinLeftMeausreObjt = Obj("Win Left Measure", null, new Vector3(-1, 0, 0));
		manager.WinRightBlocker = Obj("Win Right Blocker");
		manager.FinalConvoMeasureObjt = Obj("Final Convo Measure", null, new Vector3(-0.5f, 0, 0));
		manager.FrontSmokeManager = Obj("Front Smoke Manager");
		manager.BackSmokeManager = Obj("Back Smoke Manager");
		manager.FrontSmokeManager.SetActive(false);
		manager.BackSmokeManager.SetActive(false);
		manager.ElTerryble = Obj("El Terryble");
		manager.ElTerryble.SetActive(false);
		manager.EscapingFabObjt = Escape();
		manager.VictoryIntro = manager.VictoryLoop = Silence;

		// the gate behind the player closes as he sinks
		GameObject gate = Obj("Salsero Gate", null, new Vector3(-4, 6, 0));
		Box(gate, new Vector3(1, 6, 4), false);
		manager.GateScr = gate.AddComponent<SalseroGateScr>();
		manager.GateScr.Speed = 6;
		manager.GateScr.MinPosY = 3;
		manager.GateScr.MaxPosY = 9;
		manager.GateScr.Dusters = new tk2dSpriteAnimator[0];

		// the salsa's level: level 0 at y -3, level 1 at y -1
		var lava = Obj("Local Lava Manager").AddComponent<LocalLavaManager>();
		lava.LavaObject = Obj("Salsa Lava", null, new Vector3(2, -3, 0));
		lava.SalsaLevels.AddRange(BossValues(-3, -1, 1));
		lava.Platforms = new GameObject[0];
		lava.Vals.AddRange(BossValues(Enumerable.Range(0, 20).Select(i => 1f).ToArray()));
		lava.SoundClips.AddRange(Enumerable.Range(0, 6).Select(i => new AudioClipsBuilder { ClipName = "Sound " + i, Clip = Silence }));
		lava.ShakeCurve = new AnimationCurve();
		lava.DownerSwitch = Obj("Down Switch", null, new Vector3(-20, 0, 0));
		lava.UpperSwitch = Obj("Up Switch", null, new Vector3(-22, 0, 0));
		foreach (GameObject lever in new[] { lava.DownerSwitch, lava.UpperSwitch })
		{
			Box(lever, new Vector3(1, 1, 1), true);
			Box(lever, new Vector3(0.5f, 0.5f, 0.5f), true);
			lever.AddComponent<tk2dSprite>();
		}

		// his dance comes with the track's bar from 5 s to 15 s
		GameObject music = BossMusicBox();
		music.GetComponent<AudioSource>().clip = Host.SilentClip(20);
		Serialized(manager, "MusicBoxObjt", music);
		GameObject otherMusic = Obj("Other Box");
		otherMusic.SetActive(false);
		Serialized(manager, "OtherBoxObjt", otherMusic);
		GameObject door = Swallow(manager);
		Serialized(manager, "EnterDoorObjt", door);
		Inside(manager, door.GetComponent<SalserisimoEnterDoorScr>());
		// the cauldron above where he dances drops a Salsero Bomb now and then
		var cauldron = Obj("Salsero Cauldron", null, new Vector3(2, 8, 0)).AddComponent<SalserissimoSwitchesSpwnScr>();
		cauldron.Objects = new Component[] { Drop("Salsero Bomb", 54) };
		cauldron.WaitTime = 1.5f;
		cauldron.SpawnPoint = new Vector3(2, 8, 0);
		Serialized(manager, "LavaManager", lava);
		var strings = Obj("Strings Spawner").AddComponent<SalserissimoStringsScr>();
		strings.ShortString = Fab("Short String");
		strings.LongString = Fab("Long String");
		Serialized(manager, "StringsSpawner", strings);
		Serialized(manager, "CameraMan", camera);

		// talking to him: the trigger in front of him with its icon
		GameObject talk = Obj("Salserissimo Talk", null, new Vector3(2.5f, 1, 0));
		Box(talk, new Vector3(2, 2, 2), true);
		var talker = talk.AddComponent<SalserissimoTalkerScr>();
		talker.Manager = manager;
		talker.TalkIcon = Obj("Salserissimo Talk Icon", null, new Vector3(2.5f, 2.5f, 0));

		// Elizabeth's lines before, during and after the fight
		var eli = Obj("Salsero Eli Dialogs").AddComponent<SalseroEliDialogsManagerScr>();
		eli.FightPref = new PrefsBuilderScript("SalserissimoDefeated", 1);
		eli.ManagerScr = manager;
		eli.PreFight = Obj("Eli Pre Fight");
		eli.DuringFight = Obj("Eli During Fight");
		eli.PostFight = Obj("Eli Post Fight");

		// his own salsa, the Terrible Salsa (item 57), on the floor behind the arrival: walking over it picks it up
		Loot("Terrible Salsa", "Key Item", -10, 57);

		spawner.SpawnPosition6 = new Vector3(-8, 1, 0);
	}

	/// <summary>
	/// After the escape the ghost leaves the player face down here (TakenByGhost): white, then a jump and a landing
	/// start the talk with the shrunken Salserissimo; he is gone, the Lava Stone is handed over (SalseroLeftDefeated
	/// and the castle's night are set), the villagers talk, and the door on the right goes back to the castle.
	/// </summary>
	static void BuildSalseroFinal()
	{
		// the cutscene reads the ghost's pref before the spawner clears it
		GameObject go = Obj("Salsero Final Scene Manager", null, new Vector3(2, 1, 0));
		Talker(go).BounceTime = 0.3f;
		var final = go.AddComponent<SalseroFinalSceneManager>();
		final.Salserissimo = Obj("Little Salserissimo", null, new Vector3(3, 0.5f, 0));
		Animated(final.Salserissimo, Library(new[] { "Back Back" }, tk2dSpriteAnimationClip.WrapMode.Loop));
		final.CutSceneAnchor = Obj("Cut Scene Anchor");
		final.VillagersObjt = Obj("Villagers", null, new Vector3(8, 1, 0));
		final.VillagersObjt.SetActive(false);
		final.Filter = Blank;
		final.FadeSpeed = 2;
		final.WhiteTime = 1;
		final.CutSceneSizer = 4;
		final.CutSceneHeigh = 1;
		string[][] lines =
		{
			new[] { "Salserissimo", "You beat me, little one. Keep the stone." },
			new[] { "Villager", "The volcano is quiet again!" },
			new[] { "Villager", "Go rest at the castle." },
		};
		foreach (string[] line in lines)
		{
			var chooser = new DialogPrefChooserScript();
			chooser.Dialogs.Add(new DialogBuilder { Name = line[0], Line1 = line[1] });
			final.Dialogs.Add(chooser);
		}
		// the stone the player threw down when landing
		Obj("Lava Stone Throw(Clone)", null, new Vector3(1, 0.2f, 0));

		ScenePlayerSpawner spawner = Room(new Vector3(-4, 1, 0));
		spawner.PlantingSpawn = new Vector3(0, 1, 0);
		BossDoor("Castle Door", new Vector3(10, 1, 0), Play);
	}
}
