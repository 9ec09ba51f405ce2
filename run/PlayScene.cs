// The playable scene of the start and the player prefab: only the objects and inspector values their scripts read.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	// ---- the playable scene ----

	/// <summary>The things every playable scene holds: camera, item database, draw manager, and a floor.</summary>
	static void BuildPlay()
	{
		GameObject cam = MainCamera();
		var follow = cam.AddComponent<Character_Follow>();
		follow.Explore_Distance = follow.OtherDistance = 5;
		follow.spped = follow.ZoomSpeed = 5;

		GameObject databases = Obj("Databases");
		GameObject items = Obj("Item Database", "Item Database", default, databases);
		items.AddComponent<ItemDatabase>();
		items.AddComponent<NumberersSpawnerScr>();
		items.AddComponent<DialogPitchHoldersScr>();
		var savers = items.AddComponent<SaveObjtsFabsScr>();
		savers.FileSaverFab = Host.MakePrefab(FileSaver()).transform;
		Obj("Draw Manager").AddComponent<DrawManagerScr>();

		Box(Obj("Floor", null, new Vector3(0, -0.5f, 0)), new Vector3(60, 1, 4), false);

		var spawner = Obj("Player Spawner").AddComponent<ScenePlayerSpawner>();
		spawner.HandyComp = Host.MakePrefab(Obj("Mr Handy Spot")).transform;
		spawner.JournalMinder = Host.MakePrefab(Obj("Journal Minder")).transform;
		spawner.SpawnPosition6 = spawner.ElseSpawn = new Vector3(0, 1, 0);
		spawner.SpawnPoint6Right = true;
		spawner.AdditionalSceneAlternatives = new string[0];
		spawner.Filter = spawner.WhiteFilter = Blank;
	}

	static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>The file saver that SaveObjtsFabsScr spawns: it writes SaveFile.dat a block of prefs a frame.</summary>
	static GameObject FileSaver()
	{
		var saver = Obj("File Saver").AddComponent<FileGameSaverFabScr>();
		saver.DoBlocksEveryFrames = 1;
		saver.PrefAmountPerFrame = saver.SlowerPrefAmountPerFrame = saver.FasterPrefAmountPerFrame = 20;
		saver.ListSplitterAmount = 1;
		return saver.gameObject;
	}

	/// <summary>The player prefab, "Prefabs/Main Character(Clone)".</summary>
	static GameObject Player()
	{
		GameObject go = Obj("Main Character", "Player");
		var body = go.AddComponent<Rigidbody>();
		body.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		Box(go, new Vector3(0.5f, 1f, 0.5f), false);
		go.AddComponent<AudioSource>();
		var moves = go.AddComponent<Explore_Movement>();
		Animated(go, Library(Enumerable.Range(0, 138).Select(i => "Player Clip " + i), tk2dSpriteAnimationClip.WrapMode.Once));
		for (int i = 0; i < 138; i++) moves.Anims.Add(new StringsBuilder("Anim " + i, "Player Clip " + i));
		for (int i = 0; i < 108; i++) moves.Values.Add(new FloatsBuilder("Value " + i, 1));
		for (int i = 0; i < 57; i++) moves.CharacterSounds.Add(new AudioClipsBuilder { ClipName = "Sound " + i, Clip = Silence });
		moves.Movement_Speed = 4;
		moves.Values[54].ParamValue = 6;
		moves.Values[57].ParamValue = 0.5f;
		moves.GroundDiff = 0.6f;
		moves.GroundMask = ~0;
		moves.EnemMask = ~0;
		moves.MaxStamina = moves.CurrStamina = 10;
		moves.AuSource1 = go.AddComponent<AudioSource>();
		moves.AuSource2 = go.AddComponent<AudioSource>();
		moves.Battle_HUD = Obj("Battle HUD", null, default, go);
		moves.Battle_Attack_HUD = Obj("Battle Attack HUD", null, default, go);
		moves.PlayerShield = Obj("Shield", null, default, go);
		moves.PlayerShield.AddComponent<PlayerShieldScr>().CoverSpriteObjt = Obj("Shield Cover", null, default, moves.PlayerShield);
		moves.PlayerShield.GetComponent<PlayerShieldScr>().CoverSpriteObjt.AddComponent<tk2dSprite>();
		var life = go.AddComponent<PlayerHeatlhScript>();
		life.CurrentHealth = life.MaxHealth = 10;
		go.AddComponent<PlayerPurseScript>();
		go.AddComponent<PlayerInventory>();
		go.AddComponent<PlayerDialogHolder>();
		go.AddComponent<DialogIconScript>();
		go.AddComponent<DialogBoxScript>();
		var talk = go.AddComponent<DialogScript>();
		talk.enabled = false;
		for (int i = 0; i < 7; i++) talk.Offsets.Add(new GuiXYoffsets());
		return go;
	}
}
