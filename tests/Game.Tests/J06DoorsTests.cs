/*
 * Drives the player through the objects that change scene or position. These are plain doors, a
 * locked door with and without its key, an apartment key door, and a door used while the save file
 * is being written, which hands off to the lagged loader. They also include a same-scene door, the
 * hallway elevator, the tree elevator and the volcano elevators. Each test arrives with Arrive,
 * walks with WalkTo and interacts with joystick button 2. Loaded records every scene load, so each
 * test can check that exactly the expected scenes loaded, in order. PastScene names the scene just
 * left, and the next scene uses it to pick the entry, so tests check it after each crossing.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// J6 in the start's scenes: the main room's doors (plain at x = 12, locked by the Silver Key at x = 16; the key lies at
/// x = -6) lead to the hallway, whose elevator at x = 20 leads back and whose cellar door at x = 0 stays in the scene.
/// </summary>
public class J06DoorsTests : EngineTest
{
	const string Hallway = Scenes.Hallway;

	static Texture2D Blank => Resources.Load<Texture2D>("Blank");

	/// <summary>
	/// xUnit builds a new instance for each test, so this list starts empty every time and the
	/// constructor subscribes it once.
	/// </summary>
	readonly List<string> Loaded = new List<string>();

	public J06DoorsTests()
	{
		Host.SceneLoaded += Loaded.Add;
	}

	/// <summary>Arrives in a scene from another (the main room from the main menu is at x = 0) and waits for the fade-in.</summary>
	static Explore_Movement Arrive(string scene = Scenes.Play, string from = "Main Menu")
	{
		// With CanLoadScenes at 1, doors load their scene directly; the save test below shows the
		// lagged loader path taken when it is 0.
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", from);
		Host.LoadScene(scene);
		// 1.5 s covers the fade-in, so the player can move when this returns.
		Host.StepSeconds(1.5f);
		return GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	/// <summary>Walks with the stick until the player passes x, then lets go and lets him stop.</summary>
	static void WalkTo(Explore_Movement moves, float x)
	{
		// side is +1 or -1, so the stop condition holds once the player is at or beyond x in the
		// walking direction. For example, from 0 to 12 it stops at x >= 12, and from 0 to -6 at x
		// <= -6. If the player is already at x, side is -1 and the condition is met at once.
		float side = x > moves.transform.position.x ? 1 : -1;
		Host.SetAxis("X axis", side);
		StepUntil(() => (moves.transform.position.x - x) * side >= 0, 10);
		Host.SetAxis("X axis", 0);
		// Half a second lets the player coast to a stop, so he can end a little past x.
		Host.StepSeconds(0.5f);
	}

	static EnterableDoorScript Door(string name) => GameObject.Find(name).GetComponent<EnterableDoorScript>();

	[Fact]
	public void EnteringAnUnlockedDoorFadesOutAndThePlayerArrivesAtTheMatchingEntryOfItsScene()
	{
		Explore_Movement moves = Arrive();
		// MaxHealth is changed so the test can see it carried into TempMaxHealth when the door is
		// used.
		moves.GetComponent<PlayerHeatlhScript>().MaxHealth = 14;
		EnterableDoorScript door = Door("Hall Door");
		WalkTo(moves, 12);
		Assert.True(door.ActionIcon.activeSelf);

		Host.Press("joystick button 2");
		Host.Step();
		Assert.Equal(Explore_Movement.Player_States.Interacting, moves.Over_State);
		Assert.Equal(14, PlayerPrefs.GetInt("TempMaxHealth"));
		// 0.2 s later the scene has not changed yet, but a half-transparent texture is drawn: the
		// fade-out is still running.
		Host.StepSeconds(0.2f);
		Assert.Equal(Scenes.Play, Application.loadedLevelName);
		Assert.Contains(Host.Drawn, d => d.Kind == "Texture" && d.Color.a > 0.1f && d.Color.a < 0.9f);

		StepUntil(() => Application.loadedLevelName == Hallway, 1);
		// Loading the hallway set PastScene to the room left and marked the hallway as visited.
		Assert.Equal(Scenes.Play, PlayerPrefs.GetString("PastScene"));
		Assert.Equal(1, PlayerPrefs.GetInt("CastleHallwayVisited"));
		Host.StepSeconds(1.5f);
		Assert.Same(moves.gameObject, GameObject.FindGameObjectWithTag("Player"));
		// From the main room the hallway entry is the elevator at x = 20, facing left.
		Assert.Equal(20f, moves.transform.position.x);
		Assert.False(moves.right);
		Assert.Equal(Explore_Movement.Player_States.Exploring, moves.Over_State);
		Assert.Equal(new[] { Scenes.Play, Hallway }, Loaded);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ALockedDoorWithoutItsKeyShowsItsDialogAndTheSceneStays()
	{
		// The lock pref is set before arrival, so the door reads it when the scene starts and
		// shows the locked sprite.
		PlayerPrefs.SetInt("CastleHallDoorLocked", 1);
		Explore_Movement moves = Arrive();
		EnterableDoorScript door = Door("Locked Door");
		Assert.Equal("Door Locked", door.HandledDoor.GetComponent<tk2dSprite>().CurrentSprite.name);
		WalkTo(moves, 16);

		Host.Press("joystick button 2");
		Host.StepSeconds(2);

		Assert.Contains(Host.Drawn, d => d.Kind == "Label" && d.Text == "It's locked.");
		Assert.Equal(Explore_Movement.Player_States.Interacting, moves.Over_State);
		// A second press closes the dialog and gives control back.
		Host.Press("joystick button 2");
		StepUntil(() => moves.Over_State == Explore_Movement.Player_States.Exploring, 1);
		Assert.DoesNotContain(Host.Drawn, d => d.Kind == "Label" && d.Text == "It's locked.");
		Host.StepSeconds(1);
		// No load happened, PastScene still names the main menu, and both the lock pref and the
		// NeedsKey type are unchanged.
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
		// The pick-up prefs put the key in the room; picking it up clears CastleSilverKeyPickUp,
		// hides the sprite and adds item 1 to the inventory.
		PlayerPrefs.SetInt("CastleSilverKeyPickUp", 1);
		PlayerPrefs.SetInt("CastleSilverKeyObject", 1);
		Explore_Movement moves = Arrive();
		var inventory = moves.GetComponent<PlayerInventory>();
		GameObject key = GameObject.Find("Silver Key Sprite");
		WalkTo(moves, -6);
		Host.Press("joystick button 2");
		Host.Step();
		Assert.True(inventory.CheckIfInventoryContains(1));
		Assert.Equal(0, PlayerPrefs.GetInt("CastleSilverKeyPickUp"));
		Assert.False(key.activeSelf);
		EnterableDoorScript door = Door("Locked Door");
		WalkTo(moves, 16);

		Host.Press("joystick button 2");
		Host.Step();
		// Using the key clears the lock pref and removes item 1 on the same frame the player
		// starts interacting.
		Assert.Equal(0, PlayerPrefs.GetInt("CastleHallDoorLocked"));
		Assert.False(inventory.CheckIfInventoryContains(1));
		Assert.Equal(Explore_Movement.Player_States.Interacting, moves.Over_State);
		StepUntil(() => moves.Over_State == Explore_Movement.Player_States.Exploring, 1.5f);
		// After the interaction the door has become PressAndEnter with the open sprite and its
		// dialog switched off, so a further press leads on to the hallway.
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
		// Item 61 is added, and the same door is pointed at the apartment's lock pref and key, so
		// it behaves as an apartment door.
		inventory.InventoryAdderNoLetterMethod(61);
		EnterableDoorScript door = Door("Locked Door");
		door.LockPref = "Apartment3CLocked";
		door.KeyID = 61;
		WalkTo(moves, 16);

		Host.Press("joystick button 2");
		Host.Step();
		Assert.Equal(Explore_Movement.Player_States.Interacting, moves.Over_State);
		StepUntil(() => moves.Over_State == Explore_Movement.Player_States.Exploring, 1.5f);

		// The door opens, but item 61 stays in the inventory and Apartment3CLocked stays 1.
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
		EnterableDoorScript door = Door("Hall Door");
		WalkTo(moves, 12);
		// a save in progress on a slow machine: a block of prefs every 10 frames
		savers.FileSaverFab.GetComponent<FileGameSaverFabScr>().DoBlocksEveryFrames = 10;
		GamePlayerPrefList.Database.GameFileSavingM();

		Host.Press("joystick button 2");
		// The door hands off to a lagged loader. It stores the target in LaggedToLoadScene, sets
		// PastScene, and disables itself so it cannot fire again.
		StepUntil(() => Object.FindObjectOfType<LaggedSceneLoaderScr>() != null, 1);
		var loader = Object.FindObjectOfType<LaggedSceneLoaderScr>();
		Assert.Equal(Hallway, PlayerPrefs.GetString("LaggedToLoadScene"));
		Assert.Equal(Scenes.Play, PlayerPrefs.GetString("PastScene"));
		Assert.False(door.enabled);
		Host.StepSeconds(1);
		// A second later the save is still running: CanLoadScenes is 0, the loader is Waiting
		// under a full-screen black texture, and no scene has loaded.
		Assert.Equal(0, PlayerPrefs.GetInt("CanLoadScenes"));
		Assert.Equal(LaggedSceneLoaderScr.Staters.Waiting, loader.CurrState);
		Assert.Equal(new[] { Scenes.Play }, Loaded);
		Assert.Contains(Host.Drawn, d => d.Kind == "Texture" && d.Color == Color.black && d.Position.width == Screen.width);

		// Once the save ends, CanLoadScenes is back to 1, the file exists and the loader brings in
		// the hallway, where the player enters at the elevator.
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
		// Arriving from the main room puts the player at x = 20, so walking to 0 heads left to the
		// cellar door.
		Explore_Movement moves = Arrive(Hallway, Scenes.Play);
		var door = GameObject.Find("Cellar Door").GetComponent<SameSceneDoorScript>();
		// The first EnableOnUse object is taken before use, so the test can see the door switch it
		// on.
		GameObject cellarLights = door.EnableOnUse[0];
		WalkTo(moves, 0);
		Assert.True(door.ActionIcon.activeSelf);

		Host.Press("joystick button 2");
		Host.Step();
		// While the door works the player is Paused. At Waiting he has been moved to x = -10, the
		// lights are on, the screen is fully covered and the camera follows another target.
		Assert.Equal(Explore_Movement.Player_States.Paused, moves.Over_State);
		StepUntil(() => door.CurrState == SameSceneDoorScript.TeleporterStates.Waiting, 1);
		Assert.Equal(-10f, moves.transform.position.x);
		Assert.True(cellarLights.activeSelf);
		Assert.Contains(Host.Drawn, d => d.Kind == "Texture" && d.Color.a >= 1f);
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, Camera.main.GetComponent<Character_Follow>().CurrentStates);

		// Back at Idling the player explores again and the camera follows him. One step later the
		// full-screen texture is gone, and the action icon is off because he now stands away from
		// the door.
		StepUntil(() => door.CurrState == SameSceneDoorScript.TeleporterStates.Idling, 1);
		Assert.Equal(Explore_Movement.Player_States.Exploring, moves.Over_State);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, Camera.main.GetComponent<Character_Follow>().CurrentStates);
		Host.Step();
		Assert.DoesNotContain(Host.Drawn, d => d.Kind == "Texture" && d.Position.width == Screen.width);
		Assert.False(door.ActionIcon.activeSelf);
		Assert.Equal(new[] { Hallway }, Loaded);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheHallwayElevatorOpensTakesThePlayerInClosesAndFadesBackToTheMainRoomsDoors()
	{
		// The hallway entry is at the elevator, so its action icon is already on without walking.
		Explore_Movement moves = Arrive(Hallway, Scenes.Play);
		// MaxPotions is changed to check that it is carried into TempMaxPotions across the load.
		moves.GetComponent<PotionHandlerScript>().MaxPotions = 5;
		var elevator = GameObject.Find("Hallway Elevator").GetComponent<VolcanoElevatorManagerScr>();
		Assert.True(elevator.ActionIcon.activeSelf);

		Host.Press("joystick button 2");
		Host.Step();
		Assert.Equal(Explore_Movement.Player_States.Other, moves.Over_State);
		Assert.False(elevator.ActionIcon.activeSelf);
		// By Normalizing the player stands at 20.5 and the left door is scaled below 0.3 at about
		// x = 18.7. By Fading it is back at about 19.5, still in the hallway.
		StepUntil(() => elevator.CurrChangingState == VolcanoElevatorManagerScr.ChangingStates.Normalizing, 2);
		Assert.Equal(20.5f, moves.transform.position.x, 3);
		Assert.True(elevator.LeftDoor.transform.localScale.x < 0.3f);
		Assert.Equal(18.7f, elevator.LeftDoor.transform.position.x, 1);
		StepUntil(() => elevator.CurrChangingState == VolcanoElevatorManagerScr.ChangingStates.Fading, 2);
		Assert.Equal(19.5f, elevator.LeftDoor.transform.position.x, 1);
		Assert.Equal(Hallway, Application.loadedLevelName);

		StepUntil(() => Application.loadedLevelName == Scenes.Play, 1);
		Assert.Equal(Hallway, PlayerPrefs.GetString("PastScene"));
		Assert.Equal(5, PlayerPrefs.GetInt("TempMaxPotions"));
		Host.Step();
		// Back in the main room the player enters at the plain hall door, x = 12, facing left.
		Assert.Equal(12f, moves.transform.position.x);
		Assert.False(moves.right);
		Assert.Equal(Explore_Movement.Player_States.Exploring, moves.Over_State);
		Assert.Equal(new[] { Hallway, Scenes.Play }, Loaded);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>Opens the tree elevator's panel, picks the floor a push of the stick up gives and rides; returns once the next scene is in.</summary>
	static void RideTreeElevatorUp()
	{
		// Button 2 opens the panel, one frame of the stick up picks a floor and button 0 confirms.
		// The helper then waits up to 2 s for the scene name to change and 1.5 s for the fade-in.
		Host.Press("joystick button 2");
		Host.Step();
		Host.SetAxis("Y axis", 1);
		Host.Step();
		Host.SetAxis("Y axis", 0);
		Host.Press("joystick button 0");
		string from = Application.loadedLevelName;
		StepUntil(() => Application.loadedLevelName != from, 2);
		Host.StepSeconds(1.5f);
	}

	[Fact]
	public void TheTreeElevatorSaysNotWorkingUntilTheMothQueenIsBeaten()
	{
		// Arriving in Forest4 from the main room, the tree elevator is reached at x = -3.5.
		Explore_Movement moves = Arrive(Scenes.Forest4, Scenes.Play);
		var lift = GameObject.Find("Tree Elevator").GetComponent<TreeElevatorUseScript>();
		WalkTo(moves, -3.5f);

		Host.Press("joystick button 2");
		Host.StepSeconds(0.5f);
		// Without DefeatedMothQueen the lift goes OutOfOrder, pauses the player and shows its
		// label until button 0 dismisses it.
		Assert.Equal(TreeElevatorUseScript.ElevatorStates.OutOfOrder, lift.CurrElevState);
		Assert.Equal(Explore_Movement.Player_States.Paused, moves.Over_State);
		Assert.Contains(Host.Drawn, d => d.Kind == "Label" && d.Text == "Not Working.");
		Host.Press("joystick button 0");
		StepUntil(() => lift.CurrElevState == TreeElevatorUseScript.ElevatorStates.Idle, 1);
		Assert.Equal(Explore_Movement.Player_States.Exploring, moves.Over_State);
		Host.Step();
		Assert.DoesNotContain(Host.Drawn, d => d.Text == "Not Working.");
		Assert.Equal(new[] { Scenes.Forest4 }, Loaded);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheTreeElevatorRidesUpFromTheBaseToTheTopAndOnToTheUnderground()
	{
		PlayerPrefs.SetInt("DefeatedMothQueen", 1);
		Explore_Movement moves = Arrive(Scenes.Forest4, Scenes.Play);
		WalkTo(moves, -3.5f);

		RideTreeElevatorUp();
		Assert.Equal(Scenes.Forest9, Application.loadedLevelName);
		Assert.Equal(Scenes.Forest4, PlayerPrefs.GetString("PastScene"));
		// Each tree elevator destination puts the player at x = -4.
		Assert.Equal(-4f, moves.transform.position.x);
		Assert.Equal(TreeElevatorUseScript.TreeElevatorFloors.Top, GameObject.Find("Tree Elevator").GetComponent<TreeElevatorUseScript>().CurrFloor);
		Assert.Equal(Explore_Movement.Player_States.Exploring, moves.Over_State);

		// from the top the stick's push up goes round to the underground
		RideTreeElevatorUp();
		// Loaded shows the base, the top and then the underground, with no extra load in between.
		Assert.Equal(new[] { Scenes.Forest4, Scenes.Forest9, Scenes.Forest7 }, Loaded);
		Assert.Equal(-4f, moves.transform.position.x);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheVolcanoInsideElevatorWaitsAtTheStopOfTheDoorArrivedFromAndItsSwitchesRideIt()
	{
		// The PastScene value names the door arrived through. From it the manager starts at
		// SecondStop, with the car at y = 12 and the player half a unit above it.
		Explore_Movement moves = Arrive(Scenes.VolcanoInside, "Island Volcano Inside 1 Door 2");
		var manager = Object.FindObjectOfType<VolcanoInsideElevManager>();
		Assert.Equal(VolcanoInsideElevManager.Stoppers.SecondStop, manager.CurrStop);
		Assert.Equal(12f, manager.ElevatorObj.transform.position.y);
		Assert.Equal(12.5f, moves.transform.position.y, 2);

		// into the car, to its Up switch: a stop up
		WalkTo(moves, -1.3f);
		Host.Press("joystick button 2");
		// The first wait proves the ride started and the second that it ended, so a car that never
		// moves cannot pass.
		StepUntil(() => manager.MoveState == VolcanoInsideElevManager.MovingStaters.Ascending, 1);
		StepUntil(() => manager.MoveState == VolcanoInsideElevManager.MovingStaters.Idling, 3);
		Assert.Equal(VolcanoInsideElevManager.Stoppers.FirstStop, manager.CurrStop);
		// An offset of 0.4 to 0.6 above the car shows the player rode with it rather than staying
		// behind.
		Assert.InRange(moves.transform.position.y - manager.ElevatorObj.transform.position.y, 0.4f, 0.6f);

		// to its Down switch: down again past the stop left
		WalkTo(moves, 1.3f);
		Host.Press("joystick button 2");
		StepUntil(() => manager.MoveState == VolcanoInsideElevManager.MovingStaters.Descending, 1);
		StepUntil(() => manager.MoveState == VolcanoInsideElevManager.MovingStaters.Idling, 3);
		Assert.Equal(VolcanoInsideElevManager.Stoppers.SecondStop, manager.CurrStop);
		Assert.InRange(moves.transform.position.y - manager.ElevatorObj.transform.position.y, 0.4f, 0.6f);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OnceSalserissimoIsBeatenTheTopElevatorRidesDownIntoTheInsideElevatorWhichGoesOnToItsFirstStop()
	{
		Arrive(Scenes.VolcanoClimb, Scenes.Play);
		// Before the pref is set, the top elevator's manager is disabled on arrival.
		Assert.False(GameObject.Find("Top Elevator Manager").GetComponent<VolcanoTopElevManager>().enabled);

		PlayerPrefs.SetInt("SalserissimoDefeated", 1);
		Explore_Movement moves = Arrive(Scenes.VolcanoClimb, Scenes.VolcanoInside);
		var top = Object.FindObjectOfType<VolcanoTopElevManager>();
		// Arriving from the inside puts the player at x = 3.5, at the top elevator.
		Assert.Equal(3.5f, moves.transform.position.x);
		Host.Press("joystick button 2");
		Host.Step();
		Assert.Equal(Explore_Movement.Player_States.Interacting, moves.Over_State);
		StepUntil(() => top.CurrState == VolcanoTopElevManager.Staters.Descending, 1);
		StepUntil(() => Application.loadedLevelName == Scenes.VolcanoInside, 3);
		Assert.Equal(Scenes.VolcanoClimb, PlayerPrefs.GetString("PastScene"));

		Host.Step();
		var manager = Object.FindObjectOfType<VolcanoInsideElevManager>();
		// One step after the load, the inside elevator is already descending and carries on to
		// FirstStop.
		Assert.Equal(VolcanoInsideElevManager.MovingStaters.Descending, manager.MoveState);
		StepUntil(() => manager.MoveState == VolcanoInsideElevManager.MovingStaters.Idling, 3);
		Assert.Equal(VolcanoInsideElevManager.Stoppers.FirstStop, manager.CurrStop);
		Assert.InRange(moves.transform.position.y - manager.ElevatorObj.transform.position.y, 0.4f, 0.6f);
		Assert.Equal(Explore_Movement.Player_States.Exploring, moves.Over_State);
		Assert.Empty(Host.Exceptions);
	}
}
