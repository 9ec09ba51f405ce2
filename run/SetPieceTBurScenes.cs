// The start's scene for J33 T-Bur ("Factory T-Bur Scene Small", as GameOverPlayerScript names it): the fight in the
// flooded factory, only the objects and inspector values its scripts read.
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	public const string TBur = "Factory T-Bur Scene Small";

	static void RegisterTBurScenes()
	{
		Host.RegisterScene(TBur, BuildTBur);
		Watches.Add(() => Object.FindObjectOfType<TBurFightManager>() is TBurFightManager m
			? "t-bur " + m.CurrState + " " + m.CurrDamageLevel + ", he is " + m.Tbur.GetComponent<TburFightScr>().CurrState + ", water level " + m.WaterManager.CurrFluidLevel + " " + m.WaterManager.CurrFluidState + ", switches " + m.SwitchesAnchor.CurrState : null);
		Watches.Add(() => Object.FindObjectOfType<MajorLazerSwitchScr>() is MajorLazerSwitchScr s ? "lazer switch " + s.CurrState + ", turret " + Object.FindObjectOfType<MajorLazerScr>().CurrTurretState : null);
		Watches.Add(() => Object.FindObjectOfType<TBurFightManager>() != null && Object.FindObjectsOfType<FactoryTurrestScr>().Where(t => t.CurrTurretState != FactoryTurrestScr.TurretStates.StandBy).Select(t => t.name + " " + t.CurrTurretState).ToList() is var on && on.Count > 0 ? "turrets " + string.Join(", ", on) : null);
		Watches.Add(() => Object.FindObjectOfType<TBurWaterOverWhirlsScr>() is TBurWaterOverWhirlsScr w && w.WhirlsScrs.FirstOrDefault(a => a.CurrState == TBurWaterWhirlsAnchorScr.Staters.Active) is TBurWaterWhirlsAnchorScr on ? on.name + " turning" : null);
	}

	/// <summary>
	/// The T-Bur fight: the player arrives at x = -8 on the factory floor, T-Bur waits in the water at x = 4. The water
	/// (behind the floor, z = 1) has four levels, its top at y = 0, 1, 2 and 3; the scene starts it at the top. The
	/// switch panel slides in from x = 12 to x = 9 with two switches moving up and down: T-Bur's tackles press them
	/// and each press lowers the water a level. The big laser switch rises at x = -4 while the water is gone; landing
	/// on it sets the big turret on the left wall (x = -12) aiming at the player; its shot hurts a floored T-Bur it
	/// meets. A floor turret (x = 0) and a wall turret (x = -12.5, moving between y = 5 and 2) join once he is hurt
	/// twice; two whirls (x = -2, 2) turn in the high water.
	/// </summary>
	static void BuildTBur()
	{
		ScenePlayerSpawner spawner = Room(new Vector3(-8, 1, 0));
		spawner.Scene1Alternative = Play;
		spawner.SpawnPosition1 = new Vector3(-8, 1, 0);
		spawner.SpawnPoint1Right = true;
		// the factory's second sound source (the water's and the switches' sounds)
		Obj("Secondary Au Source").AddComponent<AudioSource>();

		// ---- the water and its levels ----
		var water = Obj("Factory Water Manager").AddComponent<FactoryWorldWaterManager>();
		water.TBurScene = TBur;
		water.FluidObject = Obj("Factory Water", null, new Vector3(0, -1, 1));
		Box(water.FluidObject, new Vector3(30, 8, 0.5f), true);
		water.FluidLevels = Vals(-4, -3, -2, -1);
		water.FluidLevelsPref = Enumerable.Range(0, 4).Select(i => new StringsBuilder("Level " + i, "TBurFactoryWaterLevel" + i)).ToList();
		// [0] seconds before it moves, [1] speed, [2] shake force, [3] shake time
		water.Vals = Vals(0.5f, 4, 0.1f, 0.1f);
		water.SoundClips = Clips(3);
		water.ShakeCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		water.UseableSprite = "T-Bur Switch On";
		water.PressedSprite = "T-Bur Switch Off";
		water.UpperSwitches = new GameObject[0];

		// ---- the switch panel: hidden at x = 12, out at x = 9; its switches turned so their sideways move is up and down ----
		GameObject panel = Obj("T-Bur Switches", null, new Vector3(12, 0, 0));
		var anchor = panel.AddComponent<TburSwitchesAnchorScr>();
		anchor.Speed = 3;
		anchor.OutsideX = 9;
		water.DownerSwitches = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject go = water.DownerSwitches[i] = Obj("Water Switch " + (i + 1), null, new Vector3(12, 1 + 2 * i, 0), panel);
			go.transform.rotation = Quaternion.Euler(0, 0, 90);
			go.AddComponent<tk2dSprite>();
			Box(go, new Vector3(1, 1, 2), true);
			Box(go, new Vector3(0.8f, 0.8f, 2), true).enabled = false;
			var sw = go.AddComponent<TBurFightWaterSwitch>();
			sw.Type = i == 0 ? TBurFightWaterSwitch.SwitchTypes.UpMover : TBurFightWaterSwitch.SwitchTypes.DownMover;
			sw.OffsetX = 1;
			sw.Speed = 1;
			sw.SwitchSide = TBurFightWaterSwitch.Switchers.Right;
			sw.UseableSprite = water.UseableSprite;
			sw.PressedSprite = water.PressedSprite;
			sw.Damage = 1;
			sw.PushForce = 3;
			Inspect(sw, "Manager", water);
		}

		// ---- T-Bur and the fight ----
		GameObject tbur = Obj("T-Bur", "Explosion", new Vector3(4, 2, 0));
		// moved by his script; the body lets his box meet the switches, the player and the big laser
		tbur.AddComponent<Rigidbody>().isKinematic = true;
		Box(tbur, new Vector3(1.2f, 1.2f, 2), true);
		var him = tbur.AddComponent<TburFightScr>();
		him.Anims = Names("T-Bur", 5);
		Animated(tbur, Library(him.Anims.Select(a => a.Text), tk2dSpriteAnimationClip.WrapMode.Loop));
		// [0] the wait between tackles, [1] tackle speed, [2] longest tackle, [3] slide speed, [4] hurt time, [5] floor height
		him.Values = Vals(0.5f, 6, 3, 4, 1, 0.6f);
		// his tackle only tosses the player; the switches, the turrets and a mistimed big shot hurt
		him.Damage = 0;
		him.PushForce = 4;
		GameObject fight = Obj("T-Bur Fight Manager");
		var manager = him.Manager = fight.AddComponent<TBurFightManager>();
		manager.Tbur = tbur;
		manager.WaterManager = water;
		manager.SwitchesAnchor = anchor;
		manager.DefeatedPref = new PrefsBuilderScript("T.BurDefeated", 1);
		manager.DialogObjt = Obj("T-Bur Dialog");
		Talker(manager.DialogObjt);
		// [0] grounded, [1] sliding, [2] damaged (s), [3] turrets every (s)
		manager.Values = Vals(1.5f, 6, 2, 8);
		manager.Dialogs.Add(Say("T-Bur", "Nobody floods my factory but me!"));
		manager.Dialogs.Add(Say("T-Bur", "Turrets, wake up!"));
		manager.Dialogs.Add(Say("T-Bur", "My glasses... you win."));

		// ---- the big laser switch and the big turret ----
		GameObject big = Obj("Major Lazer Switch", null, new Vector3(-4, -0.5f, 0));
		var bigSprite = big.AddComponent<tk2dSprite>();
		Box(big, new Vector3(1.5f, 0.5f, 2), false);
		Box(big, new Vector3(1.5f, 0.3f, 2), false).enabled = false;
		var press = big.AddComponent<MajorLazerSwitchScr>();
		press.UseableSprite = "Lazer Switch On";
		press.PressedSprite = "Lazer Switch Off";
		press.BasePos = new Vector3(-4, -0.5f, 0);
		press.TopPos = new Vector3(-4, 0.25f, 0);
		press.Offset = 0.02f;
		press.Speed = 5;
		press.SwitchSound = Silence;
		GameObject wall = Obj("Major Lazer Anchor", null, new Vector3(-12, 1, 0));
		GameObject turret = Obj("Major Lazer", null, new Vector3(-12, 1, 0), wall);
		turret.AddComponent<AudioSource>();
		var major = turret.AddComponent<MajorLazerScr>();
		major.Anchor = wall.transform;
		major.SpawnPointTrans = Obj("Major Lazer Muzzle", null, new Vector3(-12, 0.4f, 0), turret).transform;
		// straight down is 0: it turns from up (180) to down (0) over the room to its right
		major.MinAngle = 0;
		major.MaxAngle = 180;
		major.StartTime = 1;
		major.ChargeTime = 1;
		major.AlmostTime = 0.3f;
		major.ShotTime = 0.5f;
		major.Particler = turret.AddComponent<ParticleSystem>();
		major.TargetAnims = Names("Lazer Target", 3);
		major.TargetObjt = Obj("Lazer Target");
		Animated(major.TargetObjt, Library(major.TargetAnims.Select(a => a.Text), tk2dSpriteAnimationClip.WrapMode.Loop));
		major.Sounds = Clips(4);
		GameObject shot = Obj("T-Bur Big Lazer");
		shot.AddComponent<Rigidbody>().isKinematic = true;
		Box(shot, new Vector3(0.6f, 0.3f, 2), true);
		var lazer = shot.AddComponent<TBurBigLazerScr>();
		lazer.Speed = 12;
		lazer.LifeTime = 2;
		lazer.Damage = 1;
		lazer.PushForce = 3;
		major.LaserFab = Host.MakePrefab(shot).transform;
		Inspect(press, "Manager", manager);
		Inspect(press, "TheMajor", major);
		Inspect(press, "Spritter", bigSprite);

		// ---- the turrets that join from the second hurt: one in the floor, one moving on the right wall ----
		GameObject fab = Obj("Factory Laser");
		var body = fab.AddComponent<Rigidbody>();
		body.useGravity = false;
		Box(fab, new Vector3(0.3f, 0.3f, 2), true);
		fab.AddComponent<Light>();
		fab.AddComponent<ParticleSystem>();
		fab.AddComponent<AudioSource>();
		var laser = fab.AddComponent<FactoryLaserScr>();
		laser.Lights = new[] { fab.GetComponent<Light>() };
		laser.Speed = 6;
		laser.ReSizerSpeed = 0.1f;
		laser.ImpactDrag = 5;
		laser.Damage = 1;
		laser.PushForce = 3;
		laser.FailsafeTime = 4;
		laser.IgnoredCollisions = new bool[0];
		laser.ImpactSound = Silence;
		Component laserFab = Host.MakePrefab(fab).transform;
		Host.RegisterResource("Prefabs/Level Prefabs/Factory/Factory Laser", laserFab);
		GameObject range = Obj("Turrets Range", null, new Vector3(0, 4, 0));
		Box(range, new Vector3(30, 10, 4), true);

		// turned over, so its straight down (0) points up
		GameObject floor = Obj("Floor Turret Base", null, new Vector3(0, 0.2f, 0));
		floor.transform.rotation = Quaternion.Euler(0, 0, 180);
		var timer = floor.AddComponent<TBurFloorTurretTimer>();
		timer.Timer = 1;
		manager.FloorTurrets = new[] { timer };
		Turret("Floor Turret", floor, laserFab, range, -80, 80);

		// turned a quarter, so its sideways move is up and down and its straight down (0) points right
		GameObject side = Obj("Wall Turret Rail", null, new Vector3(-12.5f, 5, 0));
		side.transform.rotation = Quaternion.Euler(0, 0, 90);
		var mover = side.AddComponent<TBurWallTurretMover>();
		mover.Side = TBurWallTurretMover.Siders.LeftTurret;
		mover.AtPos = TBurWallTurretMover.Poosers.Top;
		mover.MinY = 2;
		mover.MaxY = 5;
		mover.Speed = 2;
		manager.WallTurrets = new[] { mover };
		Turret("Wall Turret", side, laserFab, range, -80, 80);

		// ---- the whirls in the high water ----
		var whirls = Obj("T-Bur Whirls").AddComponent<TBurWaterOverWhirlsScr>();
		whirls.FightScr = manager;
		whirls.WaterManager = water;
		whirls.ElecRays = new GameObject[0];
		whirls.WhirlsScrs = new TBurWaterWhirlsAnchorScr[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject group = Obj("Whirl " + (i + 1), null, new Vector3(4 * i - 2, 2.5f, 0), whirls.gameObject);
			GameObject jet = Obj("Whirl Jet " + (i + 1), null, new Vector3(4 * i - 2, 2.5f, 0), group);
			jet.AddComponent<tk2dSprite>();
			jet.AddComponent<AudioSource>();
			Box(jet, new Vector3(1, 1, 2), true);
			var pull = jet.AddComponent<WaterJetScr>();
			pull.WhirlType = WaterJetScr.Typers.Fader;
			// [0] pull, [1] fade speed, [2] the alpha snap, [3] steps of the pull
			pull.Values = Vals(2, 4, 0.05f, 4);
			pull.UseSound = pull.IdleSound = Silence;
			whirls.WhirlsScrs[i] = group.AddComponent<TBurWaterWhirlsAnchorScr>();
		}
		// [0]-[2] timing it keeps, [3] [4] a whirl turns 2 to 3 s, [5] [6] then none for 1 to 2 s
		whirls.Values = Vals(0, 0, 0, 2, 3, 1, 2);
	}

	/// <summary>A tracking factory turret on its base, shooting the factory laser at a player in the range box.</summary>
	static void Turret(string name, GameObject stand, Component laser, GameObject range, float min, float max)
	{
		GameObject go = Obj(name, null, stand.transform.position, stand);
		go.transform.rotation = stand.transform.rotation;
		// the box its shots find it by (they take its aim from it)
		Box(go, new Vector3(0.4f, 0.4f, 2), true);
		var gun = go.AddComponent<FactoryTurrestScr>();
		gun.TurretType = FactoryTurrestScr.TurretTypes.TargetingTurret;
		gun.LaserFab = laser;
		gun.Anchor = range.transform;
		gun.SpawnPointTrans = Obj(name + " Muzzle", null, default, go).transform;
		gun.SpawnPointTrans.localPosition = new Vector3(0, -0.6f, 0);
		gun.StartTime = 0.5f;
		gun.ShotsTime = 2;
		gun.MinAngle = min;
		gun.MaxAngle = max;
		gun.ShootingSound = Silence;
	}
}
