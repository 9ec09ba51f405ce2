// J31 Mr Stitches: the start's scene of the final fight, "Castle Final Fight" (the scene his room loads at the end of the
// second phase), with only the objects and inspector values its scripts read.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string MrStitchesFinal = "Castle Final Fight";

	static void RegisterMrStitches2Scenes()
	{
		Host.RegisterScene(MrStitchesFinal, BuildMrStitchesFinal);
		Watches.Add(MrStitchesFinalWatch);
	}

	static string MrStitchesFinalWatch()
	{
		var manager = Object.FindObjectOfType<StitchesFinalFightManager>();
		if (manager == null) return null;
		var sack = manager.MrStitches.GetComponent<MrStitchesSackFigthScr>();
		var hp = manager.MrStitches.GetComponent<BossHealthPointsScript>();
		string allies = (manager.GregLance.activeSelf ? ", lance" : "")
			+ (manager.GregPieces.Any(p => p.CurrState != FinalGregPieceScr.Staters.Idle) ? ", greg " + manager.GregPieces[0].CurrState : "")
			+ (manager.TBur.activeSelf ? ", t-bur " + manager.TBur.GetComponent<FinalTBurScr>().CurrState : "")
			+ (manager.KidsManager.CurrState != FinalKidsManagerScr.Staters.Idle ? ", kids " + manager.KidsManager.CurrState : "")
			+ (manager.FistSphere.gameObject.activeSelf ? ", sphere " + manager.FistSphere.CurrState : "")
			+ (manager.Salsero.gameObject.activeSelf ? ", salsero " + manager.Salsero.CurrState : "")
			+ (manager.PuzzleMan.gameObject.activeSelf ? ", puzzle man " + manager.PuzzleMan.CurrState : "");
		// his HP is set on his first frame
		string fight = manager.CurrState != StitchesFinalFightManager.Staters.Starting ? ", sack " + sack.CurrState + " " + sack.CurrAttackState + ", HP " + hp.CurrentHp + "/" + hp.MaxHp : "";
		return "final fight " + manager.CurrState + fight + allies;
	}

	/// <summary>A crowd drawn over the screen, switched off until the fight shows it.</summary>
	static CameraCrowdScr FinalCrowd(string name)
	{
		var crowd = Obj(name).AddComponent<CameraCrowdScr>();
		crowd.Audience.Add(new IconAndRectBuild { Recter = new Rect(0, 0, 80, 120), Texturer = Blank });
		crowd.Curver = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		crowd.Values = Vals(0, -100, 200, 10, 20, 0.2f, 0.3f, 0.5f, 1, 1, 2, 0, 900, 5, 8, 10, 10, 600, 650, 0.2f, 0.3f, 20, 30, 0.1f, 0.2f, 2, 3);
		crowd.enabled = false;
		return crowd;
	}

	/// <summary>One who comes in at the given x, off until the fight calls it, with a clip library of the given clips.</summary>
	static GameObject Ally(string name, float x, float y, params string[] clips)
	{
		GameObject go = Obj(name, null, new Vector3(x, y, 0));
		go.AddComponent<AudioSource>();
		Animated(go, Library(clips, tk2dSpriteAnimationClip.WrapMode.Loop));
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// The final fight: after his opening words the sack fight's third phase runs (shots that may scare, grabs, punches);
	/// his first grab holds the player until the Gregorys' pieces strike and the lance carries him off; then the fight
	/// goes on, and once his HP is down (to none) T-Bur, the Tims, the kids and the fist sphere come, the salsero's blow
	/// knocks him down for good, and the puzzle man leaves the crowd, talks and takes the player to The Ends Hallway.
	/// </summary>
	static void BuildMrStitchesFinal()
	{
		ScenePlayerSpawner spawner = Room(new Vector3(-6, 1, 0));
		GameObject.Find("Floor").tag = "Floor";
		BossMusicBox();
		NumberersSpawnerScr words = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		words.BigImpactVfxFab = Puff("Big Impact");

		GameObject go = Obj("Final Fight Manager");
		var manager = go.AddComponent<StitchesFinalFightManager>();
		manager.RegularCrowdScr = FinalCrowd("Crowd");
		manager.PuzzleCrowdScr = FinalCrowd("Puzzle Crowd");
		manager.DialogObjt = Obj("Final Dialog", null, new Vector3(4, 1, 0));
		Talker(manager.DialogObjt).BounceTime = 0.3f;
		// his opening words, the puzzle man's
		(string, string[])[] lines = { ("Mr Stitches", new[] { "You again? This world is mine!", "Then come, all of you." }), ("Puzzle Man", new[] { "Enough games.", "You are coming with me." }) };
		foreach ((string who, string[] talk) in lines)
		{
			var chooser = new DialogPrefChooserScript();
			foreach (string line in talk) chooser.Dialogs.Add(new DialogBuilder { Name = who, Line1 = line });
			manager.Dialogs.Add(chooser);
		}
		// his HP share at which the others come: none left
		manager.Values.AddRange(BossValues(0));
		manager.NextScene = EndsHallway;
		// the camera goes between the player and Alexa while the talks run
		var alexa = go.AddComponent<FinalAlexaDialogHelper>();
		alexa.Dialogger = manager.DialogObjt.GetComponent<DialogScript>();
		alexa.Alexa = Obj("Alexa", null, new Vector3(-10, 1, 0));
		alexa.AnchorObjt = Obj("Alexa Anchor");

		manager.MrStitches = FinalStitches();
		FinalGregorys(manager);
		FinalFriends(manager);
		FinalArena(manager);

		spawner.SpawnPosition6 = new Vector3(-6, 1, 0);
	}

	/// <summary>Mr Stitches standing with the sack fight's third phase: scare shots, grabs, punches and kicks.</summary>
	static GameObject FinalStitches()
	{
		GameObject mr = Obj("Mr Stitches", "Enemy", new Vector3(4, 0.75f, 0));
		var body = mr.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		var capsule = mr.AddComponent<CapsuleCollider>();
		capsule.radius = 0.4f;
		capsule.height = 1.5f;
		Box(mr, new Vector3(0.8f, 1.5f, 1), false);
		mr.AddComponent<AudioSource>();
		var sack = mr.AddComponent<MrStitchesSackFigthScr>();
		sack.Phase = MrStitchesSackFigthScr.Phases.ThirdPhase;
		sack.Anims.AddRange(Enumerable.Range(0, 21).Select(i => new StringsBuilder("Anim " + i, "Final Stitches Clip " + i)));
		sack.LowKick = StitchesAttack("Low Kick", StitchesAttacksBuilder.TypesOfAttack.PlainAttack, 1);
		sack.HighKick = StitchesAttack("High Kick", StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack, 1);
		sack.Hook = StitchesAttack("Hook", StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack, 1);
		sack.HighPunch = StitchesAttack("High Punch", StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack, 1);
		sack.GrabHook = StitchesAttack("Grab Hook", StitchesAttacksBuilder.TypesOfAttack.ExpulsionAttack, 1);
		sack.LeftPunchCombo = StitchesAttack("Left Combo", StitchesAttacksBuilder.TypesOfAttack.ComboAttack, 1);
		sack.RightPunchCombo = StitchesAttack("Right Combo", StitchesAttacksBuilder.TypesOfAttack.ComboAttack, 1);
		StitchesAttacksBuilder[] attacks = { sack.LowKick, sack.HighKick, sack.Hook, sack.HighPunch, sack.GrabHook, sack.LeftPunchCombo, sack.RightPunchCombo };
		var clipNames = sack.Anims.Select(a => a.Text).Concat(attacks.SelectMany(a => new[] { a.AttackPrepAnim, a.AttackAnim, a.AttackSuccessAnim, a.AttackFailAnims, a.AttackRecoveryAnim }));
		tk2dSpriteAnimation clips = Library(clipNames, tk2dSpriteAnimationClip.WrapMode.Once);
		// his idle, down, shooting, rocketing, zig-zagging, talking, stunned and pushed, and the grab held, loop
		foreach (int i in new[] { 0, 1, 3, 4, 5, 14, 16, 19 }) clips.clips[i].wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		clips.clips.First(c => c.name == sack.GrabHook.AttackSuccessAnim).wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		// the high kick hits twice in this phase, on frames 2 and 11
		clips.clips.First(c => c.name == sack.HighKick.AttackAnim).frames = Enumerable.Range(0, 12).Select(_ => new tk2dSpriteAnimationFrame()).ToArray();
		Animated(mr, clips);
		// 2 retreat speed, 3 4 the edges, 5 6 shooting, 7 8 between attacks, 14 15 attacks in a series, 16 HP bands, 17 18
		// punches in a combo, 19 20 down, 28 29 a pause in a combo, 30 its chance
		sack.Values.AddRange(BossValues(0, 0, 3, 2, 7, 2, 3, 1, 1.5f, 30, 40, 0, 0, 2, 2, 3, 2, 2, 3, 3, 4, 1, 1, 6, 0.2f, 0, 1, 0.2f, 0.3f, 0.5f, 30, 0.5f));
		sack.Sounds.AddRange(Clips(38));
		sack.LeftDust = sack.RightDust = Puff("Final Stitches Dust");
		sack.PunchRockFabs = Puff("Final Punch Rock");
		// a scary shot hit spawns this over the screen
		sack.JumpScareFab = Puff("Stitches Scare");
		// his shots fall and rise over the way the player comes
		sack.ShotsAnchor = Obj("Final Shots Anchor", null, new Vector3(-1, 2.5f, 0));
		var sphere = sack.ShotsAnchor.AddComponent<StitchesShootingSphereSCr>();
		sphere.BreakParts = Puff("Final Sphere Parts");
		sphere.RottSpeed = 90;
		foreach (MrProjectileScr ball in StitchesShots(sack.ShotsAnchor, "Stitches Shot", 4, new Vector3(1.2f, 0, 0)))
		{
			ball.MinMoveSpeed = 1;
			ball.MaxMoveSpeed = 2;
			ball.OffsetFromCenter = 6;
			ball.MovingVect = new Vector3(0, -1, 0);
		}
		sack.ShotsAnchor.SetActive(false);
		sack.RocketAnchor = Obj("Final Rocket Anchor");
		var rocket = sack.RocketAnchor.AddComponent<StitchesRocketAnchorScr>();
		rocket.Speed = 6;
		rocket.FlyTime = 2;
		StitchesShots(sack.RocketAnchor, "Final Rocket Shot", 3, new Vector3(0.4f, 0, 0));
		sack.RocketAnchor.SetActive(false);
		sack.LeftZigZagAnchor = Obj("Final Left ZigZag Anchor");
		sack.LeftZigZagAnchor.AddComponent<StitchesZigZagAnchorScr>();
		StitchesShots(sack.LeftZigZagAnchor, "Final Left ZigZag Shot", 3, new Vector3(0.4f, 0, 0));
		sack.LeftZigZagAnchor.SetActive(false);
		sack.RightZigZagAnchor = Obj("Final Right ZigZag Anchor");
		sack.RightZigZagAnchor.AddComponent<StitchesZigZagAnchorScr>();
		StitchesShots(sack.RightZigZagAnchor, "Final Right ZigZag Shot", 3, new Vector3(0.4f, 0, 0));
		sack.RightZigZagAnchor.SetActive(false);
		sack.TackleParticlerbjts = new GameObject[0];
		sack.Filtert = Blank;
		var hp = mr.AddComponent<BossHealthPointsScript>();
		hp.Boss = BossHealthPointsScript.TypesOfBosses.TheBoss;
		hp.MaxHp = 8;
		hp.BoomSound = hp.AuxSound = Silence;
		return mr;
	}

	/// <summary>The Gregorys: a head in the stands whose two pieces strike him, and the lance that carries him across.</summary>
	static void FinalGregorys(StitchesFinalFightManager manager)
	{
		GameObject head = Obj("Greg Head", null, new Vector3(-9, 3, 0));
		head.AddComponent<tk2dSprite>();
		manager.GregPieces = new[] { ("Greg Arm", new Vector3(-1, 0.3f, 0)), ("Greg Leg", new Vector3(1, 0.3f, 0)) }.Select(p =>
		{
			GameObject piece = Obj(p.Item1, null, head.transform.position);
			Box(piece, new Vector3(0.5f, 0.5f, 1), true);
			piece.AddComponent<AudioSource>();
			var greg = piece.AddComponent<FinalGregPieceScr>();
			greg.MrStitches = manager.MrStitches;
			greg.Trailert = Obj(p.Item1 + " Trail", null, default, piece);
			greg.HeadObjt = head;
			greg.UnflippedFollowingOffset = new Vector3(p.Item2.x, -0.5f, 0.05f);
			greg.FlippedFollowingOffset = new Vector3(-p.Item2.x, -0.5f, 0.05f);
			greg.UnflippedAnims.AddRange(new[] { new StringsBuilder("Idle", p.Item1 + " Idle"), new StringsBuilder("Attack", p.Item1 + " Attack") });
			greg.FlippedAnims.AddRange(new[] { new StringsBuilder("Idle", p.Item1 + " Idle Flipped"), new StringsBuilder("Attack", p.Item1 + " Attack Flipped") });
			Animated(piece, Library(greg.UnflippedAnims.Concat(greg.FlippedAnims).Select(a => a.Text), tk2dSpriteAnimationClip.WrapMode.Loop));
			// 3 4 how fast it follows the head, 5 6 how often that changes, 7 8 the wind-up, 9 how far it stands off him,
			// 10 its tilt, 11 12 the strike's speed and backswing, 13 its reach
			greg.Values.AddRange(BossValues(0, 0, 0, 0.1f, 0.2f, 1, 2, 1, 1.5f, 2, 30, 8, 0.2f, 0.6f));
			greg.Sounds.AddRange(Clips(2));
			greg.StitchDirOffset = p.Item2.normalized;
			return greg;
		}).ToArray();

		manager.GregLance = Obj("Greg Lance");
		var lance = manager.GregLance.AddComponent<FinalGregLanceScr>();
		lance.MrStitches = manager.MrStitches;
		lance.Trailert = Obj("Lance Trail", null, default, manager.GregLance);
		lance.HittingSound = Silence;
		// 0 1 where it comes from beside him, 2 its reach, 3 its speed, 4 where it drops him, 5 where it leaves
		lance.Values.AddRange(BossValues(-6, 0, 0.8f, 8, 10, 16));
		manager.GregLance.SetActive(false);
	}

	/// <summary>T-Bur, the Tims, the kids, the fist sphere, the salsero and the puzzle man, each off until the fight calls it.</summary>
	static void FinalFriends(StitchesFinalFightManager manager)
	{
		manager.TBur = Ally("Final T-Bur", 20, 0.75f, "T-Bur Walk", "T-Bur Stand");
		var tbur = manager.TBur.AddComponent<FinalTBurScr>();
		tbur.Anims.AddRange(new[] { new StringsBuilder("Walk", "T-Bur Walk"), new StringsBuilder("Stand", "T-Bur Stand") });
		// 2 dust, 3 speed, 4 where he stops, 5 the wait there
		tbur.Values.AddRange(BossValues(0, 0, 0.3f, 6, 13, 0.5f));
		tbur.RightDuster = Puff("T-Bur Dust");
		tbur.MovingSound = Silence;
		tbur.MrStitches = manager.MrStitches;

		manager.Tims = Ally("Final Tims", -20, 0.5f, "Tims Walk");
		manager.Tims.AddComponent<TheTimsAnimsScr>().enabled = false;
		var tims = manager.Tims.AddComponent<FinalTimsScr>();
		tims.MoveSpeed = 6;
		tims.TargetX = -13;
		tims.MrStitches = manager.MrStitches;

		GameObject kids = Obj("Final Kids");
		manager.KidsManager = kids.AddComponent<FinalKidsManagerScr>();
		manager.KidsManager.LittleOnes = new[] { 22f, 23f }.Select(x =>
		{
			GameObject kid = Ally("Kid " + x, x, 0.3f, "Kid Walk", "Kid Idle");
			var mover = kid.AddComponent<FinalKidsMoverScr>();
			mover.MovingAnim = "Kid Walk";
			mover.IdleAnim = "Kid Idle";
			mover.TargetX = x - 8;
			mover.MoveSpeed = 6;
			mover.MovingSound = Silence;
			return kid;
		}).ToArray();

		// the fist sphere: grows out, holds, recedes, flashes three times and bursts
		GameObject fist = Obj("Fist Sphere");
		fist.AddComponent<AudioSource>();
		fist.AddComponent<MeshRenderer>();
		manager.FistSphere = fist.AddComponent<FinalAttackSphereScr>();
		manager.FistSphere.StartPos = new Vector3(-4, 2, 0);
		manager.FistSphere.EndPos = new Vector3(2, 3, 0);
		manager.FistSphere.StartSize = Vector3.one;
		manager.FistSphere.EndSize = Vector3.one * 3;
		manager.FistSphere.RecededSize = Vector3.one * 0.5f;
		manager.FistSphere.ExplodingSize = Vector3.one * 6;
		manager.FistSphere.StartGrowTime = manager.FistSphere.GrowHoldTime = manager.FistSphere.RecededTimeHold = 0.5f;
		manager.FistSphere.EndGrowTime = manager.FistSphere.FinalRecedeTime = manager.FistSphere.ExplodingTime = 1;
		manager.FistSphere.MinRottSpeed = 30;
		manager.FistSphere.MaxRottSpeed = 60;
		manager.FistSphere.MinRottTime = 0.5f;
		manager.FistSphere.MaxRottTime = 1;
		manager.FistSphere.WoomWoomCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		manager.FistSphere.WoomWoomOffset = 0.2f;
		manager.FistSphere.WoomWoomTime = 0.5f;
		manager.FistSphere.WhiteFilter = Blank;
		manager.FistSphere.FilterTime = 0.1f;
		manager.FistSphere.ParticlerObjt = Obj("Fist Burst");
		manager.FistSphere.ParticlerObjt.SetActive(false);
		manager.FistSphere.Sounds.AddRange(Clips(4));
		fist.SetActive(false);

		// the salsero: from the side he rises and blows him down (his spew is the particles that reach him), then from the
		// back
		GameObject salsero = Obj("Final Salsero");
		manager.Salsero = salsero.AddComponent<FinalFightSalseroScr>();
		manager.Salsero.MrStitches = manager.MrStitches;
		manager.Salsero.SideSalsero = Ally("Side Salsero", 14, -2, "Salsero Up", "Salsero Prep", "Salsero Blow");
		var side = manager.Salsero.SideSalsero.AddComponent<FinalSideSalseroScr>();
		side.Manager = manager.Salsero;
		side.Anims.AddRange(new[] { new StringsBuilder("Up", "Salsero Up"), new StringsBuilder("Prep", "Salsero Prep"), new StringsBuilder("Blow", "Salsero Blow") });
		manager.Salsero.SideSalsero.GetComponent<tk2dSpriteAnimator>().Library.clips[1].wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
		// 2 rising speed, 3 the top, 4 the wait below, 5 the blow, 7 where it pushes him, 8 the wait after
		side.Values.AddRange(BossValues(0, 0, 6, 2, 0.3f, 1, 0, 12, 0.3f));
		side.Sounds.AddRange(Clips(2));
		side.Particler = Obj("Salsero Spew", null, default, manager.Salsero.SideSalsero).AddComponent<ParticleSystem>();
		side.Particler.gameObject.AddComponent<SalseroFinalSpewSCr>().SideSalseroScr = side;
		manager.Salsero.BackSalsero = Obj("Back Salsero", null, new Vector3(0, -2, 2));
		manager.Salsero.BackSalsero.AddComponent<FinalBackSalseroScr>().Values.AddRange(BossValues(0, 0, 6, 2, -3));
		manager.Salsero.BackSalsero.SetActive(false);
		salsero.SetActive(false);

		// the puzzle man leaves the crowd, and the glitch he brings grows behind him
		GameObject puzzle = Ally("Puzzle Man", 12, 3, "Puzzle Appear", "Puzzle Angry", "Puzzle Charge");
		puzzle.GetComponent<tk2dSpriteAnimator>().Library.clips[0].wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
		Box(puzzle, new Vector3(1, 1, 2), true);
		manager.PuzzleMan = puzzle.AddComponent<FinalStitchPuzzleManScr>();
		manager.PuzzleMan.Anims.AddRange(new[] { new StringsBuilder("Appear", "Puzzle Appear"), new StringsBuilder("Angry", "Puzzle Angry"), new StringsBuilder("Charge", "Puzzle Charge") });
		manager.PuzzleMan.Values.AddRange(BossValues(8));
		manager.PuzzleMan.Sounds.AddRange(Clips(4));
		manager.PuzzleMan.MrStitches = manager.MrStitches;
		GameObject glitch = Obj("Puzzle Sphere", null, new Vector3(12, 3, 1), puzzle);
		glitch.AddComponent<AudioSource>();
		glitch.AddComponent<MeshRenderer>();
		var grow = glitch.AddComponent<FinalPuzzleSphereScr>();
		grow.FastGrowSpeed = 4;
		grow.FastBoomSize = 2;
		grow.SlowGrowSpeed = 0.5f;
		grow.SphereColors = new[] { Color.white, new Color(1, 0, 1, 1) };
		var wall = Obj("Glitch Wall", null, new Vector3(12, 3, 2), puzzle).AddComponent<FinalGlitchWallScr>();
		wall.FinalSizer = new Vector3(4, 6, 1);
		wall.WidthLerpSpeed = wall.HeighLerpSpeed = 4;
		wall.DetectOffset = 0.05f;
		tims.PuzzleMan = puzzle;
	}

	/// <summary>The arena's lights: dimmed toward its ends, and the lightning's flashes.</summary>
	static void FinalArena(StitchesFinalFightManager manager)
	{
		Light[] lights = { Obj("Arena Light Left", null, new Vector3(-8, 5, 0)).AddComponent<Light>(), Obj("Arena Light Right", null, new Vector3(8, 5, 0)).AddComponent<Light>() };
		var modder = Obj("Arena Lights").AddComponent<FinalFightLightModderScr>();
		modder.Lights = lights;
		modder.ModOffset = 0.5f;
		modder.MinX = -12;
		modder.MaxX = 12;
		modder.MinWaneTime = 1;
		modder.MaxWaneTime = 2;
		modder.MaxWaneOffset = 0.2f;
		modder.WaneCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		var storm = Obj("Lightning").AddComponent<FinalLightningManagerScr>();
		storm.Manager = manager;
		// 3 4 the flash in and out, 5 near enough, 7 8 between flashes, 9 10 held
		storm.Values.AddRange(BossValues(0, 0, 0, 8, 4, 0.05f, 0, 4, 6, 0.1f, 0.2f));
		storm.Filter = Blank;
		storm.GuiColor = Color.white;
		storm.FilterMaxOpp = 0.6f;
		storm.ThunderSounds.AddRange(Clips(1));
		var layer = new LightAndIntentsBuilderHolder();
		layer.Lightts.Add(new LightAndIntentBuilder { Lightt = Obj("Storm Light", null, new Vector3(0, 8, 0)).AddComponent<Light>() });
		storm.Lightts.Add(layer);
	}
}
