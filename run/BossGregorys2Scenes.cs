// J29 the Gregorys: the start's scenes of Grand Greg's and Ghost Von Gregory's fights, with only the objects and inspector values their scripts read.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string GrandGreg = "Grand Greg Fight", GhostGreg = "Ghost Von Gregory Fight";

	static void RegisterGregorys2Scenes()
	{
		Host.RegisterScene(GrandGreg, BuildGrandGreg);
		Watches.Add(GrandGregWatch);
		Host.RegisterScene(GhostGreg, BuildGhostGreg);
		Watches.Add(GhostGregWatch);
	}

	static string GhostGregWatch()
	{
		GameObject found = GameObject.Find("Ghost Von Gregory");
		var ghost = found != null ? found.GetComponent<GhostGregFightScript>() : null;
		if (ghost == null) return null;
		var hp = ghost.GetComponent<BossHealthPointsScript>();
		if (!ghost.enabled) return "ghost von gregory beaten, HP " + hp.CurrentHp + "/" + hp.MaxHp;
		// his HP is set on his first frame
		if (hp.CurrentHp == 0 && hp.CompareHp == 0) return null;
		// where he stands and which way he faces
		string at = " at x " + (int)Mathf.Round(found.transform.position.x) + (found.GetComponent<tk2dSprite>().FlipX ? " facing right" : " facing left");
		string state = ghost.OverGregState == GhostGregFightScript.OverStates.GhostMode
			? "ghost " + ghost.CurrGhostState + (ghost.CurrGhostState == GhostGregFightScript.GhostGregStates.Moving ? " " + ghost.CurrFade : at)
			: "solid " + ghost.CurrGregState + (ghost.CurrGregState == GhostGregFightScript.ZombieGregStates.Walking ? " " + ghost.CurrWalkState : "") + (hp.Defending ? " guarding" : "") + at;
		var handy = GameObject.Find("Mr Handy");
		string candle = handy == null ? "" : handy.GetComponent<MrHandyCharacterScript>().CandleLifeTime > 0 ? ", candle lit" : ", candle out";
		return "ghost von gregory " + state + ", HP " + hp.CurrentHp + "/" + hp.MaxHp + candle;
	}

	static string GrandGregWatch()
	{
		GameObject found = GameObject.Find("Super Gregory Manager");
		var greg = found != null ? found.GetComponent<GrandGregFightScript>() : null;
		if (greg == null) return null;
		var p = greg.Pieces;
		(string Name, GameObject Go)[] pieces = { ("head", p.GregHeadObj), ("torso", p.GregTorsoObj), ("lance", p.LanceObj), ("arm", p.ArmsObjs[0]), ("leg", p.LegsObjs[0]) };
		string moving = "", hp = "";
		foreach (var (name, go) in pieces)
		{
			if (go == null)
			{
				hp += " " + name + " 0";
				continue;
			}
			var life = go.GetComponent<BossHealthPointsScript>();
			MonoBehaviour part = go.GetComponents<MonoBehaviour>().First(m => m.GetType().Name.StartsWith("GranGreg"));
			// the HP are set on the first frame
			if (life.CurrentHp == 0 && life.CompareHp == 0 && part.enabled) return null;
			hp += " " + name + " " + Mathf.Max(life.CurrentHp, 0);
			if (!part.enabled) continue;
			var state = (GrandGregFightScript.PieceStates)part.GetType().GetField("CurrState").GetValue(part);
			if (state == GrandGregFightScript.PieceStates.Attacking) moving += ", " + name + " attacking";
			if (state == GrandGregFightScript.PieceStates.Vulnerable) moving += ", " + name + " tired at x " + (int)Mathf.Round(go.transform.position.x);
		}
		if (greg.CurrState == GrandGregFightScript.ManagerStates.Defeated) return "grand greg defeated";
		return "grand greg" + moving + ", HP" + hp;
	}

	/// <summary>
	/// Grand Greg's hall: the knight of pieces floats at x 4 ("Super Gregory Manager"): head, torso, lance, left arm and
	/// left leg, each a KnightPiece with its HP. While all idle they drift back to their places; then one piece, picked at
	/// random, attacks: the head launches itself at the player and rolls along the floor (a floor of tiles, as a tile
	/// map's, so the rolling head crosses into the next tile and lies still), the torso counts down 3-2-1 and slams, the
	/// arm punches, the leg kicks, the lance thrusts. A piece that lands lies tired and solid: the player walks into it
	/// and swings the sword. A piece at 0 HP bursts and is gone; with every piece down the knight is Defeated.
	/// </summary>
	static void BuildGrandGreg()
	{
		ScenePlayerSpawner spawner = Room(new Vector3(-6, 1, 0));
		SilentBeat();
		GregTiles();
		Box(Obj("Left Wall", null, new Vector3(-10.5f, 3, 0)), new Vector3(1, 6, 4), false);
		Box(Obj("Right Wall", null, new Vector3(10.5f, 3, 0)), new Vector3(1, 6, 4), false);

		GrandGregKnight();
		// the way back to the castle
		BossDoor("Castle Door", new Vector3(9, 1, 0), Play);
		spawner.SpawnPosition6 = new Vector3(-6, 1, 0);
	}

	/// <summary>The hall's floor of tiles, as a tile map's: the knight's rolling head crosses into a next tile and lies still.</summary>
	static void GregTiles()
	{
		for (int i = 0; i < 10; i++) Box(Obj("Floor Tile " + i, "Floor", new Vector3(-9 + 2 * i, -0.25f, 0)), new Vector3(2, 0.5f, 4), false);
	}

	/// <summary>The knight of pieces ("Super Gregory Manager" at x 4, its pieces under it), as Grand Greg's hall and the Baron's and the ghost's halls hold it.</summary>
	static GameObject GrandGregKnight()
	{
		GameObject manager = Obj("Super Gregory Manager", null, new Vector3(4, 2, 0));
		var greg = manager.AddComponent<GrandGregFightScript>();
		// 0 next attack, 1/2 wait before an attack, 3 how long the landed head lies, 4 when it gets up
		greg.Values.AddRange(BossValues(0, 1.5f, 2.5f, 3, 0));
		greg.Pieces = new GrandGregFightScript.GregPiecesBuilder
		{
			GregHeadObj = GregHead(new Vector3(4, 3.4f, 0), manager),
			GregTorsoObj = GregTorso(new Vector3(4, 2.4f, 0), manager),
			LanceObj = GregPiece<GranGregLance>("Grand Greg Lance", new Vector3(5.4f, 0.6f, 0), new Vector3(1.4f, 0.3f, 1), manager,
				new[] { "Idle", "Thrust", "Tired", "Death" }, 0, 1, 2, 1, 3, 6, 0.5f, 0, 2),
			ArmsObjs = new[] { GregPiece<GranGregArm>("Grand Greg L Arm", new Vector3(3, 2.4f, 0), new Vector3(0.5f, 0.8f, 1), manager,
				new[] { "L Idle", "R Idle", "L Wind", "R Wind", "L Punch", "R Punch", "L Tired", "R Tired", "L Hurt", "R Hurt", "-", "-", "L Death", "R Death" },
				0, 1, 2, 1, 3, 0.8f, 6, 0.4f, 0, 0, 0, 0, 0, 0, 0, 0, 2) },
			LegsObjs = new[] { GregPiece<GranGregLeg>("Grand Greg L Leg", new Vector3(3.6f, 1.4f, 0), new Vector3(0.4f, 0.9f, 1), manager,
				new[] { "L Idle", "R Idle", "L Kick", "R Kick", "L Tired", "R Tired", "L Death", "R Death" },
				0, 1, 2, 1, 3, 5, 0.5f, 0, 2) },
		};
		return manager;
	}

	/// <summary>A piece's HP (a KnightPiece of 3) and its death: five bursts, then "Death Boom2", after which it is gone.</summary>
	static void GregPieceHp(GameObject go)
	{
		go.AddComponent<AudioSource>();
		var hp = go.AddComponent<BossHealthPointsScript>();
		hp.Boss = BossHealthPointsScript.TypesOfBosses.KnightPiece;
		hp.MaxHp = 3;
		hp.XpAmount = 20;
		hp.BoomSound = hp.AuxSound = Silence;
		hp.Booms = Puff("Greg Boom");
		// 0 time between bursts, 1 count, 2 bursts, 3/4/5 spread, 6 rise
		hp.Values.AddRange(BossValues(0.1f, 0, 5, 0.3f, 0.3f, 0.05f, 1));
	}

	/// <summary>A knight piece's body: kinematic drift set by the manager, no gravity, its sprite and clips ("Death Boom2" last).</summary>
	static GameObject GregBody(string name, Vector3 at, string[] clips, GameObject knight)
	{
		GameObject go = Obj(name, "Enemy", at, knight);
		var body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		// death and hurt clips play once
		var lib = Library(clips.Select(c => name + " " + c).Append("Death Boom2"), tk2dSpriteAnimationClip.WrapMode.Loop);
		foreach (var clip in lib.clips.Where(c => c.name.EndsWith("Death") || c.name.EndsWith("Hurt") || c.name == "Death Boom2")) clip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
		Animated(go, lib);
		return go;
	}

	static GameObject GregHead(Vector3 at, GameObject knight)
	{
		string[] clips = { "Idle", "Hurt", "Launched" };
		GameObject go = GregBody("Grand Greg Head", at, clips, knight);
		var head = go.AddComponent<GranGregHead>();
		head.SphePher = go.AddComponent<SphereCollider>();
		head.SphePher.radius = 0.35f;
		head.SphePher.isTrigger = true;
		head.SphePher.enabled = false;
		head.Anims.AddRange(clips.Select((c, i) => new StringsBuilder("Anim " + i, "Grand Greg Head " + c)));
		// 0 speed (drift, then launch), 1/2 drift speed range, 3 damage, 4 settling per frame
		head.Values.AddRange(BossValues(0, 1, 2, 1, 0.1f));
		head.AuClips.AddRange(Enumerable.Range(0, 3).Select(i => new AudioClipsBuilder { ClipName = "Sound " + i }));
		head.AuClips[2].Clip = Silence;
		GregPieceHp(go);
		return go;
	}

	static GameObject GregTorso(Vector3 at, GameObject knight)
	{
		string[] clips = { "Idle", "Launch", "Landing", "Tired", "Hurt" };
		GameObject go = GregBody("Grand Greg Torso", at, clips, knight);
		var lib = go.GetComponent<tk2dSpriteAnimator>().Library;
		lib.clips[2].wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
		var torso = go.AddComponent<GranGregTorso>();
		torso.SlamCaps = go.AddComponent<CapsuleCollider>();
		torso.SlamCaps.radius = 0.4f;
		torso.SlamCaps.height = 0.9f;
		torso.SlamCaps.isTrigger = true;
		torso.TiredCaps = go.AddComponent<CapsuleCollider>();
		torso.TiredCaps.radius = 0.4f;
		torso.TiredCaps.height = 0.9f;
		torso.TiredBox = Box(go, new Vector3(0.8f, 0.9f, 1), true);
		torso.SlamCaps.enabled = torso.TiredCaps.enabled = torso.TiredBox.enabled = false;
		torso.StandPos = GranGregTorso.StandingPosters.AtRight;
		torso.Ballon = Obj("Tired Balloon", null, at, go);
		torso.Ballon.SetActive(false);
		torso.LandingSparks = Puff("Landing Sparks");
		torso.Anims.AddRange(clips.Select((c, i) => new StringsBuilder("Anim " + i, "Grand Greg Torso " + c)));
		// 0 drift speed, 1/2 its range, 3 slam speed, 4 bend, 5 bend start past the target, 6 damage, 7 slide braking,
		// 8 tired time, 9/10 balloon offset, 11 deadline, 12 -, 13 near its place, 14 shift, 15/16 countdown, 17 -, 18 -
		torso.Values.AddRange(BossValues(0, 1, 2, 7, 0.05f, 1, 2, 0.1f, 3, 0.5f, 0.7f, 0, 1, 0.3f, 0.5f, 3, 3.5f, 3, 0));
		torso.AuClips.AddRange(Enumerable.Range(0, 7).Select(i => new AudioClipsBuilder { ClipName = "Sound " + i, Clip = i < 3 ? null : Silence }));
		GregPieceHp(go);
		return go;
	}

	/// <summary>An arm, leg or lance: its box (a trigger until it lies tired), clips and Values.</summary>
	static GameObject GregPiece<T>(string name, Vector3 at, Vector3 size, GameObject knight, string[] clips, params float[] values) where T : MonoBehaviour
	{
		GameObject go = GregBody(name, at, clips, knight);
		Box(go, size, true).enabled = false;
		MonoBehaviour piece = go.AddComponent<T>();
		var anims = (System.Collections.Generic.List<StringsBuilder>)typeof(T).GetField("Anims").GetValue(piece);
		anims.AddRange(clips.Select((c, i) => new StringsBuilder("Anim " + i, name + " " + c)));
		((System.Collections.Generic.List<FloatsBuilder>)typeof(T).GetField("Values").GetValue(piece)).AddRange(BossValues(values));
		GregPieceHp(go);
		return go;
	}

	/// <summary>
	/// Ghost Von Gregory's hall: the ghost waits at x 3, a ghost (his colliders triggers) the player walks through, until
	/// Mr Handy's candle is lit. Bella's candle is given where the player arrives (CanUseMrHandy); `joystick button 4`
	/// brings Mr Handy out with his candle out, and a lit lamp (three along the hall, each relights the candle once)
	/// lights it. With the candle lit and the player away from him he turns solid and walks at the player: from the front
	/// he guards and slashes, from behind his back is open until he turns round with a slash that puts the candle out.
	/// Then, a ghost again, he dims the hall's lights, fades, and comes back to cut at the player, to rain fire or to
	/// call the ghost party, until the candle is lit again. At 0 HP he bursts and is gone, and the fight goes on into his
	/// knight of pieces (as Grand Greg's), whose end lets the player go to the door on the right.
	/// </summary>
	static void BuildGhostGreg()
	{
		ScenePlayerSpawner spawner = Room(new Vector3(-8, 1, 0));
		SilentBeat();
		GameObject.Find("Floor").tag = "Floor";
		Box(Obj("Left Wall", null, new Vector3(-10.5f, 3, 0)), new Vector3(1, 6, 4), false);
		Box(Obj("Right Wall", null, new Vector3(10.5f, 3, 0)), new Vector3(1, 6, 4), false);
		GameObject gift = Obj("Bella's Candle", null, new Vector3(-8, 1, 0));
		Box(gift, new Vector3(1, 2, 2), true);
		gift.AddComponent<PrefOnTriggerCollisionSetter>().ListOfPref.Add(new PrefsBuilderScript("CanUseMrHandy", 1));

		GameObject man = GameObject.Find("Mr Handy Manager");
		var manager = man.AddComponent<MrHandyManagerScript>();
		manager.AuClips.AddRange(Clips(2));
		manager.MrHandy = HandyHand("Mr Handy", new Vector3(-8, 1.2f, 0), man).gameObject;
		float[] lamps = { 7, -5, 0 };
		for (int i = 0; i < 3; i++)
		{
			GameObject lamp = Obj("Ghost Lamp " + i, null, new Vector3(lamps[i], 1, 0));
			Box(lamp, new Vector3(1, 3, 2), true);
			lamp.AddComponent<AudioSource>();
			var lit = lamp.AddComponent<GhostLampScript>();
			lit.CurrLampState = GhostLampScript.LampStates.On;
			lit.FireObjt = Obj("Lamp Fire " + i, null, lamp.transform.position + Vector3.up * 0.5f, lamp);
			lit.SmokeParticles = Obj("Lamp Smoke " + i, null, lamp.transform.position + Vector3.up * 0.5f, lamp).AddComponent<ParticleSystem>();
			lit.LittingSound = Silence;
		}

		GameObject go = Obj("Ghost Von Gregory", "Enemy", new Vector3(3, 0.75f, 0));
		var body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		var capsule = go.AddComponent<CapsuleCollider>();
		capsule.radius = 0.4f;
		capsule.height = 1.5f;
		Box(go, new Vector3(0.6f, 1.5f, 1), false);
		go.AddComponent<AudioSource>();
		var ghost = go.AddComponent<GhostGregFightScript>();
		string[] names = { "Idle", "Walk", "Swing", "Hurt", "Tired", "Angry Swing", "Back Open", "Summoning", "Ghost Swing", "Walk Back", "Holding" };
		ghost.Anims.AddRange(names.Select((n, i) => new StringsBuilder("Anim " + i, "Ghost Von Gregory " + n)));
		Animated(go, SpriteClips(("Ghost Von Gregory Idle", 2, true), ("Ghost Von Gregory Walk", 8, true),
			("Ghost Von Gregory Swing", 4, false), ("Ghost Von Gregory Hurt", 3, false), ("Ghost Von Gregory Tired", 2, true),
			("Ghost Von Gregory Angry Swing", 4, false), ("Ghost Von Gregory Back Open", 2, true), ("Ghost Von Gregory Summoning", 4, true),
			("Ghost Von Gregory Ghost Swing", 4, false), ("Ghost Von Gregory Walk Back", 8, true), ("Ghost Von Gregory Holding", 2, true),
			("Death Boom2", 4, false)));
		// the swing's second frame is the hit; the angry and the ghost's swings show the same frames
		var sheet = go.GetComponent<tk2dSpriteAnimator>().Library;
		sheet.clips[5].frames = sheet.clips[8].frames = sheet.clips[2].frames;
		ghost.AuClips.AddRange(Clips(7));
		ghost.StopingPrits = new[] { "Ghost Von Gregory Walk 1", "Ghost Von Gregory Walk 5" };
		// 0 walk speed, 1 turn time, 2 guard time, 3 slash hit, 4/5 push, 6 open back time, 7 reach, 8/9/10 dust,
		// 11 -, 12/13 where he reappears, 14 how far from the player he cuts, 15 the ghost's turn time, 16 rain delay,
		// 17 -, 18 -, 19 -, 20 backing-up time, 21 deadline, 22 -, 23 how far away the player turns him solid
		ghost.Values.AddRange(BossValues(1.5f, 1.5f, 1.2f, 2, 4, 1, 2, 1.5f, 0.3f, 0.8f, 0.6f, 1, -7, 7, 1.2f, 1, 1, 1, 0, 0, 1, 0, 0, 1));
		ghost.MaxAttacks = 3;
		ghost.PlatformObject = Obj("Lance Platform", null, new Vector3(2, 0.6f, 0), go);
		Box(ghost.PlatformObject, new Vector3(1.2f, 0.1f, 1), false);
		ghost.PlatformObject.AddComponent<GregBladePlatSetter>();
		ghost.PlatformObject.AddComponent<PlatformScript>();
		ghost.ExclamationSign = Obj("Exclamation", null, new Vector3(3, 2, 0), go);
		ghost.ExclamationSign.SetActive(false);
		ghost.SwooshFab = Puff("Swoosh");
		ghost.SwooshOffset = new Vector2(0.8f, 0.2f);
		ghost.DustObjects = new[] { Obj("Dust L", null, new Vector3(0, 0.05f, 0)), Obj("Dust R", null, new Vector3(0, 0.05f, 0)) };
		foreach (GameObject dust in ghost.DustObjects) Animated(dust, Library(new[] { "Dust" }, tk2dSpriteAnimationClip.WrapMode.Once));
		// the hall's lights, which he dims to fade away
		ghost.LampStarters = new[] { -5, 5 }.Select(x =>
		{
			var light = Obj("Hall Light " + x, null, new Vector3(x, 4, 0)).AddComponent<LightStarterScript>();
			light.LightBulb = light.gameObject.AddComponent<Light>();
			light.LightBulb.intensity = light.TargetIntent = 1;
			light.Litting = true;
			light.LitSpeed = light.KillSpeed = light.SlowKillSpeed = 2;
			return light;
		}).ToArray();
		ghost.GhostManager = Obj("Ghost Party");
		ghost.GhostManager.SetActive(false);

		// the rain: the fire shot up, then the fire falling over the hall with gaps to stand in
		GameObject shooter = Obj("Fire Shooter", null, new Vector3(3, 2, 0));
		shooter.SetActive(false);
		var shots = shooter.AddComponent<FireShooterMethod>();
		shots.FireFab = Puff("Fire Shot");
		shots.SoundFab = Puff("Fire Sound");
		shots.PerShotTime = 0.2f;
		shots.Shots = 5;
		shots.SoundEvery = 2;
		shots.Greg = ghost;
		GameObject rain = Obj("Fire Rain");
		rain.SetActive(false);
		var faller = rain.AddComponent<FireFallerScript>();
		faller.FireFab = FallingFire();
		faller.Drops = 12;
		faller.SpawnXs = new[] { -9f, 9f };
		faller.SpawnYs = new[] { 5f, 7f };
		faller.MinWindows = 1;
		faller.MaxWindows = 3;
		faller.WindowsWidth = new[] { 1.5f, 2.5f };
		faller.WindowChance = 30;
		faller.Greg = ghost;
		faller.WaitTime = 2;
		shots.FallingFireManager = rain;
		ghost.ShootingFire = shooter;

		var hp = go.AddComponent<BossHealthPointsScript>();
		hp.Boss = BossHealthPointsScript.TypesOfBosses.GhostKnight;
		hp.MaxHp = 6;
		hp.BoomSound = hp.AuxSound = Silence;
		hp.Booms = Puff("Ghost Boom");
		// 0 time between bursts, 1 count, 2 bursts, 3/4/5 spread, 6 rise
		hp.Values.AddRange(BossValues(0.1f, 0, 5, 0.4f, 0.6f, 0.05f, 1));
		// his death hands on to his knight of pieces
		GregTiles();
		var fight = Obj("Baron Fight Manager").AddComponent<VonGregFightManager>();
		fight.Gregory = go;
		fight.GrandGreg = GrandGregKnight();
		fight.GrandGreg.SetActive(false);
		BossDoor("Castle Door", new Vector3(9, 1, 0), Play);
		spawner.SpawnPosition6 = new Vector3(-8, 1, 0);
	}

	/// <summary>A falling fire: it drops through the hall and burns the player it touches, and is gone after 2 s.</summary>
	static Component FallingFire()
	{
		GameObject go = Obj("Falling Fire");
		go.AddComponent<AudioSource>();
		go.AddComponent<Rigidbody>();
		Box(go, new Vector3(0.3f, 0.3f, 1), true);
		var burn = go.AddComponent<FallingSceneHazardsScript>();
		burn.Damage = 1;
		burn.PushForceX = burn.PushForceY = 2;
		go.AddComponent<ParticleSystem>();
		go.AddComponent<ParticlerRecicleScr>().LifeTimer = 2;
		return Host.MakePrefab(go).transform;
	}
}
