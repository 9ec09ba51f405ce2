// The start's scenes for J23 enemies act: the enemy types the first enemies room leaves out, each as its code reads it.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>J23: named after the job, as the first enemies room.</summary>
	public const string EnemiesRoom2 = "Enemies Room 2", EnemiesRoom3 = "Enemies Room 3";

	/// <summary>J23: the factory's robot enemies (ItormonHelperScr), named after the job.</summary>
	public const string FactoryEnemiesRoom = "Enemies Room Factory";

	/// <summary>
	/// The pref the Poladroid's ItormonHelperScr sets when it is beaten and reads on arrival: the first of the six
	/// DefeatedSidePoladroid prefs the game's achievement check reads.
	/// </summary>
	public const string PoladroidPref = "DefeatedSidePoladroid1";

	/// <summary>The types of the second room that run the shared roam, chase and attack cycle, left to right.</summary>
	public static readonly EnemyHealthPointsScript.TypesOfEnemies[] Roster2 =
	{
		EnemyHealthPointsScript.TypesOfEnemies.Monkan, EnemyHealthPointsScript.TypesOfEnemies.BeeBoop,
		EnemyHealthPointsScript.TypesOfEnemies.PartyGhost, EnemyHealthPointsScript.TypesOfEnemies.Volcanoid,
	};

	static void RegisterCombatEnemyScenes()
	{
		Host.RegisterScene(EnemiesRoom2, BuildEnemiesRoom2);
		Host.RegisterScene(EnemiesRoom3, BuildEnemiesRoom3);
		Host.RegisterScene(FactoryEnemiesRoom, BuildFactoryEnemiesRoom);
		ProjectileWatch();
	}

	/// <summary>
	/// A chaser as the first room's, in reach 3 either side of where it stands (1 up or down), that looks ahead only 0.3
	/// (less than its half width), so it comes on until it bumps into the player.
	/// </summary>
	static EnemyHealthPointsScript Chaser(EnemyHealthPointsScript.TypesOfEnemies type, string name, float x)
	{
		EnemyHealthPointsScript foe = Loops(Foe(name, type, new Vector3(x, 0.5f, 0), 4));
		foe.CanChase = true;
		foe.DistanceDiff = 3;
		foe.HeighDiff = 1;
		foe.ChaseSpeed = 1.5f;
		foe.RowDistance = 0.3f;
		return foe;
	}

	/// <summary>The stunned ([10] [11]) and tired ([12] [13]) poses loop until the enemy's code plays another clip.</summary>
	static EnemyHealthPointsScript Loops(EnemyHealthPointsScript foe)
	{
		tk2dSpriteAnimation clips = foe.GetComponent<tk2dSpriteAnimator>().Library;
		for (int i = 10; i < 14; i++) clips.clips[i].wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		return foe;
	}

	/// <summary>
	/// J23, walking right from x = -28 (the floor's left end is -30): a Monkan, a BeeBoop, a Party Ghost and a
	/// Volcanoid 7 apart, chasing as the first room's; the Monkan throws a banana from its raised left hand (above both
	/// bodies), the Volcanoid runs out of stamina after one attack and lies worn out (SecondaryIdle), the one state in
	/// which strikes reach it. The scene's beat track (tag "BeatBox") is what the player's strike reads against it.
	/// </summary>
	static void BuildEnemiesRoom2()
	{
		Room(new Vector3(-28, 1, 0));
		GameObject beat = Obj("Beat", "BeatBox");
		beat.AddComponent<AudioSource>();
		beat.AddComponent<SpectrumDetektor>();
		for (int i = 0; i < Roster2.Length; i++) Chaser(Roster2[i], Roster2[i].ToString(), -22 + 7 * i);
		GameObject.Find("Volcanoid").GetComponent<EnemyHealthPointsScript>().MaxStamina = 1;
		Throws(GameObject.Find("Monkan").GetComponent<EnemyHealthPointsScript>(), Banana(), new Vector3(-0.3f, 0.7f, 0));
	}

	/// <summary>
	/// J23: to the right of the arrival an Itzy spider hanging on its thread, climbing and dropping 0.5 about y = 1 and
	/// spitting at the player; to the left two Aminowanas standing 1 apart, both in reach of a player come 2 left.
	/// </summary>
	static void BuildEnemiesRoom3()
	{
		RoomWithBeat(new Vector3(0, 1, 0));
		EnemyHealthPointsScript itzy = Loops(Foe("ItzySpider", EnemyHealthPointsScript.TypesOfEnemies.ItzySpider, new Vector3(4, 1, 0), 4));
		itzy.GetComponent<Rigidbody>().useGravity = false;
		itzy.HeighDiff = 0.5f;
		itzy.ChaseSpeed = 0.5f;
		Throws(itzy, Spit(), FrontThrow);

		Chaser(EnemyHealthPointsScript.TypesOfEnemies.Aminowanas, "Front Aminowana", -4);
		Chaser(EnemyHealthPointsScript.TypesOfEnemies.Aminowanas, "Back Aminowana", -5);
	}

	/// <summary>
	/// J23: a Poladroid hovering at x = 4 on the factory floor (tagged "Floor", which its bomb and its broken body land
	/// on), with its two fans. In a fight it waits 0.5 to 1.5 s, then drops a bomb or points its laser; a bomb falls, rolls
	/// to the player, counts down 3 s (strikes turn it) and fires one to four lasers, hurting a player in one; while a
	/// bomb is out the laser's end brings a white flash that hurts a player who does not duck. Beaten, it breaks, sets
	/// its pref, and is broken again on the next arrival.
	/// </summary>
	static void BuildFactoryEnemiesRoom()
	{
		RoomWithBeat(new Vector3(0, 1, 0));
		Box(Obj("Factory Floor", "Floor", new Vector3(0, -0.5f, 0)), new Vector3(60, 1, 4), false);
		EnemyHealthPointsScript pola = Foe("Poladroid", EnemyHealthPointsScript.TypesOfEnemies.PolaDroid, new Vector3(4, 0.9f, 0), 6);
		GameObject go = pola.gameObject;
		go.GetComponent<Rigidbody>().useGravity = false;
		// its hover clip (2 s) plays once and is played again; a laser pointed (Hinting) while a bomb is out ends with it
		tk2dSpriteAnimationClip hover = go.GetComponent<tk2dSpriteAnimator>().Library.clips[0];
		hover.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
		hover.frames = Enumerable.Range(0, 20).Select(_ => new tk2dSpriteAnimationFrame()).ToArray();
		pola.ChaseSpeed = 1;
		pola.AttackTimes = new[] { 0.5f, 1.5f };
		pola.Values[15].ParamValue = pola.Values[16].ParamValue = 1;
		pola.BlowParticles = LaserPoint("Pointer", go);
		pola.ProjectilePrefab = Host.MakePrefab(Bomb()).transform;
		var flash = Obj("Poladroid Flash").AddComponent<PoladroidFlashFabScr>();
		for (int i = 0; i < 7; i++) flash.Values.Add(new FloatsBuilder("Value " + i, 0));
		flash.Values[3].ParamValue = flash.Values[6].ParamValue = 0.1f;
		flash.Values[4].ParamValue = flash.Values[5].ParamValue = 0.5f;
		flash.WhiteFilter = Blank;
		flash.Damage = 1;
		flash.StaminaRegen = 2;
		flash.MaxOppacity = 0.8f;
		pola.SecondaryProjectileFab = Host.MakePrefab(flash.gameObject).transform;
		foreach (var side in new[] { PoladroidFanScr.Sides.LeftFan, PoladroidFanScr.Sides.RightFan })
		{
			GameObject fanObj = Obj(side.ToString(), null, default, go);
			fanObj.transform.localPosition = new Vector3(side == PoladroidFanScr.Sides.LeftFan ? -0.4f : 0.4f, 0.3f, 0.01f);
			Animated(fanObj, Library(new[] { "Fan", "Fan Stun", "Fan Broken" }, tk2dSpriteAnimationClip.WrapMode.Loop));
			var fan = fanObj.AddComponent<PoladroidFanScr>();
			fan.NormalAnim = "Fan";
			fan.StunAnim = "Fan Stun";
			fan.BrokenAnim = "Fan Broken";
			fan.MinRottTime = fan.MaxRottTime = 0.5f;
			fan.MinRottOffset = fan.MaxRottOffset = 20;
			fan.Curver = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
			fan.FanSide = side;
		}
		// the broken robot's talk (ItormonHelperScr copies the DialogScript's entries)
		go.GetComponent<DialogScript>().Dialogs.Add(new DialogBuilder { Name = "Poladroid", Line1 = "Bzzt... no more bombs... for now." });
		var robot = go.AddComponent<ItormonHelperScr>();
		robot.EnemType = ItormonHelperScr.FactoryEnemies.Poladroid;
		robot.DefeatedPref = PoladroidPref;
		robot.DefeatedAnim = robot.DrownedAnim = "Poladroid Broken";
		go.GetComponent<tk2dSpriteAnimator>().Library.clips = go.GetComponent<tk2dSpriteAnimator>().Library.clips.Append(Library(new[] { robot.DefeatedAnim }, tk2dSpriteAnimationClip.WrapMode.Loop).clips[0]).ToArray();
		// the body a broken robot keeps once its capsule and box turn to triggers (to be walked through and talked to)
		robot.FinalColl = Obj("Final Collider", null, default, go);
		robot.FinalColl.transform.localPosition = Vector3.zero;
		Box(robot.FinalColl, new Vector3(0.6f, 0.6f, 0.6f), false);
		robot.BoxerColl = go.GetComponent<BoxCollider>();
		robot.TalkIcon = Obj("Talk Icon", null, new Vector3(0, 1, 0), go);
		robot.ToDisable = new[] { pola.BlowParticles };
		robot.RayMask = ~0;
		robot.LineDist = 0.6f;
		for (int i = 0; i < 2; i++) robot.Sounds.Add(new AudioClipsBuilder { ClipName = "Sound " + i, Clip = Silence });
		go.GetComponent<DeadEnemyScript>().GivenEXP = 20;
	}

	/// <summary>A laser point: a beam (tiled sprite) that grows 0.1 a frame to 2, holds 0.5 s and shrinks back.</summary>
	static GameObject LaserPoint(string name, GameObject parent, float turn = 0)
	{
		GameObject go = Obj(name, null, default, parent);
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.Euler(0, 0, turn);
		var point = go.AddComponent<PoladroidBombLaserPointScr>();
		for (int i = 0; i < 9; i++) point.Values.Add(new FloatsBuilder("Value " + i, 0));
		point.Values[3].ParamValue = point.Values[8].ParamValue = 0.1f;
		point.Values[4].ParamValue = 1;
		point.Values[6].ParamValue = 2;
		point.Values[7].ParamValue = 0.5f;
		point.LaserObjt = Obj("Beam", null, default, go);
		point.LaserObjt.AddComponent<tk2dTiledSprite>();
		point.LaserObjt.SetActive(false);
		return go;
	}

	/// <summary>
	/// The Poladroid's bomb: it shows for 0.2 s, falls, rolls at 2 to within 0.5 of the player, counts down 3 s (a
	/// sword strike turns it 30 to 60 degrees) and fires the laser points of its layout (up, right, down, left), each
	/// hurting 2 once; a bomb that never hit gives the player 2 stamina.
	/// </summary>
	static GameObject Bomb()
	{
		GameObject go = Obj("Poladroid Bomb");
		go.AddComponent<Rigidbody>();
		go.AddComponent<SphereCollider>().radius = 0.15f;
		go.AddComponent<AudioSource>();
		var bomb = go.AddComponent<PoladroidBombFabScr>();
		string[] clips = { "Bomb Spawn", "Bomb Top", "Bomb Top Right", "Bomb Top Bottom", "Bomb Almost Full", "Bomb Full", "Bomb Boom" };
		foreach (string clip in clips) bomb.BaseAnims.Add(new StringsBuilder(clip, clip));
		// all loop but the explosion, whose end recycles the bomb
		Animated(go, Library(clips, tk2dSpriteAnimationClip.WrapMode.Loop)).Library.clips[6].wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
		for (int i = 0; i < 15; i++) bomb.Values.Add(new FloatsBuilder("Value " + i, 0));
		bomb.Values[3].ParamValue = 0.2f;
		bomb.Values[4].ParamValue = 0.5f;
		bomb.Values[5].ParamValue = 2;
		bomb.Values[6].ParamValue = 180;
		bomb.Values[7].ParamValue = bomb.Values[8].ParamValue = 3;
		bomb.Values[9].ParamValue = bomb.Values[11].ParamValue = 30;
		bomb.Values[10].ParamValue = bomb.Values[12].ParamValue = 60;
		bomb.Values[13].ParamValue = 3;
		for (int i = 0; i < 6; i++) bomb.Sound.Add(new AudioClipsBuilder { ClipName = "Sound " + i, Clip = Silence });
		bomb.ShootingPoints = Enumerable.Range(0, 4).Select(i => LaserPoint("Laser " + i, go, -90 * i)).ToArray();
		bomb.Damage = 2;
		bomb.StaminaRestore = 2;
		bomb.HitMeObjt = Obj("Hit Me", null, default, go);
		bomb.HitMeOffset = new Vector3(0, 0.3f, 0);
		GameObject count = Obj("Countdown", null, new Vector3(0, 0.3f, 0), go);
		count.AddComponent<UnityEngine.UI.Text>();
		count.AddComponent<PolaBombNumberScr>().BombScr = bomb;
		return go;
	}

	/// <summary>
	/// A throw from the foe's front, just outside its body (radius 0.3, and a projectile's 0.1): in the player's body at
	/// fight distance, so a projectile countered there meets the thrower on its way back.
	/// </summary>
	static readonly Vector3 FrontThrow = new Vector3(-0.45f, 0, 0);

	/// <summary>Gives a foe its projectile, thrown at its attack frame from its BlowParticles, a point at the given place on it.</summary>
	static void Throws(EnemyHealthPointsScript foe, GameObject projectile, Vector3 from)
	{
		foe.BlowParticles = Obj("Throw Point", null, default, foe.gameObject);
		foe.BlowParticles.transform.localPosition = from;
		foe.ProjectilePrefab = Host.MakePrefab(projectile).transform;
	}

	/// <summary>A projectile's body: a ball of radius 0.1.</summary>
	static SphereCollider Ball(GameObject go)
	{
		var ball = go.AddComponent<SphereCollider>();
		ball.radius = 0.1f;
		return ball;
	}

	/// <summary>
	/// The Itzy spider's spit: a poison drop (that never poisons) flying at 4 at where the player was, hurting 2 a player
	/// standing or in the air; a player it passes gets 1 stamina. Gone after 2 s.
	/// </summary>
	static GameObject Spit()
	{
		GameObject go = Obj("Itzy Spit");
		go.AddComponent<Rigidbody>().useGravity = false;
		Ball(go).isTrigger = true;
		go.AddComponent<MeshRenderer>();
		go.AddComponent<ParticleSystem>();
		Animated(go, Library(new[] { "Spit" }, tk2dSpriteAnimationClip.WrapMode.Loop));
		var spit = go.AddComponent<ItzySpitFabScr>();
		spit.FabType = ItzySpitFabScr.Typers.Poison;
		spit.Speed = 4;
		spit.Damage = 2;
		spit.LifeTime = 2;
		spit.StaminaRecovery = 1;
		spit.HitAreas = new[] { Explore_Movement.PlayerBattleStates.Grounded, Explore_Movement.PlayerBattleStates.Airborne };
		spit.ImpactParticler = Puff("Spit Splash");
		return go;
	}

	/// <summary>
	/// The Monkan's banana: it flies at 4 at where the player was and bursts on whatever it meets; a player it meets
	/// unguarded loses 2 and falls. A player it passes at the side gets 1 stamina.
	/// </summary>
	static GameObject Banana()
	{
		GameObject go = Obj("Monkan Banana");
		go.AddComponent<Rigidbody>().useGravity = false;
		Ball(go);
		var banana = go.AddComponent<MonkanProjectileScr>();
		banana.ProjectileType = MonkanProjectileScr.Typers.Banana;
		banana.Damage = 2;
		banana.Speed = 4;
		banana.CenterDetectOffset = 0.1f;
		banana.StaminaRegenAmount = 1;
		banana.SpawnSound = banana.ImpactSound = Silence;
		banana.ExplodeFab = Puff("Banana Burst");
		return go;
	}

	/// <summary>
	/// The AntRover's rock: thrown at the player level (jumped over) or rising (ducked under), falling after
	/// 0.5 s and gone after 2 s; it hurts 2 and breaks, and a player it passes gets 1 stamina. The throw is drawn from
	/// all but the last of PossibleVects.
	/// </summary>
	static GameObject Rock()
	{
		GameObject go = Obj("AntRover Rock");
		go.AddComponent<Rigidbody>();
		Ball(go).isTrigger = true;
		go.AddComponent<tk2dSprite>();
		var rock = go.AddComponent<AntRoverRockScr>();
		rock.Damage = 2;
		rock.StaminaRecovery = 1;
		rock.SpriteName1 = "Rock 1";
		rock.SpriteName2 = "Rock 2";
		rock.Speed = 4;
		rock.LifeTime = 2;
		rock.GravityTime = 0.5f;
		rock.MinTorquer = rock.MaxTorquer = 1;
		rock.MinSizer = rock.MaxSizer = Vector3.one;
		rock.PossibleVects = new[] { new Vector3(1, 0, 0), new Vector3(1, 0.3f, 0), new Vector3(1, 0.3f, 0) };
		rock.ImpactSound = rock.DeflectingSound = Silence;
		rock.BreakingParticler = Puff("Rock Dust");
		return go;
	}

	/// <summary>What the enemies rooms show besides the fight: the projectiles out (state) and a robot's own state.</summary>
	static void ProjectileWatch()
	{
		Watches.Add(() =>
		{
			if (!Application.loadedLevelName.StartsWith(EnemiesRoom)) return null;
			var shown = Object.FindObjectsOfType<PoladroidBombFabScr>().Select(b => "bomb " + b.CurrState)
				.Concat(Object.FindObjectsOfType<PoladroidFlashFabScr>().Select(f => "flash " + f.CurrState))
				.Concat(Object.FindObjectsOfType<ItzySpitFabScr>().Select(s => "spit " + s.CurrState))
				.Concat(Object.FindObjectsOfType<MonkanProjectileScr>().Select(b => "banana " + b.CurrState))
				.Concat(Object.FindObjectsOfType<AntRoverRockScr>().Select(r => "rock " + r.Hitting))
				.Concat(Object.FindObjectsOfType<ItormonHelperScr>().Select(r => r.name + " " + r.CurrOverState)).ToArray();
			return shown.Length == 0 ? null : string.Join(" | ", shown);
		});
	}
}
