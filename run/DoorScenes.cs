// The start's scenes for J6 doors and elevators: only the objects and inspector values their scripts read.
// The main room's doors (a plain one and one locked by the Silver Key that lies to the left) lead to the hallway;
// the hallway's elevator leads back, and its cellar door moves the player inside the hallway.
using UnityEngine;

public static partial class Scenes
{
	public const string Hallway = "Castle Intro Hallway";

	/// <summary>The prefs a new game starts with for the main room's key and locked door (SceneItemPickUp reads 0 as taken).</summary>
	static readonly string[] DoorPrefsOnAtStart = { "CastleSilverKeyPickUp", "CastleSilverKeyObject", "CastleHallDoorLocked" };

	static string Arrival;
	static int ArrivalFrame;

	static void RegisterDoorScenes()
	{
		Host.RegisterScene(Hallway, BuildHallway);
		// where the scene's ScenePlayerSpawner puts the player, for the entry PastScene names
		Host.SceneLoaded += _ => { Arrival = null; ArrivalFrame = Time.frameCount + 2; };
		Watches.Add(() =>
		{
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if (Arrival == null && Time.frameCount >= ArrivalFrame && player != null && Object.FindObjectOfType<ScenePlayerSpawner>() != null)
			{
				Vector3 at = player.transform.position;
				Arrival = string.Format(System.Globalization.CultureInfo.InvariantCulture, "arrived in {0} from {1}: at ({2:0.00}, {3:0.00}) facing {4}",
					Application.loadedLevelName, PlayerPrefs.GetString("PastScene"), at.x, at.y, player.GetComponent<Explore_Movement>().right ? "right" : "left");
			}
			return Arrival;
		});
	}

	/// <summary>The main room's doors and key: called from BuildPlay. Who comes back from the hallway arrives at entry 2, by the doors.</summary>
	static void MainRoomDoors(ScenePlayerSpawner spawner)
	{
		spawner.Scene2Alternative = Hallway;
		spawner.SpawnPosition2 = new Vector3(12, 1, 0);
		spawner.SpawnPoint2Right = false;
		Door("Hall Door", new Vector3(12, 1, 0), EnterableDoorScript.DoorTypes.PressAndEnter, Hallway).PrefOnUse = new PrefsBuilderScript("CastleHallwayVisited", 1);
		EnterableDoorScript locked = Door("Locked Door", new Vector3(16, 1, 0), EnterableDoorScript.DoorTypes.NeedsKey, Hallway);
		locked.LockPref = "CastleHallDoorLocked";
		locked.KeyID = 1;

		// between the doors: an achievement zone (40, Arrived at The Ends Zone, has no other condition), on the build's service
		GameObject zone = Obj("Achievement Zone", null, new Vector3(14, 1, 0));
		Box(zone, new Vector3(1, 2, 2), true);
		var achievement = zone.AddComponent<AchievementTriggerScr>();
		achievement.AchievementNumber = 40;
		achievement.Prefs.Add(new PrefsBuilderScript("AchievementZoneSeen", 1));
		achievement.Requirements = new[] { AchievementTriggerScr.AdditReqs.MustBeExploring };

		GameObject key = Obj("Silver Key", null, new Vector3(-6, 0.5f, 0));
		Box(key, new Vector3(2, 1, 2), true);
		var pickUp = key.AddComponent<SceneItemPickUp>();
		pickUp.SceneObject = Obj("Silver Key Sprite", null, new Vector3(-6, 0.5f, 0));
		pickUp.SceneObject.AddComponent<tk2dSprite>();
		pickUp.PickUpPref = "CastleSilverKeyPickUp";
		pickUp.ObjectPref = "CastleSilverKeyObject";
		pickUp.Disappears = true;
		pickUp.ItemID = 1;
		pickUp.ActionIcon = Obj("Key Icon", null, new Vector3(-6, 1.5f, 0), key);
		pickUp.PickUpSound = Silence;
	}

	/// <summary>A door with its sprite (open or locked), its "It's locked." dialog and the black fade it draws.</summary>
	static EnterableDoorScript Door(string name, Vector3 at, EnterableDoorScript.DoorTypes type, string scene)
	{
		GameObject go = Obj(name, null, at);
		Box(go, new Vector3(2, 2, 2), true);
		go.AddComponent<AudioSource>();
		DialogScript dialog = Talker(go);
		dialog.BounceTime = 0.3f;
		dialog.Dialogs.Add(new DialogBuilder { Name = "Door", Line1 = "It's locked." });
		var door = go.AddComponent<EnterableDoorScript>();
		door.TypeOfDoor = type;
		door.LoadScene = scene;
		door.PrefOnUse = new PrefsBuilderScript("", 0);
		door.LockPref = "";
		door.ActionIcon = Obj(name + " Icon", null, at + Vector3.up, go);
		door.HandledDoor = Obj(name + " Sprite", null, default, go);
		door.HandledDoor.AddComponent<tk2dSprite>();
		door.DoorSprites = new[] { "Door Open", "Door Locked" };
		door.TransistingObjects = new GameObject[0];
		door.Filter = Blank;
		return door;
	}

	/// <summary>
	/// The hallway: who comes from the main room arrives at entry 2, at x = 20 facing left; the elevator at x = 20 takes
	/// the player back; the cellar door at x = 0 moves the player to x = -10 and lights the cellar.
	/// </summary>
	static void BuildHallway()
	{
		ScenePlayerSpawner spawner = Room(new Vector3(20, 1, 0));
		spawner.Scene2Alternative = Play;
		spawner.SpawnPosition2 = new Vector3(20, 1, 0);
		spawner.SpawnPoint2Right = false;

		GameObject lift = Obj("Hallway Elevator", null, new Vector3(20.5f, 1, 0));
		Box(lift, new Vector3(2, 2, 2), true);
		lift.AddComponent<AudioSource>();
		var sounds = lift.AddComponent<CastleElevatorManagerScript>();
		for (int i = 0; i < 4; i++) sounds.AuClips.Add(new AudioClipsBuilder { ClipName = "Elevator " + i, Clip = Silence });
		var black = lift.AddComponent<MenuBlackScreenScript>();
		black.BlackScreen = Blank;
		black.enabled = false;
		var elevator = lift.AddComponent<VolcanoElevatorManagerScr>();
		elevator.ActionIcon = Obj("Elevator Icon", null, new Vector3(20.5f, 2.5f, 0), lift);
		elevator.LeftDoor = Obj("Left Door", null, new Vector3(19.5f, 1, -0.5f), lift);
		elevator.RightDoor = Obj("Right Door", null, new Vector3(21.5f, 1, -0.5f), lift);
		elevator.ReSizeSpeed = 0.1f;
		elevator.DoorsMinScale = 0.2f;
		elevator.ShinkerOffset = 0.8f;
		elevator.FadeFraction = 10;
		elevator.BlackFilter = Blank;
		elevator.SceneToLoad = Play;

		GameObject cellar = Obj("Cellar Door", null, new Vector3(0, 1, 0));
		Box(cellar, new Vector3(2, 2, 2), true);
		var same = cellar.AddComponent<SameSceneDoorScript>();
		same.Type = SameSceneDoorScript.SameSceneTransitioners.ButtonDoor;
		same.TargetPosition = new Vector2(-10, 1);
		same.ActionIcon = Obj("Cellar Door Icon", null, new Vector3(0, 2, 0), cellar);
		same.BlackFilter = Blank;
		same.FadeFraction = 10;
		same.WaitTimeFade = 0.2f;
		GameObject cellarLights = Obj("Cellar Lights", null, new Vector3(-10, 3, 0));
		cellarLights.SetActive(false);
		same.EnableOnUse = new[] { cellarLights };
		same.DisableOnUse = new GameObject[0];
	}
}
