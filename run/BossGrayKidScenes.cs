// J28 Gray Kid: the start's scene of the fight, with only the objects and inspector values its scripts read.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string GrayKid = "Gray Kid Fight";

	static string GrayKidWatch()
	{
		GameObject found = GameObject.Find("Gray Kid");
		var kid = found != null ? found.GetComponent<GrayKidFightScript>() : null;
		if (kid == null) return null;
		var hp = kid.GetComponent<BossHealthPointsScript>();
		if (!kid.enabled) return "gray kid beaten, HP " + hp.CurrentHp + "/" + hp.MaxHp;
		string combat = kid.CurrMode == GrayKidFightScript.AttackModes.InCombat ? " " + kid.CurrCombatState : "";
		return "gray kid " + kid.CurrMode + combat + ", speed " + kid.CurrSpeed + ", HP " + hp.CurrentHp + "/" + hp.MaxHp;
	}

	/// <summary>
	/// The Gray Kid's arena (walls at x -10 and 8; he keeps to -7..7): the player arrives at the left and a step right crosses the trigger that lets
	/// the kid in. He runs, tackles from wall to wall, slashes (flying cuts), pogo-jumps and sky-dives, faster at each
	/// quarter of his HP; a dive into the floor leaves him stuck and open. Touching him starts close combat (sword:
	/// joystick button 2; he blocks unless stuck or stunned). At 0 HP he stops and the player gets his XP; the fight
	/// manager plays his talk, which gives the player back, and the door on the right leads back to the castle.
	/// </summary>
	static void BuildGrayKid()
	{
		ScenePlayerSpawner spawner = Room(new Vector3(-9, 1, 0));
		SilentBeat();
		GameObject.Find("Floor").tag = "Floor";
		// the arena's walls
		Box(Obj("Left Wall", null, new Vector3(-10.5f, 3, 0)), new Vector3(1, 6, 4), false);
		Box(Obj("Right Wall", null, new Vector3(8.5f, 3, 0)), new Vector3(1, 6, 4), false);

		GameObject go = Obj("Gray Kid", "Enemy", new Vector3(5, 0.5f, 0));
		go.SetActive(false);
		var body = go.AddComponent<Rigidbody>();
		body.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		// his feet: a narrow box the capsule's sides cover, so a touch from the side is one contact
		Box(go, new Vector3(0.3f, 0.1f, 1), false).center = new Vector3(0, -0.45f, 0);
		var kid = go.AddComponent<GrayKidFightScript>();
		kid.NonCaps = go.AddComponent<CapsuleCollider>();
		kid.NonCaps.radius = 0.3f;
		kid.NonCaps.height = 1;
		kid.CapsColl = go.AddComponent<CapsuleCollider>();
		kid.CapsColl.radius = 0.3f;
		kid.CapsColl.height = 1;
		kid.CapsColl.enabled = false;
		go.AddComponent<AudioSource>();
		kid.Anims.AddRange(Enumerable.Range(0, 23).Select(i => new StringsBuilder("Anim " + i, "Gray Kid Clip " + i)));
		tk2dSpriteAnimation clips = Library(kid.Anims.Select(a => a.Text), tk2dSpriteAnimationClip.WrapMode.Once);
		// idle, run, rise, fall, dive, stuck and stunned loop; hints, strikes, preps and cuts play once and move the fight on
		foreach (int i in new[] { 0, 6, 7, 10, 13, 14, 15, 20 }) clips.clips[i].wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		Animated(go, clips);
		kid.AuClips.AddRange(Enumerable.Range(0, 14).Select(i => new AudioClipsBuilder { ClipName = "Sound " + i, Clip = Silence }));
		kid.MinX = -7;
		kid.MaxX = 7;
		kid.FightMode = GrayKidFightScript.FightModes.RealFight;
		kid.AngryColor = new Color(1, 0.3f, 0.3f, 1);
		kid.Explosion = Obj("Gray Kid Boom", null, default, go);
		kid.Explosion.SetActive(false);
		kid.TrailerRenderer = Obj("Gray Kid Trail", null, default, go);
		kid.AngryParticler = Obj("Gray Kid Smoke", null, default, go).AddComponent<ParticleSystem>();
		kid.BlockEffects = Effects("Gray Kid Block", go);
		kid.VulnerableBalloon = Obj("Vulnerable Balloon", null, new Vector3(0, 1, 0), go);
		kid.AngryBalloon = Obj("Angry Balloon", null, new Vector3(0, 1, 0), go);
		kid.DoubleJumpFab = Puff("Double Jump Puff");
		kid.Projectiles = new Component[] { GrayKidCut("Gray Kid Cut Right"), GrayKidCut("Gray Kid Cut Left") };
		// 0 speed-up per quarter, 1 run, 2 pause, 3 tackle, 5 dive, 6 rise, 7 fall, 8 stuck time, 9 push, 10 cut speed,
		// 11 cut delay, 12 clash window, 14 quarters, 16 divisor, 17 attacks per run (+18), 19 charges before a dive
		// (+20), 22/23 faster, 24 close hit, 25 cut hit, 26 tackle hit, 27/28 jump, 29/30 high jump, 35/36 hit frames,
		// 37/38 stun, 39 stamina, 40 grace, 43 bound margin, 44/45/46 top, 47 dive speed-up, 48 dive hit, 49 pogo hit,
		// 50 out-of-bounds pause, 52 anger, 53 calm-down, 54 smoke
		kid.Values.AddRange(BossValues(1.1f, 8, 1, 8, 0, 8, 6, 10, 2.5f, 4, 6, 0.4f, 1.5f, 1, 4, 0, 4, 2, 1, 3, 0,
			0, 0.1f, 0.05f, 1, 1, 2, 2, 0.2f, 3.5f, 0.3f, 0, 0, 0, 0, 2, 2, 1.5f, 2.5f, 2, 0.6f, 0, 0, 1, 0.2f, 0.15f, 0.02f,
			1.1f, 2, 2, 0.5f, 0, 3, 1, 20));
		var hp = go.AddComponent<BossHealthPointsScript>();
		hp.Boss = BossHealthPointsScript.TypesOfBosses.GrayKid;
		hp.MaxHp = 10;
		hp.XpAmount = 80;
		hp.BoomSound = hp.AuxSound = Silence;

		var trigger = Obj("Gray Kid Trigger", null, new Vector3(-6, 1, 0));
		Box(trigger, new Vector3(1, 3, 2), true);
		trigger.AddComponent<OnTriggerEnabler>().ToEnable = new[] { go };

		var manager = Obj("Gray Kid Fight Manager").AddComponent<GrayKidFightManager>();
		manager.GrayKid = kid;
		manager.DialogObjt = Obj("Gray Kid Dialog");
		Talker(manager.DialogObjt);
		manager.Dialogs.Add(Say("Gray Kid", "Fine, you win... this time."));
		BossDoor("Castle Door", new Vector3(7, 1, 0), Play);

		spawner.SpawnPosition6 = new Vector3(-9, 1, 0);
	}

	/// <summary>A flying cut of the Gray Kid's slash: a trigger that hurts and pushes the player.</summary>
	static Component GrayKidCut(string name)
	{
		GameObject cut = Obj(name);
		Box(cut, new Vector3(0.4f, 0.6f, 1), true);
		cut.AddComponent<Rigidbody>().isKinematic = true;
		cut.AddComponent<tk2dSprite>();
		cut.AddComponent<HorizontalProjectile>().LifeTime = 2;
		return Host.MakePrefab(cut).transform;
	}
}
