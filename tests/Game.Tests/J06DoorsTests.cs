using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class J06DoorsTests : EngineTest
{
	const string Hallway = "Castle Intro Hallway";

	static Texture2D Blank => Resources.Load<Texture2D>("Blank");

	readonly List<string> Loaded = new List<string>();

	public J06DoorsTests()
	{
		Host.RegisterScene(Hallway, BuildHallway);
		Host.SceneLoaded += Loaded.Add;
	}

	/// <summary>The scene behind the doors: who comes from the main room arrives at its entry 2, at x = 20 facing left.</summary>
	static void BuildHallway()
	{
		GameObject cam = Scenes.Obj("Main Camera", "MainCamera", new Vector3(0, 0, -10));
		cam.AddComponent<Camera>();
		var follow = cam.AddComponent<Character_Follow>();
		follow.Explore_Distance = follow.OtherDistance = 5;
		follow.spped = follow.ZoomSpeed = 5;
		Scenes.Obj("Floor", null, new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(60, 1, 4);
		var spawner = Scenes.Obj("Player Spawner").AddComponent<ScenePlayerSpawner>();
		spawner.HandyComp = Host.MakePrefab(Scenes.Obj("Mr Handy Spot")).transform;
		spawner.JournalMinder = Host.MakePrefab(Scenes.Obj("Journal Minder")).transform;
		spawner.Scene2Alternative = Scenes.Play;
		spawner.SpawnPosition2 = new Vector3(20, 1, 0);
		spawner.SpawnPoint2Right = false;
		spawner.ElseSpawn = new Vector3(0, 1, 0);
		spawner.AdditionalSceneAlternatives = new string[0];
		spawner.Filter = spawner.WhiteFilter = Blank;
	}

	/// <summary>Arrives in the main room from the main menu (x = 0) and waits for the fade-in.</summary>
	static Explore_Movement Arrive()
	{
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", "Main Menu");
		Host.LoadScene(Scenes.Play);
		Host.StepSeconds(1.5f);
		return GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	/// <summary>A door to the hallway where the player stands, its sprite open or locked, with its dialog.</summary>
	static EnterableDoorScript Door(EnterableDoorScript.DoorTypes type, string lockPref = "", int keyId = 0)
	{
		EnterableDoorScript door = null;
		Host.Build(() =>
		{
			GameObject go = Scenes.Obj("Hall Door", null, new Vector3(0, 1, 0));
			var box = go.AddComponent<BoxCollider>();
			box.size = new Vector3(2, 2, 2);
			box.isTrigger = true;
			go.AddComponent<AudioSource>();
			go.AddComponent<DialogIconScript>().enabled = false;
			go.AddComponent<DialogBoxScript>().enabled = false;
			var dialog = go.AddComponent<DialogScript>();
			dialog.enabled = false;
			dialog.BounceTime = 0.3f;
			for (int i = 0; i < 7; i++) dialog.Offsets.Add(new GuiXYoffsets());
			dialog.Dialogs.Add(new DialogBuilder { Name = "Door", Line1 = "It's locked." });
			door = go.AddComponent<EnterableDoorScript>();
			door.TypeOfDoor = type;
			door.LoadScene = Hallway;
			door.PrefOnUse = new PrefsBuilderScript("", 0);
			door.LockPref = lockPref;
			door.KeyID = keyId;
			door.ActionIcon = Scenes.Obj("Door Icon", null, new Vector3(0, 2, 0), go);
			door.HandledDoor = Scenes.Obj("Door Sprite", null, default, go);
			door.HandledDoor.AddComponent<tk2dSprite>();
			door.DoorSprites = new[] { "Door Open", "Door Locked" };
			door.TransistingObjects = new GameObject[0];
			door.Filter = Blank;
		});
		Host.Step();
		return door;
	}

	[Fact]
	public void EnteringAnUnlockedDoorFadesOutAndThePlayerArrivesAtTheMatchingEntryOfItsScene()
	{
		Explore_Movement moves = Arrive();
		moves.GetComponent<PlayerHeatlhScript>().MaxHealth = 14;
		EnterableDoorScript door = Door(EnterableDoorScript.DoorTypes.PressAndEnter);
		door.PrefOnUse = new PrefsBuilderScript("CastleHallwayVisited", 1);
		Assert.True(door.ActionIcon.activeSelf);

		Host.Press("joystick button 2");
		Host.Step();
		Assert.Equal(Explore_Movement.Player_States.Interacting, moves.Over_State);
		Assert.Equal(14, PlayerPrefs.GetInt("TempMaxHealth"));
		Host.StepSeconds(0.2f);
		Assert.Equal(Scenes.Play, Application.loadedLevelName);
		Assert.Contains(Host.Drawn, d => d.Kind == "Texture" && d.Color.a > 0.1f && d.Color.a < 0.9f);

		StepUntil(() => Application.loadedLevelName == Hallway, 1);
		Assert.Equal(Scenes.Play, PlayerPrefs.GetString("PastScene"));
		Assert.Equal(1, PlayerPrefs.GetInt("CastleHallwayVisited"));
		Host.StepSeconds(1.5f);
		Assert.Same(moves.gameObject, GameObject.FindGameObjectWithTag("Player"));
		Assert.Equal(20f, moves.transform.position.x);
		Assert.False(moves.right);
		Assert.Equal(Explore_Movement.Player_States.Exploring, moves.Over_State);
		Assert.Equal(new[] { Scenes.Play, Hallway }, Loaded);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ALockedDoorWithoutItsKeyShowsItsDialogAndTheSceneStays()
	{
		PlayerPrefs.SetInt("CastleHallDoorLocked", 1);
		Explore_Movement moves = Arrive();
		EnterableDoorScript door = Door(EnterableDoorScript.DoorTypes.NeedsKey, "CastleHallDoorLocked", 1);
		Assert.Equal("Door Locked", door.HandledDoor.GetComponent<tk2dSprite>().CurrentSprite.name);

		Host.Press("joystick button 2");
		Host.StepSeconds(2);

		Assert.Contains(Host.Drawn, d => d.Kind == "Label" && d.Text == "It's locked.");
		Assert.Equal(Explore_Movement.Player_States.Interacting, moves.Over_State);
		Host.Press("joystick button 2");
		StepUntil(() => moves.Over_State == Explore_Movement.Player_States.Exploring, 1);
		Assert.DoesNotContain(Host.Drawn, d => d.Kind == "Label" && d.Text == "It's locked.");
		Host.StepSeconds(1);
		Assert.Equal(new[] { Scenes.Play }, Loaded);
		Assert.Equal("Main Menu", PlayerPrefs.GetString("PastScene"));
		Assert.Equal(1, PlayerPrefs.GetInt("CastleHallDoorLocked"));
		Assert.Equal(EnterableDoorScript.DoorTypes.NeedsKey, door.TypeOfDoor);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WithItsKeyTheLockedDoorUsesUpTheKeyClearsTheLockAndThenLeadsOn()
	{
		PlayerPrefs.SetInt("CastleHallDoorLocked", 1);
		Explore_Movement moves = Arrive();
		var inventory = moves.GetComponent<PlayerInventory>();
		inventory.InventoryAdderNoLetterMethod(1);
		EnterableDoorScript door = Door(EnterableDoorScript.DoorTypes.NeedsKey, "CastleHallDoorLocked", 1);

		Host.Press("joystick button 2");
		Host.Step();
		Assert.Equal(0, PlayerPrefs.GetInt("CastleHallDoorLocked"));
		Assert.False(inventory.CheckIfInventoryContains(1));
		Assert.Equal(Explore_Movement.Player_States.Interacting, moves.Over_State);
		StepUntil(() => moves.Over_State == Explore_Movement.Player_States.Exploring, 1.5f);
		Assert.Equal(EnterableDoorScript.DoorTypes.PressAndEnter, door.TypeOfDoor);
		Assert.Equal("Door Open", door.HandledDoor.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.False(door.GetComponent<DialogScript>().enabled);

		Host.Press("joystick button 2");
		StepUntil(() => Application.loadedLevelName == Hallway, 1);
		Assert.Equal(Scenes.Play, PlayerPrefs.GetString("PastScene"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AnApartmentKeyOpensItsDoorButIsKeptAndTheLockStays()
	{
		PlayerPrefs.SetInt("Apartment3CLocked", 1);
		Explore_Movement moves = Arrive();
		var inventory = moves.GetComponent<PlayerInventory>();
		inventory.InventoryAdderNoLetterMethod(61);
		EnterableDoorScript door = Door(EnterableDoorScript.DoorTypes.NeedsKey, "Apartment3CLocked", 61);

		Host.Press("joystick button 2");
		Host.Step();
		Assert.Equal(Explore_Movement.Player_States.Interacting, moves.Over_State);
		StepUntil(() => moves.Over_State == Explore_Movement.Player_States.Exploring, 1.5f);

		Assert.Equal(EnterableDoorScript.DoorTypes.PressAndEnter, door.TypeOfDoor);
		Assert.True(inventory.CheckIfInventoryContains(61));
		Assert.Equal(1, PlayerPrefs.GetInt("Apartment3CLocked"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WhileTheSaveFileIsBeingWrittenTheDoorLeavesThroughTheLaggedLoaderOnceItIsDone()
	{
		Explore_Movement moves = Arrive();
		var savers = GameObject.FindWithTag("Item Database").GetComponent<SaveObjtsFabsScr>();
		Host.Build(() =>
		{
			var lagged = Scenes.Obj("Lagged Loader").AddComponent<LaggedSceneLoaderScr>();
			lagged.Filter = Blank;
			savers.LaggedLoaderFab = Host.MakePrefab(lagged.gameObject).transform;
		});
		// a save in progress on a slow machine: a block of prefs every 10 frames
		savers.FileSaverFab.GetComponent<FileGameSaverFabScr>().DoBlocksEveryFrames = 10;
		GamePlayerPrefList.Database.GameFileSavingM();
		EnterableDoorScript door = Door(EnterableDoorScript.DoorTypes.PressAndEnter);

		Host.Press("joystick button 2");
		StepUntil(() => Object.FindObjectOfType<LaggedSceneLoaderScr>() != null, 1);
		var loader = Object.FindObjectOfType<LaggedSceneLoaderScr>();
		Assert.Equal(Hallway, PlayerPrefs.GetString("LaggedToLoadScene"));
		Assert.Equal(Scenes.Play, PlayerPrefs.GetString("PastScene"));
		Assert.False(door.enabled);
		Host.StepSeconds(1);
		Assert.Equal(0, PlayerPrefs.GetInt("CanLoadScenes"));
		Assert.Equal(LaggedSceneLoaderScr.Staters.Waiting, loader.CurrState);
		Assert.Equal(new[] { Scenes.Play }, Loaded);
		Assert.Contains(Host.Drawn, d => d.Kind == "Texture" && d.Color == Color.black && d.Position.width == Screen.width);

		StepUntil(() => Application.loadedLevelName == Hallway, 3);
		Assert.Equal(1, PlayerPrefs.GetInt("CanLoadScenes"));
		Assert.True(System.IO.File.Exists(DataPath + "SaveFile.dat"));
		Host.Step();
		Assert.Equal(20f, moves.transform.position.x);
		Assert.Equal(new[] { Scenes.Play, Hallway }, Loaded);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ASameSceneDoorFadesMovesThePlayerInsideTheSceneAndFadesBack()
	{
		Explore_Movement moves = Arrive();
		SameSceneDoorScript door = null;
		GameObject cellarLights = null;
		Host.Build(() =>
		{
			GameObject go = Scenes.Obj("Cellar Door", null, new Vector3(0, 1, 0));
			var box = go.AddComponent<BoxCollider>();
			box.size = new Vector3(2, 2, 2);
			box.isTrigger = true;
			door = go.AddComponent<SameSceneDoorScript>();
			door.Type = SameSceneDoorScript.SameSceneTransitioners.ButtonDoor;
			door.TargetPosition = new Vector2(-10, 1);
			door.ActionIcon = Scenes.Obj("Door Icon", null, new Vector3(0, 2, 0), go);
			door.BlackFilter = Blank;
			door.FadeFraction = 10;
			door.WaitTimeFade = 0.2f;
			cellarLights = Scenes.Obj("Cellar Lights", null, new Vector3(-10, 3, 0));
			cellarLights.SetActive(false);
			door.EnableOnUse = new[] { cellarLights };
			door.DisableOnUse = new GameObject[0];
		});
		Host.Step(2);
		Assert.True(door.ActionIcon.activeSelf);

		Host.Press("joystick button 2");
		Host.Step();
		Assert.Equal(Explore_Movement.Player_States.Paused, moves.Over_State);
		StepUntil(() => door.CurrState == SameSceneDoorScript.TeleporterStates.Waiting, 1);
		Assert.Equal(-10f, moves.transform.position.x);
		Assert.True(cellarLights.activeSelf);
		Assert.Contains(Host.Drawn, d => d.Kind == "Texture" && d.Color.a >= 1f);
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, Camera.main.GetComponent<Character_Follow>().CurrentStates);

		StepUntil(() => door.CurrState == SameSceneDoorScript.TeleporterStates.Idling, 1);
		Assert.Equal(Explore_Movement.Player_States.Exploring, moves.Over_State);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, Camera.main.GetComponent<Character_Follow>().CurrentStates);
		Host.Step();
		Assert.DoesNotContain(Host.Drawn, d => d.Kind == "Texture" && d.Position.width == Screen.width);
		Assert.False(door.ActionIcon.activeSelf);
		Assert.Equal(new[] { Scenes.Play }, Loaded);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheElevatorOpensTakesThePlayerInClosesAndFadesIntoItsScene()
	{
		Explore_Movement moves = Arrive();
		moves.GetComponent<PotionHandlerScript>().MaxPotions = 5;
		VolcanoElevatorManagerScr elevator = null;
		Host.Build(() =>
		{
			GameObject go = Scenes.Obj("Volcano Elevator", null, new Vector3(0.5f, 1, 0));
			var box = go.AddComponent<BoxCollider>();
			box.size = new Vector3(2, 2, 2);
			box.isTrigger = true;
			go.AddComponent<AudioSource>();
			var sounds = go.AddComponent<CastleElevatorManagerScript>();
			for (int i = 0; i < 4; i++) sounds.AuClips.Add(new AudioClipsBuilder { ClipName = "Elevator " + i, Clip = Resources.Load<AudioClip>("Silence") });
			var black = go.AddComponent<MenuBlackScreenScript>();
			black.BlackScreen = Blank;
			black.enabled = false;
			elevator = go.AddComponent<VolcanoElevatorManagerScr>();
			elevator.ActionIcon = Scenes.Obj("Elevator Icon", null, new Vector3(0.5f, 2.5f, 0), go);
			elevator.LeftDoor = Scenes.Obj("Left Door", null, new Vector3(-0.5f, 1, -0.5f), go);
			elevator.RightDoor = Scenes.Obj("Right Door", null, new Vector3(1.5f, 1, -0.5f), go);
			elevator.ReSizeSpeed = 0.1f;
			elevator.DoorsMinScale = 0.2f;
			elevator.ShinkerOffset = 0.8f;
			elevator.FadeFraction = 10;
			elevator.BlackFilter = Blank;
			elevator.SceneToLoad = Hallway;
		});
		Host.Step(2);
		Assert.True(elevator.ActionIcon.activeSelf);

		Host.Press("joystick button 2");
		Host.Step();
		Assert.Equal(Explore_Movement.Player_States.Other, moves.Over_State);
		Assert.False(elevator.ActionIcon.activeSelf);
		StepUntil(() => elevator.CurrChangingState == VolcanoElevatorManagerScr.ChangingStates.Normalizing, 2);
		Assert.Equal(0.5f, moves.transform.position.x, 3);
		Assert.True(elevator.LeftDoor.transform.localScale.x < 0.3f);
		Assert.Equal(-1.3f, elevator.LeftDoor.transform.position.x, 1);
		StepUntil(() => elevator.CurrChangingState == VolcanoElevatorManagerScr.ChangingStates.Fading, 2);
		Assert.Equal(-0.5f, elevator.LeftDoor.transform.position.x, 1);
		Assert.Equal(Scenes.Play, Application.loadedLevelName);

		StepUntil(() => Application.loadedLevelName == Hallway, 1);
		Assert.Equal(Scenes.Play, PlayerPrefs.GetString("PastScene"));
		Assert.Equal(5, PlayerPrefs.GetInt("TempMaxPotions"));
		Host.Step();
		Assert.Equal(20f, moves.transform.position.x);
		Assert.Equal(Explore_Movement.Player_States.Exploring, moves.Over_State);
		Assert.Empty(Host.Exceptions);
	}
}
