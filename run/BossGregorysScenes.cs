// J29 the Gregorys: the start's scenes of their fights, with only the objects and inspector values their scripts read.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string VaronGregory = "Varon Von Gregory Fight";

	static string VaronWatch()
	{
		GameObject found = GameObject.Find("Varon Von Gregory");
		var baron = found != null ? found.GetComponent<ZombGregFightScript>() : null;
		if (baron == null) return null;
		var hp = baron.GetComponent<BossHealthPointsScript>();
		// his HP is set on his first frame
		if (hp.CurrentHp == 0 && baron.CurrGregState == ZombGregFightScript.ZombieGregStates.Waiting) return null;
		return "baron " + baron.CurrGregState + (baron.CurrGregState == ZombGregFightScript.ZombieGregStates.Walking ? " " + baron.CurrWalkState : "") + (hp.Defending ? " guarding" : "") + ", HP " + hp.CurrentHp + "/" + hp.MaxHp;
	}

	/// <summary>
	/// The Baron's hall: Varon Von Gregory waits at x 4, facing the player, his lance a platform. The player walks into
	/// him: from the front he guards and then slashes; from behind his back is open until he turns. Once fighting he
	/// walks at the player and slashes. Below 0 HP he is tired and the fight goes on into his knight of pieces (as Grand
	/// Greg's), whose end lets the player go to the door on the right.
	/// </summary>
	static void BuildVaronGregory()
	{
		ScenePlayerSpawner spawner = Room(new Vector3(-6, 1, 0));
		SilentBeat();
		GameObject.Find("Floor").tag = "Floor";
		Box(Obj("Left Wall", null, new Vector3(-9.5f, 3, 0)), new Vector3(1, 6, 4), false);
		Box(Obj("Right Wall", null, new Vector3(9.5f, 3, 0)), new Vector3(1, 6, 4), false);

		GameObject go = Obj("Varon Von Gregory", "Enemy", new Vector3(4, 0.75f, 0));
		var body = go.AddComponent<Rigidbody>();
		body.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		var capsule = go.AddComponent<CapsuleCollider>();
		capsule.radius = 0.4f;
		capsule.height = 1.5f;
		Box(go, new Vector3(0.6f, 1.5f, 1), false);
		go.AddComponent<AudioSource>();
		string[] names = { "Idle", "Walk", "Swing", "Hurt", "Tired Hurt", "Angry Swing", "Back Open", "Walk Back", "Flinch" };
		var baron = go.AddComponent<ZombGregFightScript>();
		baron.Anims.AddRange(names.Select((n, i) => new StringsBuilder("Anim " + i, "Varon Von Gregory " + n)));
		Animated(go, SpriteClips(("Varon Von Gregory Idle", 2, true), ("Varon Von Gregory Walk", 8, true),
			("Varon Von Gregory Swing", 4, false), ("Varon Von Gregory Hurt", 3, false), ("Varon Von Gregory Tired Hurt", 3, false),
			("Varon Von Gregory Angry Swing", 4, false), ("Varon Von Gregory Back Open", 2, true),
			("Varon Von Gregory Walk Back", 8, true), ("Varon Von Gregory Flinch", 2, false)));
		// the swing's second frame is the hit; the angry swing shows the same frames
		var sheet = go.GetComponent<tk2dSpriteAnimator>().Library;
		sheet.clips[5].frames = sheet.clips[2].frames;
		baron.AuClips.AddRange(Enumerable.Range(0, 3).Select(i => new AudioClipsBuilder { ClipName = "Sound " + i, Clip = Silence }));
		baron.StopingPrits = new[] { "Varon Von Gregory Walk 1", "Varon Von Gregory Walk 5" };
		// 0 walk speed, 1 turn time, 2 guard time, 3 slash hit, 4/5 push, 6 open back time, 7 reach, 8/9/10 dust,
		// 11 -, 12 angry wait, 13/14/16 deadlines, 15 backing-up time
		baron.Values.AddRange(BossValues(1.5f, 0.6f, 1.2f, 2, 4, 1, 1.5f, 1.5f, 0.3f, 0.8f, 0.6f, 0, 1, 0, 0, 1, 0));
		baron.PlatformObject = Obj("Lance Platform", null, new Vector3(-1, 0.6f, 0), go);
		Box(baron.PlatformObject, new Vector3(1.2f, 0.1f, 1), false);
		baron.PlatformObject.AddComponent<GregBladePlatSetter>();
		baron.PlatformObject.AddComponent<PlatformScript>();
		baron.ExclamationSign = Obj("Exclamation", null, new Vector3(0, 1.2f, 0), go);
		baron.ExclamationSign.SetActive(false);
		baron.DustObjects = new[] { Obj("Dust L", null, new Vector3(0, -0.7f, 0)), Obj("Dust R", null, new Vector3(0, -0.7f, 0)) };
		foreach (GameObject dust in baron.DustObjects) Animated(dust, Library(new[] { "Dust" }, tk2dSpriteAnimationClip.WrapMode.Once));
		var hp = go.AddComponent<BossHealthPointsScript>();
		hp.Boss = BossHealthPointsScript.TypesOfBosses.ZombieKnight;
		hp.MaxHp = 6;
		hp.XpAmount = 60;
		hp.BoomSound = hp.AuxSound = Silence;
		// beaten, he hands on to his knight of pieces; the way back to the castle
		GregTiles();
		var fight = Obj("Baron Fight Manager").AddComponent<VonGregFightManager>();
		fight.Gregory = go;
		fight.GrandGreg = GrandGregKnight();
		fight.GrandGreg.SetActive(false);
		BossDoor("Castle Door", new Vector3(8, 1, 0), Play);

		spawner.SpawnPosition6 = new Vector3(-6, 1, 0);
	}
}
