// J27 Moth Queen: the start's scene of the fight, with only the objects and inspector values its scripts read.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string MothQueen = "Moth Queen Fight";
	const int PlatsLayer = 12;

	/// <summary>The fight's phase and the queen's HP, once the intro has handed over.</summary>
	static string MothQueenWatch()
	{
		GameObject found = GameObject.Find("Moth Queen Fight Manager");
		var manager = found != null ? found.GetComponent<MoothQueenFightManager>() : null;
		if (manager == null || !manager.enabled) return null;
		var hp = manager.FlyingQueen.GetComponent<BossHealthPointsScript>();
		// the queen's HP is set on her first frame
		if (hp.CurrentHp == 0 && manager.CurrentState == MoothQueenFightManager.MothQueenFightState.Flying) return null;
		string stomp = manager.CurrentState == MoothQueenFightManager.MothQueenFightState.Stomping ? " " + manager.CurrStomper : "";
		return "queen " + manager.CurrentState + stomp + ", HP " + hp.CurrentHp + "/" + hp.MaxHp;
	}

	/// <summary>
	/// The queen's room: the player arrives at the left; a step right crosses the trigger that lets the intro queen
	/// take off, and two seconds later MoothQueenFightStart hands over to the fight manager. The queen flies between
	/// x -5 and 5 at height 4 dropping larva shots while larvae roll in from both sides, then hovers over the player
	/// and stomps; landed on the floor she is tired and can be fought (sword: joystick button 2) until she takes off
	/// again 6 s after the last touch. At 0 HP the fight manager writes DefeatedMothQueen and the door on the right
	/// leads back to the castle.
	/// </summary>
	static void BuildMothQueen()
	{
		ScenePlayerSpawner spawner = Room(new Vector3(-9, 1, 0));
		SilentBeat();
		// the queen lands on what is tagged Floor
		GameObject.Find("Floor").tag = "Floor";

		var trigger = Obj("Moth Queen Trigger", null, new Vector3(-6, 1, 0));
		Box(trigger, new Vector3(1, 3, 2), true);
		GameObject intro = Obj("Moth Queen Intro", null, new Vector3(0, 1, 0));
		intro.SetActive(false);
		intro.AddComponent<AudioSource>();
		Animated(intro, Library(new[] { "Moth Queen L Fly" }, tk2dSpriteAnimationClip.WrapMode.Loop));
		intro.AddComponent<MoothQueenFightStart>().TakeOffSound = Silence;
		trigger.AddComponent<OnTriggerEnabler>().ToEnable = new[] { intro };

		// the queen: a box that lands on the floor, the boss's HP (take-off 6 s after the last touch, a stomp takes 3)
		GameObject queen = Obj("Moth Queen", "Untagged", new Vector3(0, 4, 0));
		queen.SetActive(false);
		queen.layer = EnemyLayer;
		var body = queen.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		Box(queen, new Vector3(1, 1, 1), false).enabled = false;
		queen.AddComponent<AudioSource>();
		string[] clips = { "Moth Queen L Fly", "Moth Queen R Fly", "Moth Queen L Tired", "Moth Queen R Tired", "Moth Queen L Damage", "Moth Queen R Damage" };
		tk2dSpriteAnimation queenClips = Library(clips, tk2dSpriteAnimationClip.WrapMode.Once);
		queenClips.clips[0].wrapMode = queenClips.clips[1].wrapMode = queenClips.clips[2].wrapMode = queenClips.clips[3].wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		Animated(queen, queenClips);
		var hp = queen.AddComponent<BossHealthPointsScript>();
		hp.Boss = BossHealthPointsScript.TypesOfBosses.MothQueen;
		hp.MaxHp = 8;
		hp.XpAmount = 50;
		hp.BoomSound = hp.AuxSound = Silence;
		hp.Values.AddRange(BossValues(6, 3, 0, 0));
		// the health bar rises 20 a frame from y 900 to 700, fills 0.05 a frame, and falls back at 0 HP
		var bar = queen.AddComponent<AlexandriaHealthGuiScr>();
		bar.BaseRect = new Rect(1024, 900, 0, 0);
		bar.Values.AddRange(BossValues(0, 0, 0, 0, 20, 700, 0, 0, 0.05f, 1, 100));
		bar.Icons.Add(new IconAndRectBuild { Recter = new Rect(0, 0, 400, 40), Texturer = Blank });
		bar.Icons.Add(new IconAndRectBuild { Recter = new Rect(0, 0, 400, 40), Texturer = Blank });
		GameObject shadow = Obj("Moth Queen Shadow", null, new Vector3(0, 0.01f, 0));
		shadow.SetActive(false);
		shadow.AddComponent<MothQueenShadowFollow>().Queen = queen;

		// larvae roll in from both ends every 3 to 5 s, and explode on the player (2 damage)
		GameObject larva = Obj("Fuzzy Larvie", "Counting 1");
		var larvaBody = larva.AddComponent<Rigidbody>();
		larvaBody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
		var ball = larva.AddComponent<SphereCollider>();
		ball.radius = 0.25f;
		larva.AddComponent<AudioSource>();
		Animated(larva, Library(new[] { "Larvie Idle", "Larvie Hint", "Larvie Explode" }, tk2dSpriteAnimationClip.WrapMode.Once));
		var fuzzy = larva.AddComponent<FuzzyLarvieScr>();
		fuzzy.IdleAnim = "Larvie Idle";
		fuzzy.HintAnim = "Larvie Hint";
		fuzzy.ExplodingAnim = "Larvie Explode";
		fuzzy.Damage = 2;
		fuzzy.ExplosionRadious = 1;
		fuzzy.ExplosionForce = 4;
		fuzzy.PreJumpTime = 0.5f;
		fuzzy.HintSound = fuzzy.ExplodingSound = Silence;
		// bounds -8..8, ground 0.25, top 6; fall 2..3, spin 90, roll 1..2 with spin 180; hops every 1..2 s, 3..4 up
		fuzzy.Values.AddRange(BossValues(-8, 8, 0.25f, 6, 0, 90, 2, 3, 0, 180, 1, 2, 0, 0, 1, 2, 3, 4, 0.4f));
		var larvae = Obj("Fuzzy Larvies Manager").AddComponent<AlexaFuzzyLarviesManagerScr>();
		larvae.FuzzyLarvies = Host.MakePrefab(larva).transform;
		larvae.LeftSpawnPos = new Vector3(-8, 5, 0);
		larvae.RightSpawnPos = new Vector3(8, 5, 0);
		larvae.Values.AddRange(BossValues(0, 2, 3, 3, 5));

		// the shots she drops: aimed at the player, they explode on it (1 damage) or on the floor
		GameObject shot = Obj("Larvie Shot");
		shot.AddComponent<Rigidbody>().useGravity = false;
		shot.AddComponent<SphereCollider>().radius = 0.15f;
		shot.AddComponent<AudioSource>();
		Animated(shot, Library(new[] { "Larvie Boom" }, tk2dSpriteAnimationClip.WrapMode.Once));
		var missile = shot.AddComponent<ProjectileLarvieScript>();
		missile.ProjectileType = ProjectileLarvieScript.MissileType.Directed;
		missile.MinLifeTime = 2;
		missile.MaxLifeTime = 3;
		missile.ExplosionRadio = 0.8f;
		missile.ExplosionPrower = 3;
		missile.DisappTime = 0.2f;
		missile.Speed = 5;
		missile.MinBounces = 1;
		missile.MaxBounces = 3;
		missile.BounceFraction = 2;
		missile.ExplosionDamage = 1;
		missile.ExplosionSound = Silence;

		var manager = Obj("Moth Queen Fight Manager").AddComponent<MoothQueenFightManager>();
		manager.enabled = false;
		manager.FlyingQueen = queen;
		manager.FlyingQueenShadow = shadow;
		manager.TiredBallon = Obj("Tired Ballon", null, new Vector3(0, 1.5f, 0), queen);
		manager.TiredBallon.SetActive(false);
		manager.GoMarker = Obj("Go Marker", null, new Vector3(0, 0.05f, 0));
		manager.GoMarker.SetActive(false);
		manager.Plats = new[] { Obj("Left Plat", null, new Vector3(-7, 2, 0)), Obj("Right Plat", null, new Vector3(7, 2, 0)) };
		foreach (GameObject plat in manager.Plats) Box(plat, new Vector3(2, 0.3f, 2), false).gameObject.layer = PlatsLayer;
		// the queen's body does not rest on the platforms (the layer matrix)
		Host.IgnoreLayerCollision(EnemyLayer, PlatsLayer);
		manager.FuzzyManager = larvae;
		manager.LandingFab = Puff("Landing Dust");
		manager.LarvieShots = Host.MakePrefab(shot).transform;
		// height 4, x -5..5, speed 4, flights of 3..4 s, a shot every 1.5..2.5 s, 1.5 s hovering, dropping at 8
		manager.Values.AddRange(BossValues(4, -5, 5, 4, 3, 4, 1.5f, 2.5f, 1.5f, 8, 2, 0, 0, 0));

		// the room's talk moves on with the fight: the trigger before it, the way out after it (and on a visit after)
		var talks = Obj("Alexandria Elizabeth Dialogs").AddComponent<AlexandriaElizabethDialogsScr>();
		talks.CheckPref = new PrefsBuilderScript("DefeatedMothQueen", 1);
		talks.FlyingQueen = queen;
		talks.FirstObjt = trigger;
		talks.SecondObjt = Obj("In Fight");
		talks.SecondObjt.SetActive(false);
		talks.ThirdObjt = Obj("After Fight");
		talks.ThirdObjt.SetActive(false);
		BossDoor("Castle Door", new Vector3(9, 1, 0), Play, talks.ThirdObjt);

		spawner.SpawnPosition6 = new Vector3(-9, 1, 0);
	}
}
