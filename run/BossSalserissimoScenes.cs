// J30 Salserissimo: the start's scene of his lair, with only the objects and inspector values its scripts read.
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	public const string Salserissimo = "Salserissimo Lair";

	static string SalserissimoWatch()
	{
		GameObject found = GameObject.Find("Salserissimo Manager");
		var manager = found != null ? found.GetComponent<SalserissimoManagerScr>() : null;
		if (manager == null) return null;
		string fight = manager.CurrNonCombatState == SalserissimoManagerScr.NonCombatStates.Done ? ", fight " + manager.OverCombatState : "";
		return "salserissimo " + manager.CurrNonCombatState + fight + ", HP " + manager.SalserissimoHealth;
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

	/// <summary>
	/// Salserissimo's lair: he stands in the salsa at x 4 behind the talk trigger, Elizabeth's lines around him follow
	/// the fight. Talking (joystick button 2 at him) gives his first words, then asks for salsa; a salsa in the
	/// inventory is handed over and eaten: the wrong one (not the Terrible Salsa, item 57) gets a complaint, his own
	/// makes him sink while the gate closes behind the player; then the lava rises to level 1 and the fight begins.
	/// </summary>
	static void BuildSalserissimo()
	{
		ScenePlayerSpawner spawner = Room(new Vector3(-8, 1, 0));
		Character_Follow camera = GameObject.Find("Main Camera").GetComponent<Character_Follow>();

		GameObject go = Obj("Salserissimo Manager", null, new Vector3(4, 1, 0));
		Talker(go).BounceTime = 0.3f;
		var manager = go.AddComponent<SalserissimoManagerScr>();
		var countdown = go.AddComponent<SalserissimoCountdownScr>();
		countdown.enabled = false;
		countdown.Styler = new GUIStyle();
		// his body before the fight: idle [1], eating [2], after eating [3], sinking [4]; the rest are the fight's
		manager.Anims.AddRange(Enumerable.Range(0, 25).Select(i => new StringsBuilder("Anim " + i, "Salserissimo Clip " + i)));
		manager.StartSalserissimo = Salsero("Start Salserissimo", new Vector3(4, 1, 0), manager.Anims.Select(a => a.Text).ToArray());
		manager.StartSalserissimo.GetComponent<tk2dSpriteAnimator>().Library.clips[1].wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		manager.StartSalserissimo.GetComponent<tk2dSpriteAnimator>().Library.clips[4].wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		manager.StartSmoker = Obj("Start Smoke");
		manager.StartSmoker.SetActive(false);
		manager.SideSalserissimo = Salsero("Side Salserissimo", new Vector3(8, -3, 0), "Side", "Appendage Damage", "Appendage Idle");
		manager.SideSalserissimo.tag = "Enemy";
		Box(manager.SideSalserissimo, new Vector3(1, 3, 2), false).enabled = false;
		manager.BackSalserissimo = Salsero("Back Salserissimo", new Vector3(0, -4, 0), "Back");
		for (int i = 0; i < 3; i++) Box(manager.BackSalserissimo, new Vector3(2, 2, 2), true).enabled = false;
		manager.SalserissimoTail = Salsero("Salserissimo Tail", new Vector3(-8, -3, 0), "Tail");
		// the tail's thrust tosses the player
		Box(manager.SalserissimoTail, new Vector3(0.6f, 3, 2), true).enabled = false;
		var lash = manager.SalserissimoTail.AddComponent<SalseroTriggerTailScr>();
		lash.Manager = manager;
		lash.Damage = 2;
		lash.LaunchVect = new Vector3(1, 1, 0);
		lash.LaunchForce = 4;
		var back = manager.BackSalserissimo.AddComponent<BossHealthPointsScript>();
		back.Boss = BossHealthPointsScript.TypesOfBosses.ElFuegoDragon;
		back.BoomSound = back.AuxSound = Silence;
		var side = manager.SideSalserissimo.AddComponent<BossHealthPointsScript>();
		side.Boss = BossHealthPointsScript.TypesOfBosses.ElFuegoDragon;
		side.BoomSound = side.AuxSound = Silence;
		manager.AppendagesHealthScrs = new[] { back, side };
		manager.SalserissimoHealth = 30;
		// 0/1 camera (read at start), 7 sinking speed, 8 depth at which the fight starts, 9 wait before the lava
		// rises, 18 back counters, 24 spewing range
		manager.Values.AddRange(BossValues(Enumerable.Range(0, 65).Select(i => 1f).ToArray()));
		manager.Values[7].ParamValue = 2;
		manager.Values[8].ParamValue = -2;
		manager.Values[9].ParamValue = 1;
		manager.Sounds.AddRange(Enumerable.Range(0, 22).Select(i => new AudioClipsBuilder { ClipName = "Sound " + i, Clip = Silence }));
		manager.DebrisShootingOffsets.AddRange(BossValues(0, 0, 0, 0, 0, 0));
		Serialized(manager, "PrefList", new[] { "SalserissimoTalked", "SalserissimoAteHisSalsa", "SalserissimoAteOtherSalsa" }.Select(p => new StringsBuilder(p, p)).ToList());
		string[][] lines =
		{
			new[] { "Who dares wake Salserissimo?" },
			new[] { "Bring me salsa, little one." },
			new[] { "Salsa! Give it here!" },
			new[] { "Bah! Not the salsa I crave." },
			new[] { "..." },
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
		manager.DebrisPrefab = Fab("Salsero Debris");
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
		manager.WinLeftMeausreObjt = Obj("Win Left Measure");
		manager.WinRightBlocker = Obj("Win Right Blocker");
		manager.FinalConvoMeasureObjt = Obj("Final Convo Measure");
		manager.FrontSmokeManager = Obj("Front Smoke");
		manager.BackSmokeManager = Obj("Back Smoke");
		manager.ElTerryble = Obj("El Terryble");
		manager.EscapingFabObjt = Obj("Escaping");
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

		Serialized(manager, "MusicBoxObjt", BossMusicBox());
		Serialized(manager, "OtherBoxObjt", Obj("Other Box"));
		GameObject door = Obj("Enter Door");
		door.SetActive(false);
		door.AddComponent<SalserisimoEnterDoorScr>();
		Serialized(manager, "EnterDoorObjt", door);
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

		spawner.SpawnPosition6 = new Vector3(-8, 1, 0);
	}
}
