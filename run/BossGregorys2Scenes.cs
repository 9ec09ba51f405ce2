// J29 the Gregorys: the start's scenes of Grand Greg's and Ghost Von Gregory's fights, with only the objects and inspector values their scripts read.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string GrandGreg = "Grand Greg Fight";

	static void RegisterGregorys2Scenes()
	{
		Host.RegisterScene(GrandGreg, BuildGrandGreg);
		Watches.Add(GrandGregWatch);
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
		// the hall's floor is of tiles
		for (int i = 0; i < 10; i++) Box(Obj("Floor Tile " + i, "Floor", new Vector3(-9 + 2 * i, -0.25f, 0)), new Vector3(2, 0.5f, 4), false);
		Box(Obj("Left Wall", null, new Vector3(-10.5f, 3, 0)), new Vector3(1, 6, 4), false);
		Box(Obj("Right Wall", null, new Vector3(10.5f, 3, 0)), new Vector3(1, 6, 4), false);

		GameObject manager = Obj("Super Gregory Manager", null, new Vector3(4, 2, 0));
		var greg = manager.AddComponent<GrandGregFightScript>();
		// 0 next attack, 1/2 wait before an attack, 3 how long the landed head lies, 4 when it gets up
		greg.Values.AddRange(BossValues(0, 1.5f, 2.5f, 3, 0));
		greg.Pieces = new GrandGregFightScript.GregPiecesBuilder
		{
			GregHeadObj = GregHead(new Vector3(4, 3.4f, 0)),
			GregTorsoObj = GregTorso(new Vector3(4, 2.4f, 0)),
			LanceObj = GregPiece<GranGregLance>("Grand Greg Lance", new Vector3(5.4f, 0.6f, 0), new Vector3(1.4f, 0.3f, 1),
				new[] { "Idle", "Thrust", "Tired", "Death" }, 0, 1, 2, 1, 3, 6, 0.5f, 0, 2),
			ArmsObjs = new[] { GregPiece<GranGregArm>("Grand Greg L Arm", new Vector3(3, 2.4f, 0), new Vector3(0.5f, 0.8f, 1),
				new[] { "L Idle", "R Idle", "L Wind", "R Wind", "L Punch", "R Punch", "L Tired", "R Tired", "L Hurt", "R Hurt", "-", "-", "L Death", "R Death" },
				0, 1, 2, 1, 3, 0.8f, 6, 0.4f, 0, 0, 0, 0, 0, 0, 0, 0, 2) },
			LegsObjs = new[] { GregPiece<GranGregLeg>("Grand Greg L Leg", new Vector3(3.6f, 1.4f, 0), new Vector3(0.4f, 0.9f, 1),
				new[] { "L Idle", "R Idle", "L Kick", "R Kick", "L Tired", "R Tired", "L Death", "R Death" },
				0, 1, 2, 1, 3, 5, 0.5f, 0, 2) },
		};
		// the way back to the castle
		BossDoor("Castle Door", new Vector3(9, 1, 0), Play);
		spawner.SpawnPosition6 = new Vector3(-6, 1, 0);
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
	static GameObject GregBody(string name, Vector3 at, string[] clips)
	{
		GameObject go = Obj(name, "Enemy", at);
		var body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		// death and hurt clips play once
		var lib = Library(clips.Select(c => name + " " + c).Append("Death Boom2"), tk2dSpriteAnimationClip.WrapMode.Loop);
		foreach (var clip in lib.clips.Where(c => c.name.EndsWith("Death") || c.name.EndsWith("Hurt") || c.name == "Death Boom2")) clip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
		Animated(go, lib);
		return go;
	}

	static GameObject GregHead(Vector3 at)
	{
		string[] clips = { "Idle", "Hurt", "Launched" };
		GameObject go = GregBody("Grand Greg Head", at, clips);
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

	static GameObject GregTorso(Vector3 at)
	{
		string[] clips = { "Idle", "Launch", "Landing", "Tired", "Hurt" };
		GameObject go = GregBody("Grand Greg Torso", at, clips);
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
	static GameObject GregPiece<T>(string name, Vector3 at, Vector3 size, string[] clips, params float[] values) where T : MonoBehaviour
	{
		GameObject go = GregBody(name, at, clips);
		Box(go, size, true).enabled = false;
		MonoBehaviour piece = go.AddComponent<T>();
		var anims = (System.Collections.Generic.List<StringsBuilder>)typeof(T).GetField("Anims").GetValue(piece);
		anims.AddRange(clips.Select((c, i) => new StringsBuilder("Anim " + i, name + " " + c)));
		((System.Collections.Generic.List<FloatsBuilder>)typeof(T).GetField("Values").GetValue(piece)).AddRange(BossValues(values));
		GregPieceHp(go);
		return go;
	}
}
