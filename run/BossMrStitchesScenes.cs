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
		// his HP is set on his first frame
		string fight = manager.MrStitches.activeSelf && hp.CurrentHp != 0 ? ", sack " + sack.CurrState + " " + sack.CurrAttackState + ", HP " + hp.CurrentHp + "/" + hp.MaxHp : "";
		return "mr stitches " + manager.CurrFightState + fight;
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
		manager.Phase1DefeatCereza = Obj("Phase 1 Cereza");
		manager.Phase1DefeatCereza.SetActive(false);
		manager.SceneLight = Obj("Scene Light").AddComponent<Light>();
		manager.KnockedTorches = Obj("Knocked Torches");
		manager.Torches = new GameObject[0];
		manager.Phase2Cereza = Obj("Phase 2 Cereza");
		manager.Phase2Cereza.SetActive(false);
		manager.TheSack = Obj("The Sack");
		manager.PlayerGhost = Obj("Player Ghost");
		manager.PlayerGhost.SetActive(false);
		manager.CerezaGhost = Obj("Cereza Ghost");
		manager.CerezaGhost.SetActive(false);
		manager.MrShadow = Obj("Mr Shadow");
		manager.MrShadow.SetActive(false);
		manager.Filter = Blank;
		string[] lines = { "So you came.", "...", "...", "...", "...", "...", "...", "You finished them all?", "Let us dance, little one.", "You spared my children. Now dance!" };
		foreach (string line in lines)
		{
			var chooser = new DialogPrefChooserScript();
			chooser.Dialogs.Add(new DialogBuilder { Name = "Mr Stitches", Line1 = line });
			manager.Dialogs.Add(chooser);
		}
		// 0 deadlines, 2 fade in a frame (x 2.25), 3 fade out a frame, 4 time held black
		manager.Values.AddRange(BossValues(0, 0, 0.02f, 0.05f, 1, 0, 0, 0, 0, 0));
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
		manager.TitlePhase2 = Obj("Title Phase 2");
		manager.TitlePhase2.SetActive(false);
		manager.CurrentProps = Obj("Current Props");
		manager.OldProps = Obj("Old Props");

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
		sack.LowKick = StitchesAttack("Low Kick", StitchesAttacksBuilder.TypesOfAttack.PlainAttack, 2);
		sack.HighKick = StitchesAttack("High Kick", StitchesAttacksBuilder.TypesOfAttack.PlainAttack, 2);
		sack.Hook = StitchesAttack("Hook", StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack, 2);
		sack.HighPunch = StitchesAttack("High Punch", StitchesAttacksBuilder.TypesOfAttack.PlainAttack, 2);
		sack.GrabHook = StitchesAttack("Grab Hook", StitchesAttacksBuilder.TypesOfAttack.ExpulsionAttack, 3);
		sack.LeftPunchCombo = StitchesAttack("Left Combo", StitchesAttacksBuilder.TypesOfAttack.ComboAttack, 1);
		sack.RightPunchCombo = StitchesAttack("Right Combo", StitchesAttacksBuilder.TypesOfAttack.ComboAttack, 1);
		StitchesAttacksBuilder[] attacks = { sack.LowKick, sack.HighKick, sack.Hook, sack.HighPunch, sack.GrabHook, sack.LeftPunchCombo, sack.RightPunchCombo };
		sack.AttackSeries.AddRange(attacks);
		var clipNames = sack.Anims.Select(a => a.Text).Concat(attacks.SelectMany(a => new[] { a.AttackPrepAnim, a.AttackAnim, a.AttackSuccessAnim, a.AttackFailAnims, a.AttackRecoveryAnim }));
		tk2dSpriteAnimation clips = Library(clipNames, tk2dSpriteAnimationClip.WrapMode.Once);
		clips.clips[0].wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		Animated(mr, clips);
		// 0 deadlines, then his timings, speeds and distances
		sack.Values.AddRange(BossValues(Enumerable.Range(0, 32).Select(i => 1f).ToArray()));
		sack.Sounds.AddRange(Enumerable.Range(0, 38).Select(i => new AudioClipsBuilder { ClipName = "Sound " + i, Clip = Silence }));
		sack.LeftDust = sack.RightDust = Puff("Stitches Dust");
		sack.PunchRockFabs = Fab("Punch Rock");
		sack.ShotsAnchor = Obj("Shots Anchor", null, new Vector3(4, 3, 0));
		sack.ShotsAnchor.SetActive(false);
		sack.ShotsAnchor.AddComponent<StitchesShootingSphereSCr>().BreakParts = Puff("Sphere Parts");
		sack.RocketAnchor = Obj("Rocket Anchor", null, new Vector3(4, 3, 0));
		sack.RocketAnchor.SetActive(false);
		sack.RocketAnchor.AddComponent<StitchesRocketAnchorScr>();
		sack.LeftZigZagAnchor = Obj("Left ZigZag Anchor", null, new Vector3(-6, 3, 0));
		sack.LeftZigZagAnchor.SetActive(false);
		sack.LeftZigZagAnchor.AddComponent<StitchesZigZagAnchorScr>();
		sack.RightZigZagAnchor = Obj("Right ZigZag Anchor", null, new Vector3(6, 3, 0));
		sack.RightZigZagAnchor.SetActive(false);
		sack.RightZigZagAnchor.AddComponent<StitchesZigZagAnchorScr>();
		sack.TrailerRenderer = Obj("Stitches Trail", null, default, mr);
		sack.TackleBoomObjt = Obj("Tackle Boom", null, default, mr);
		sack.TackleLightObjt = Obj("Tackle Light", null, default, mr);
		sack.TackleParticlerbjts = new GameObject[0];
		sack.Filtert = Blank;
		var hp = mr.AddComponent<BossHealthPointsScript>();
		hp.Boss = BossHealthPointsScript.TypesOfBosses.TheBoss;
		hp.MaxHp = 20;
		hp.BoomSound = hp.AuxSound = Silence;
		manager.MrStitches = mr;

		spawner.SpawnPosition6 = new Vector3(-8, 1, 0);
	}
}
