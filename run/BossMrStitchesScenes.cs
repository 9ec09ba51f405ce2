// J31 Mr Stitches: the start's scene of his room, with only the objects and inspector values its scripts read.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string MrStitches = "Mr Stitches Room";

	static string MrStitchesWatch()
	{
		GameObject found = GameObject.Find("Mr Stitches Fight Manager");
		var manager = found != null ? found.GetComponent<MrStitchesFightManagerScr>() : null;
		if (manager == null) return null;
		var sack = manager.MrStitches.GetComponent<MrStitchesSackFigthScr>();
		var hp = manager.MrStitches.GetComponent<BossHealthPointsScript>();
		// his HP is set on his first frame, when he starts his first clip
		string fight = manager.MrStitches.activeSelf && manager.MrStitches.GetComponent<tk2dSpriteAnimator>().CurrentClip != null ? ", sack " + sack.CurrState + " " + sack.CurrAttackState + ", HP " + hp.CurrentHp + "/" + hp.MaxHp : "";
		var cereza = manager.Phase1DefeatCereza.GetComponent<FirstSackDefeatCerezaScr>();
		var dark = manager.Phase2Cereza.GetComponent<StitchesSecondPhaseCerezaScr>();
		var shadow = manager.MrShadow.GetComponent<MrShadowManagerScr>();
		string after = (manager.Phase1DefeatCereza.activeSelf ? ", cereza " + cereza.CurrState : "")
			+ (manager.Phase2Cereza.activeSelf ? ", cereza " + dark.CurrState + ", bombs lit " + dark.BombsScrs.Count(b => b.CurrState != StitchesBombScr.Staters.Idle) + "/" + dark.BombsScrs.Length : "")
			+ (manager.MrShadow.activeSelf ? ", mr shadow " + shadow.CurrState + " " + shadow.StalkMode : "")
			+ (manager.PlayerGhost.activeSelf ? ", ghosts " + manager.PlayerGhost.GetComponent<StitchesGhostScr>().CurrState : "");
		return "mr stitches " + manager.CurrFightState + fight + after;
	}

	static StitchesAttacksBuilder StitchesAttack(string name, StitchesAttacksBuilder.TypesOfAttack type, int damage)
	{
		return new StitchesAttacksBuilder
		{
			TypeOfAttack = type,
			AttackPrepAnim = name + " Prep",
			AttackAnim = name,
			AttackSuccessAnim = name + " Success",
			AttackFailAnims = name + " Fail",
			AttackRecoveryAnim = name + " Recovery",
			AnimDamageFrame = 2,
			Damage = damage,
			AreasOfHit = new[] { Explore_Movement.PlayerBattleStates.Grounded },
		};
	}

	/// <summary>
	/// Mr Stitches' shots (MrProjectileScr), a row of count under the anchor, each step apart and centred on it: a hit
	/// on the player takes 1 HP and tosses him, and the whole row shrinks away.
	/// </summary>
	static MrProjectileScr[] StitchesShots(GameObject anchor, string name, int count, Vector3 step)
	{
		return Enumerable.Range(0, count).Select(i =>
		{
			GameObject shot = Obj(name + " " + i, null, anchor.transform.position + (i - (count - 1) / 2f) * step, anchor);
			Box(shot, new Vector3(0.4f, 0.4f, 2), true);
			shot.AddComponent<AudioSource>();
			var ball = shot.AddComponent<MrProjectileScr>();
			ball.Damage = 1;
			ball.PushForce = 2;
			ball.Sizer = Vector3.one;
			ball.Sounds.AddRange(Clips(2));
			Animated(shot, Library(new[] { ball.NormalAnim, ball.ScaryAnim }, tk2dSpriteAnimationClip.WrapMode.Loop));
			return ball;
		}).ToArray();
	}

	/// <summary>
	/// Mr Stitches' room: he sits at x 4; the manager's trigger in front of him starts the encounter (his talk, the
	/// stand-up behind a fade, his words standing), then the sack fight's first phase: he retreats, stances and
	/// attacks with shots, rockets and zigzags, and in close combat with kicks, hooks and punches.
	/// </summary>
	static void BuildMrStitches()
	{
		ScenePlayerSpawner spawner = Room(new Vector3(-8, 1, 0));
		GameObject.Find("Floor").tag = "Floor";
		BossMusicBox();

		GameObject go = Obj("Mr Stitches Fight Manager", null, new Vector3(0, 1, 0));
		Box(go, new Vector3(1, 3, 2), true);
		var manager = go.AddComponent<MrStitchesFightManagerScr>();
		manager.PrefOnStart = new PrefsBuilderScript("MrStitchesMet", 1);
		manager.EntranceDoor = Obj("Entrance Door", null, new Vector3(-9, 1, 0));
		manager.SatStitches = Obj("Sat Stitches", null, new Vector3(4, 0.5f, 0));
		manager.DialogObjt = Obj("Stitches Dialog", null, new Vector3(4, 1, 0));
		Talker(manager.DialogObjt).BounceTime = 0.3f;
		manager.DialogAnchor = Obj("Dialog Anchor");
		manager.SceneLight = Obj("Scene Light").AddComponent<Light>();
		manager.KnockedTorches = Obj("Knocked Torches");
		manager.KnockedTorches.SetActive(false);
		// the torches stand two levels under one holder, which the dark hides whole
		GameObject torches = Obj("Torches Row", null, default, Obj("Torches"));
		manager.Torches = new[] { Obj("Torch 1", null, new Vector3(-6, 2, 0), torches), Obj("Torch 2", null, new Vector3(6, 2, 0), torches) };
		manager.Filter = Blank;
		// 0 met, 1 beaten (then Cereza runs in), 2 with Cereza (he sits from line 2, rises at 6), 3 the dark, 4 Cereza
		// found, 5 she fell, 6 the ghosts, 7 met after sparing, 8 standing, 9 standing after sparing
		string[][] lines =
		{
			new[] { "So you came." }, new[] { "Enough... enough!" }, new[] { "Cereza!", "Stay back, girl.", "He beat me.", "...", "...", "...", "My sack... it turns..." },
			new[] { "The lights! Where is everyone?" }, new[] { "Cereza, light the bombs with me." }, new[] { "Cereza fell!" },
			new[] { "We are the ghosts of this castle. Come." }, new[] { "You finished them all?" }, new[] { "Let us dance, little one." },
			new[] { "You spared my children. Now dance!" },
		};
		foreach (string[] talk in lines)
		{
			var chooser = new DialogPrefChooserScript();
			foreach (string line in talk) chooser.Dialogs.Add(new DialogBuilder { Name = "Mr Stitches", Line1 = line });
			manager.Dialogs.Add(chooser);
		}
		// 0 deadlines, 2 fade in a frame (x 2.25; x 0.25 into the dark, x 3 at the end), 3 fade out a frame, 4 time held
		// black, 5 6 the ghosts' place beside the player and Cereza, 7 the ghosts carrying, 8 Mr Shadow seen, 9 the light
		// in the dark, 10 the bombs gone, 11 Cereza leaving
		manager.Values.AddRange(BossValues(0, 0, 0.02f, 0.05f, 1, 1.5f, 1, 1.5f, 1, 0.2f, 1, 1));
		manager.Sounds.AddRange(Enumerable.Range(0, 10).Select(i => new AudioClipsBuilder { ClipName = "Sound " + i, Clip = Silence }));
		// the masked children the player may have spared on the way (all spared: other lines and trophy 38)
		manager.MinionsPrefs = new[] { "MaskedChild1Spared", "MaskedChild2Spared" };
		manager.Phase1Song = manager.Phase1Metro = manager.Phase2Song = manager.Phase2Metro = Silence;
		manager.PreFightElizabethDialog = Obj("Eli Pre Fight");
		manager.Phase1ElizabethDialog = Obj("Eli Phase 1");
		manager.Phase2ElizabethDialog = Obj("Eli Phase 2");
		manager.SceneTitler = Obj("Scene Title");
		manager.TitlePhase1 = Obj("Title Phase 1");
		manager.TitlePhase1.SetActive(false);
		// the second title, its words and their shadow
		manager.TitlePhase2 = Obj("Title Phase 2");
		manager.TitlePhase2.AddComponent<TextMesh>().text = "Mr Shadow";
		GameObject under = Obj("Title Phase 2 Shadow", null, default, manager.TitlePhase2);
		under.AddComponent<TextMesh>();
		var copy = under.AddComponent<ShadowTextScript>();
		copy.TargetText = manager.TitlePhase2;
		copy.OffsetX = 0.05f;
		copy.OffsetY = -0.05f;
		copy.TextColor = Color.black;
		manager.TitlePhase2.SetActive(false);
		manager.CurrentProps = Obj("Current Props");
		manager.OldProps = Obj("Old Props");
		manager.OldProps.SetActive(false);
		MrStitchesDark(manager);

		// Mr Stitches standing, with the sack fight
		GameObject mr = Obj("Mr Stitches", "Enemy", new Vector3(4, 0.75f, 0));
		mr.SetActive(false);
		var body = mr.AddComponent<Rigidbody>();
		// he moves by his script; his colliders are off while he idles
		body.useGravity = false;
		body.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		var capsule = mr.AddComponent<CapsuleCollider>();
		capsule.radius = 0.4f;
		capsule.height = 1.5f;
		Box(mr, new Vector3(0.8f, 1.5f, 1), false);
		mr.AddComponent<AudioSource>();
		var sack = mr.AddComponent<MrStitchesSackFigthScr>();
		sack.Manager = manager;
		sack.Phase = MrStitchesSackFigthScr.Phases.FirstPhase;
		sack.Anims.AddRange(Enumerable.Range(0, 21).Select(i => new StringsBuilder("Anim " + i, "Mr Stitches Clip " + i)));
		sack.LowKick = StitchesAttack("Low Kick", StitchesAttacksBuilder.TypesOfAttack.PlainAttack, 1);
		sack.HighKick = StitchesAttack("High Kick", StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack, 1);
		sack.Hook = StitchesAttack("Hook", StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack, 1);
		sack.HighPunch = StitchesAttack("High Punch", StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack, 1);
		sack.GrabHook = StitchesAttack("Grab Hook", StitchesAttacksBuilder.TypesOfAttack.ExpulsionAttack, 3);
		sack.LeftPunchCombo = StitchesAttack("Left Combo", StitchesAttacksBuilder.TypesOfAttack.ComboAttack, 1);
		sack.RightPunchCombo = StitchesAttack("Right Combo", StitchesAttacksBuilder.TypesOfAttack.ComboAttack, 1);
		StitchesAttacksBuilder[] attacks = { sack.LowKick, sack.HighKick, sack.Hook, sack.HighPunch, sack.GrabHook, sack.LeftPunchCombo, sack.RightPunchCombo };
		sack.AttackSeries.AddRange(attacks);
		var clipNames = sack.Anims.Select(a => a.Text).Concat(attacks.SelectMany(a => new[] { a.AttackPrepAnim, a.AttackAnim, a.AttackSuccessAnim, a.AttackFailAnims, a.AttackRecoveryAnim }));
		tk2dSpriteAnimation clips = Library(clipNames, tk2dSpriteAnimationClip.WrapMode.Once);
		// his idle, down, shooting, rocketing, zig-zagging, tackle's run, carry and grind, talking beaten, throwing up, stunned and pushed loop
		foreach (int i in new[] { 0, 1, 3, 4, 5, 7, 8, 9, 14, 15, 16, 19 }) clips.clips[i].wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		Animated(mr, clips);
		// 0 deadlines, then his timings, speeds and distances
		// 0 1 deadlines, 2 retreat speed, 3 4 the edges he retreats and tackles to, 5 6 shooting, 7 8 between attacks, 9 10
		// between tackles, 13 a tackle each half of his HP, 14 15 attacks in a series, 16 HP bands, 17 18 punches in a
		// combo, 19 20 down, 21 backing up, 22 past the edges, 23 tackle speed, 24 27 dust, 26 stunned, 28 tackle damage,
		// 29 how far the player may fall behind, 30 the white fade, 31 the tackle's wind-up
		sack.Values.AddRange(BossValues(0, 0, 3, 2, 6, 2, 3, 1.5f, 2.5f, 30, 40, 0, 0, 2, 2, 3, 2, 2, 3, 2, 3, 1, 1, 6, 0.2f, 0, 1, 0.2f, 2, 12, 0.1f, 0.5f));
		sack.Sounds.AddRange(Enumerable.Range(0, 38).Select(i => new AudioClipsBuilder { ClipName = "Sound " + i, Clip = Silence }));
		sack.LeftDust = sack.RightDust = Puff("Stitches Dust");
		sack.PunchRockFabs = Fab("Punch Rock");
		// his shots stand as a wall (or a turning bar) across the way the player comes; his rocket flies from over him
		sack.ShotsAnchor = Obj("Shots Anchor", null, new Vector3(1, 1.5f, 0));
		sack.ShotsAnchor.SetActive(false);
		var sphere = sack.ShotsAnchor.AddComponent<StitchesShootingSphereSCr>();
		sphere.BreakParts = Puff("Sphere Parts");
		sphere.RottSpeed = 90;
		StitchesShots(sack.ShotsAnchor, "Stitches Shot", 4, new Vector3(0, 0.8f, 0));
		sack.RocketAnchor = Obj("Rocket Anchor", null, new Vector3(4, 3, 0));
		sack.RocketAnchor.SetActive(false);
		var rocket = sack.RocketAnchor.AddComponent<StitchesRocketAnchorScr>();
		rocket.Speed = 6;
		rocket.FlyTime = 2;
		StitchesShots(sack.RocketAnchor, "Rocket Shot", 3, new Vector3(0.4f, 0, 0));
		sack.LeftZigZagAnchor = Obj("Left ZigZag Anchor", null, new Vector3(-6, 3, 0));
		sack.LeftZigZagAnchor.SetActive(false);
		sack.LeftZigZagAnchor.AddComponent<StitchesZigZagAnchorScr>();
		StitchesShots(sack.LeftZigZagAnchor, "Left ZigZag Shot", 3, new Vector3(0.4f, 0, 0));
		sack.RightZigZagAnchor = Obj("Right ZigZag Anchor", null, new Vector3(6, 3, 0));
		sack.RightZigZagAnchor.SetActive(false);
		sack.RightZigZagAnchor.AddComponent<StitchesZigZagAnchorScr>();
		StitchesShots(sack.RightZigZagAnchor, "Right ZigZag Shot", 3, new Vector3(0.4f, 0, 0));
		sack.TrailerRenderer = Obj("Stitches Trail", null, default, mr);
		sack.TackleBoomObjt = Obj("Tackle Boom", null, default, mr);
		sack.TackleLightObjt = Obj("Tackle Light", null, default, mr);
		sack.TackleParticlerbjts = new GameObject[0];
		sack.Filtert = Blank;
		var hp = mr.AddComponent<BossHealthPointsScript>();
		hp.Boss = BossHealthPointsScript.TypesOfBosses.TheBoss;
		hp.MaxHp = 12;
		hp.BoomSound = hp.AuxSound = Silence;
		manager.MrStitches = mr;

		spawner.SpawnPosition6 = new Vector3(-8, 1, 0);
	}
	/// <summary>
	/// What follows his first defeat: Cereza running in, the sack left in the dark, the second Cereza by the bombs, the
	/// two ghosts, and Mr Shadow (his back patrolling, the shadow women in the middle and on the pillars).
	/// </summary>
	static void MrStitchesDark(MrStitchesFightManagerScr manager)
	{
		GameObject cereza = Obj("Phase 1 Cereza", null, new Vector3(12, 0.5f, 0));
		cereza.SetActive(false);
		var running = cereza.AddComponent<FirstSackDefeatCerezaScr>();
		running.TargetX = 6;
		running.MoveSpeed = 6;
		running.Anims.AddRange(new[] { new StringsBuilder("Run", "Cereza Run"), new StringsBuilder("Arrived", "Cereza Worried") });
		Animated(cereza, Library(running.Anims.Select(a => a.Text), tk2dSpriteAnimationClip.WrapMode.Loop));
		manager.Phase1DefeatCereza = cereza;

		manager.TheSack = Obj("The Sack");
		manager.TheSack.AddComponent<tk2dSprite>();
		manager.TheSack.SetActive(false);

		// Cereza in the dark, by the right wall, and the bombs the player lights with her
		GameObject dark = Obj("Phase 2 Cereza", null, new Vector3(11, 0.5f, 0));
		dark.SetActive(false);
		Box(dark, new Vector3(1, 1, 2), true);
		var waiting = dark.AddComponent<StitchesSecondPhaseCerezaScr>();
		waiting.Manager = manager;
		waiting.Anims.AddRange(new[] { new StringsBuilder("Idle", "Cereza Dark Idle"), new StringsBuilder("Fall", "Cereza Fall"), new StringsBuilder("Leave", "Cereza Leave") });
		tk2dSpriteAnimation darkClips = Library(waiting.Anims.Select(a => a.Text), tk2dSpriteAnimationClip.WrapMode.Loop);
		darkClips.clips[1].wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
		Animated(dark, darkClips);
		waiting.BombsScrs = new[] { 8f, 10f }.Select(x =>
		{
			GameObject bomb = Obj("Bomb " + x, null, new Vector3(x, 0.5f, 0));
			Box(bomb, new Vector3(1, 1, 2), true);
			var fuse = bomb.AddComponent<StitchesBombScr>();
			fuse.Anims.AddRange(new[] { new StringsBuilder("Off", "Bomb Off"), new StringsBuilder("On", "Bomb On") });
			Animated(bomb, Library(fuse.Anims.Select(a => a.Text), tk2dSpriteAnimationClip.WrapMode.Loop));
			fuse.LightSound = Silence;
			fuse.ExplosionFab = Puff("Bomb Explosion");
			return fuse;
		}).ToArray();
		manager.Phase2Cereza = dark;

		// the ghosts: beside the player and Cereza (0), down to them (1), up and away with them (2)
		manager.PlayerGhost = Obj("Player Ghost");
		manager.CerezaGhost = Obj("Cereza Ghost");
		foreach (GameObject ghost in new[] { manager.PlayerGhost, manager.CerezaGhost })
		{
			ghost.SetActive(false);
			var carrier = ghost.AddComponent<StitchesGhostScr>();
			carrier.Offsets = new[] { new Vector3(ghost == manager.PlayerGhost ? -1 : 1, 1, 0), new Vector3(0, 0.8f, 0), new Vector3(0, 4, 0) };
			carrier.MoveTime = 0.5f;
		}
		manager.CerezaGhost.GetComponent<StitchesGhostScr>().Carried = dark;
		manager.LastShadowSignOffset = new Vector3(0, 1.5f, 0);
		GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().InterrogationFab = Puff("Interrogation");

		GameObject shadow = Obj("Mr Shadow");
		shadow.SetActive(false);
		var stalker = shadow.AddComponent<MrShadowManagerScr>();
		stalker.Manager = manager;
		// 2 3 idle before the next round, 4 a single one stays, 5 6 7 8 random centres and their steps, 9 10 11 12 the
		// same for pillars, 13 14 how near they stand, 15 16 17 the scare and its frames and wait, 18 room left beside the
		// player, 19 its damage, 20 chance to frighten, 22 23 24 lingering, 26 27 the wait stretched once bombs are lit
		stalker.Values.AddRange(BossValues(0, 0, 5, 6, 1.5f, 2, 3, 0.6f, 0.8f, 2, 3, 0.6f, 0.8f, 6, 6, 1, 0.1f, 0.3f, 1, 1, 35, 0, 1.5f, 4, 6, 0, 1.5f, 2));
		stalker.JumpScares.Add(new JumpScareBuilder { ScareName = "Face", ScareSound = Silence, ScareImages = new[] { Blank, Blank } });
		stalker.ScareSounds.AddRange(Clips(1));
		stalker.Sounds.AddRange(Clips(2));
		stalker.MrBack = Obj("Mr Back", null, new Vector3(0, 2, 1), shadow);
		var patrol = stalker.MrBack.AddComponent<MrShadowBackPatrolScr>();
		// 2 3 the walls, 4 5 speeds, 9 10 its bob, 11 12 turning, 13 14 speed changes, 15 16 17 18 standing turned, 19
		// behind the player, 21 steps
		patrol.Values.AddRange(BossValues(0, 0, -12, 12, 1, 2, 0, 0, 0, 0.01f, 0.2f, 3, 5, 1, 2, 1, 1.5f, 0.3f, 0.6f, 2, 0, 0.5f));
		patrol.StepSounds = new[] { Silence };
		stalker.MrBack.AddComponent<tk2dSprite>();
		stalker.MrBack.AddComponent<AudioSource>();
		Obj("Sigh Anchor", null, new Vector3(0.5f, 0.5f, 0), stalker.MrBack).AddComponent<MrShadowBackSighAnchorScr>();
		stalker.ColumPartsAnchor = Obj("Column Parts", null, default, shadow);
		Obj("Column Dust", null, default, stalker.ColumPartsAnchor).AddComponent<ParticleSystem>();
		stalker.MiddlePartsAnchor = Obj("Middle Parts", null, default, shadow);
		Obj("Middle Dust", null, default, stalker.MiddlePartsAnchor).AddComponent<ParticleSystem>();
		GameObject Woman(string name, float x, bool swings)
		{
			GameObject anchor = Obj(name + " Anchor", null, new Vector3(x, 1, 0), shadow);
			GameObject woman = Obj(name, null, new Vector3(x, 1, 0), anchor);
			Box(woman, new Vector3(0.8f, 2, 2), true);
			woman.AddComponent<MrShadowPillarDetectionScr>().Manager = stalker;
			if (swings)
			{
				var swing = woman.AddComponent<MrShadowCenterScr>();
				swing.SideRightPos = new Vector3(0.5f, 0, 0);
				swing.MinRottSpeed = 10;
				swing.MaxRottSpeed = swing.MaxStartRott = swing.MaxRott = 20;
				swing.MinSpeedTime = swing.MinRottTime = 0.5f;
				swing.MaxSpeedTime = swing.MaxRottTime = 1;
			}
			woman.SetActive(false);
			return woman;
		}
		stalker.MrsCenters = new[] { -8, -4, 0, 4, 8 }.Select(x => Woman("Mrs Center " + x, x, true)).ToArray();
		stalker.MrsLeftPillars = new[] { -7, -3, 1, 5 }.Select(x => Woman("Mrs Left Pillar " + x, x, false)).ToArray();
		stalker.MrsRightPillars = new[] { -5, -1, 3, 7 }.Select(x => Woman("Mrs Right Pillar " + x, x, false)).ToArray();
		manager.MrShadow = shadow;
	}
}
