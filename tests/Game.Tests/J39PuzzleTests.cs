/*
 * Checks the J39 lava, water, vine, chest, ferry, key and console puzzles by loading each scene
 * through Enter, driving the player with timed walks, jumps and button presses, and asserting on
 * state enums, sprite names, transforms and PlayerPrefs. Walk and RunningJump set the stick back
 * to 0 before returning, and arrivals usually wait about 1.5 s before any input. Several tests
 * load the same scene a second time and find its objects again, since the first load's objects are
 * gone and only saved prefs carry progress over. Each test ends by asserting the host recorded no
 * exceptions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J39PuzzleTests : EngineTest
{
	static GameObject Player => GameObject.FindGameObjectWithTag("Player");
	static Explore_Movement Moves => Player.GetComponent<Explore_Movement>();

	/// <summary>Enters the start's scene from the playable room, as `scene NAME` does.</summary>
	static void Enter(string scene)
	{
		// Unlike the rooms' Enter, this seeds no relic prefs, so each test sets only the prefs its
		// scene reads.
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(scene);
	}

	static void Walk(float axis, float seconds)
	{
		// Walks for a fixed time rather than to a position, so the distance covered depends on the
		// player's speed.
		Host.SetAxis("X axis", axis);
		Host.StepSeconds(seconds);
		Host.SetAxis("X axis", 0);
		Host.StepSeconds(0.5f);
	}

	static void Jump()
	{
		// Holds jump for 15, then waits 1.5 s so the jump is over before the next step.
		Host.Hold("joystick button 0", 15);
		Host.StepSeconds(1.5f);
	}

	/// <summary>
	/// Returns the current sprite's name; in these tests a switch shows "switch 1" when ready and
	/// "switch 2" when pressed.
	/// </summary>
	static string Sprite(string name) => GameObject.Find(name).GetComponent<tk2dSprite>().CurrentSprite.name;

	[Fact]
	public void LandingOnTheLavaSwitchesMovesTheLavaALevelUpThenDownAfterTheirDelay()
	{
		Enter(Scenes.LavaLevel);
		var lava = Object.FindObjectOfType<LocalLavaManager>();
		// the player arrives above the up switch and lands on it
		StepUntil(() => lava.Counting, 2);
		Assert.Equal(Explore_Movement.Player_States.Interacting, Moves.Over_State);
		Assert.Equal("Local lava switch 2", Sprite("Lava Up Switch"));
		// The level stays 0 through the delay; it reads 1 only once Ascending begins, when the
		// player is freed.
		Host.StepSeconds(0.5f);
		Assert.Equal(0, lava.CurrSalsaLevel);
		StepUntil(() => lava.CurrSalsaState == LocalLavaManager.SalsaStates.Ascending, 1);
		Assert.Equal(1, lava.CurrSalsaLevel);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);
		StepUntil(() => lava.CurrSalsaState == LocalLavaManager.SalsaStates.Idle, 2);
		// Level 1 puts the lava at y -1.5; level 0 gives -3 and level 2 gives 0 in the other
		// checks, so levels are 1.5 apart.
		Assert.Equal(-1.5f, lava.LavaObject.transform.position.y, 1);
		// between the ends both switches are ready again
		Assert.Equal("Local lava switch 1", Sprite("Lava Up Switch"));
		Assert.Equal("Local lava switch 1", Sprite("Lava Down Switch"));

		// A short walk, a jump and a push right reach the down switch, which lowers the lava to
		// level 0 and then shows pressed.
		Walk(1, 0.4f);
		Host.Hold("joystick button 0", 15);
		Walk(1, 0.3f);
		StepUntil(() => lava.CurrSalsaState == LocalLavaManager.SalsaStates.Descending, 2);
		StepUntil(() => lava.CurrSalsaState == LocalLavaManager.SalsaStates.Idle, 2);
		Assert.Equal(0, lava.CurrSalsaLevel);
		Assert.Equal(-3f, lava.LavaObject.transform.position.y, 1);
		Assert.Equal("Local lava switch 2", Sprite("Lava Down Switch"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AtTheTopLevelTheUpSwitchStaysPressedAndLandingOnItAgainDoesNothing()
	{
		Enter(Scenes.LavaLevel);
		var lava = Object.FindObjectOfType<LocalLavaManager>();
		// The arrival's landing gives level 1; a jump in place lands on the up switch again for
		// level 2.
		StepUntil(() => lava.CurrSalsaLevel == 1 && lava.CurrSalsaState == LocalLavaManager.SalsaStates.Idle, 5);
		Jump();
		StepUntil(() => lava.CurrSalsaLevel == 2 && lava.CurrSalsaState == LocalLavaManager.SalsaStates.Idle, 5);
		Assert.Equal(0f, lava.LavaObject.transform.position.y, 1);
		Assert.Equal("Local lava switch 2", Sprite("Lava Up Switch"));
		// At the top the switch's first collider is off and its second on, and the later landing
		// neither starts a count nor changes the level.
		BoxCollider[] colliders = GameObject.Find("Lava Up Switch").GetComponents<BoxCollider>();
		Assert.False(colliders[0].enabled);
		Assert.True(colliders[1].enabled);

		Jump();
		Host.StepSeconds(2);
		Assert.False(lava.Counting);
		Assert.Equal(2, lava.CurrSalsaLevel);
		Assert.Equal(LocalLavaManager.SalsaStates.Idle, lava.CurrSalsaState);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheSingleSwitchesTakeTheLavaStraightToTheTopThenTheBottomLeavingThePlayerFree()
	{
		Enter(Scenes.LavaLevel);
		var lava = Object.FindObjectOfType<LocalLavaManager>();
		StepUntil(() => lava.CurrSalsaLevel == 1 && lava.CurrSalsaState == LocalLavaManager.SalsaStates.Idle, 5);
		// onto the top switch at x = -2
		RunningJump(0.6f, 0.4f, -1);
		StepUntil(() => lava.Counting, 1);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);
		Assert.Equal("Local lava switch 2", Sprite("Lava Top Switch"));
		StepUntil(() => lava.CurrSalsaLevel == 2 && lava.CurrSalsaState == LocalLavaManager.SalsaStates.Idle, 4);
		Assert.Equal(0f, lava.LavaObject.transform.position.y, 1);

		// onto the bottom switch at x = -5, which readies the top one again
		RunningJump(0.6f, 0.4f, -1);
		StepUntil(() => lava.CurrSalsaLevel == 0 && lava.CurrSalsaState == LocalLavaManager.SalsaStates.Idle, 5);
		Assert.Equal(-3f, lava.LavaObject.transform.position.y, 1);
		Assert.Equal("Local lava switch 2", Sprite("Lava Bottom Switch"));
		Assert.Equal("Local lava switch 1", Sprite("Lava Top Switch"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PullingTheLeverLowersTheVineWhichThenCanBeClimbedAndTheLeverStaysPulledOnReturn()
	{
		Enter(Scenes.VineLever);
		Host.StepSeconds(1.5f);
		var vine = GameObject.Find("Vine Holder").GetComponent<Nameless4VineScr>();
		Assert.Equal(Nameless4VineScr.Staters.Away, vine.CurrState);
		// The vine starts away at y 8 with its climbing script off.
		Assert.Equal(8f, vine.transform.position.y);
		Assert.False(vine.VineObjt.GetComponent<VineToClimbScript>().enabled);

		Walk(1, 0.9f);
		// The pull saves NamelessVineLever at once and lowers the vine to y 2, where climbing and
		// its collider turn on.
		Host.Press("joystick button 2");
		Host.Step(2);
		Assert.Equal(1, PlayerPrefs.GetInt("NamelessVineLever"));
		Assert.Equal("Lever Down", Sprite("Vine Lever"));
		StepUntil(() => vine.CurrState == Nameless4VineScr.Staters.AtPos, 3);
		Assert.Equal(2f, vine.transform.position.y);
		Assert.True(vine.VineObjt.GetComponent<VineToClimbScript>().enabled);
		Assert.True(vine.VineObjt.GetComponent<BoxCollider>().enabled);

		// On return the vine loads AtPos but at y 3, not 2, and the lever's script is disabled.
		Enter(Scenes.VineLever);
		Host.StepSeconds(1);
		vine = GameObject.Find("Vine Holder").GetComponent<Nameless4VineScr>();
		Assert.Equal(Nameless4VineScr.Staters.AtPos, vine.CurrState);
		Assert.Equal(3f, vine.transform.position.y);
		Assert.False(GameObject.Find("Vine Lever").GetComponent<Nameles4VineLeverScr>().enabled);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AClosedChestOpensOnceGivingALifeUpgradeAndLoadsOpenAfterwards()
	{
		// 1 is a chest still closed; new games seed it
		PlayerPrefs.SetInt("NamelessChest", 1);
		Enter(Scenes.VineLever);
		Host.StepSeconds(1.5f);
		var chest = GameObject.Find("Chest").GetComponent<NeoChestScr>();
		Assert.Equal(NeoChestScr.Staters.ClosedIdle, chest.CurrState);
		// Walking left for 1.2 s brings up the chest's action icon.
		Walk(-1, 1.2f);
		Assert.True(chest.ActionIcon.activeSelf);
		// Opening clears NamelessChest and raises MaxHealth to 15 at once, before the animation
		// settles in OpenIdle.
		Host.Press("joystick button 2");
		Host.Step(2);
		Assert.Equal(NeoChestScr.Staters.Opening, chest.CurrState);
		Assert.Equal(0, PlayerPrefs.GetInt("NamelessChest"));
		Assert.Equal(15, Player.GetComponent<PlayerHeatlhScript>().MaxHealth);
		StepUntil(() => chest.CurrState == NeoChestScr.Staters.OpenIdle, 2);
		Assert.Equal("Chest Open", chest.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);

		Enter(Scenes.VineLever);
		Host.StepSeconds(1.5f);
		Assert.Equal(NeoChestScr.Staters.OpenIdle, GameObject.Find("Chest").GetComponent<NeoChestScr>().CurrState);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>Runs right for a moment and jumps, still running, as the README's sessions do.</summary>
	static void RunningJump(float run = 0.3f, float air = 0.4f, float way = 1)
	{
		// way -1 runs left; the jump is held while still running, and the stick is released only
		// after air seconds.
		Host.SetAxis("X axis", way);
		Host.StepSeconds(run);
		Host.Hold("joystick button 0", 15);
		Host.StepSeconds(air);
		Host.SetAxis("X axis", 0);
	}

	[Fact]
	public void TheWaterSwitchesRaiseTheWaterToTheTargetSwitchsLevelThenLowerItAndTheLevelIsKept()
	{
		Enter(Scenes.FactoryWater);
		var water = Object.FindObjectOfType<FactoryWorldWaterManager>();
		// the player lands on the up switch: held while the water waits, then back to the height it pressed from
		Host.Step(2);
		// The landing holds the player Interacting until the rise begins; level 1 puts the water
		// at y -2.5 and saves FactoryWaterLevel1.
		StepUntil(() => Moves.Over_State == Explore_Movement.Player_States.Interacting, 3);
		Assert.Equal("Factory switch 2", Sprite("Water Up Switch"));
		StepUntil(() => water.CurrFluidState == FactoryWorldWaterManager.SalsaStates.Ascending, 2);
		Assert.Equal(1, water.CurrFluidLevel);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);
		StepUntil(() => water.CurrFluidState == FactoryWorldWaterManager.SalsaStates.Idle, 3);
		Assert.Equal(-2.5f, water.FluidObject.transform.position.y, 1);
		Assert.Equal(1, PlayerPrefs.GetInt("FactoryWaterLevel1"));

		// the target switch takes it to its level 2 and leaves the player free meanwhile
		RunningJump(0.4f, 0.3f);
		StepUntil(() => Sprite("Water Target Switch") == "Factory switch 2", 1);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);
		StepUntil(() => water.CurrFluidLevel == 2 && water.CurrFluidState == FactoryWorldWaterManager.SalsaStates.Idle, 4);
		Assert.Equal(-1f, water.FluidObject.transform.position.y, 1);
		Assert.Equal(new[] { 0, 0, 1 }, new[] { 0, 1, 2 }.Select(i => PlayerPrefs.GetInt("FactoryWaterLevel" + i)));
		Assert.Equal("Factory switch 2", Sprite("Water Up Switch"));

		// A default running jump reaches the down switch, which brings the water back to level 1.
		RunningJump();
		StepUntil(() => water.CurrFluidLevel == 1 && water.CurrFluidState == FactoryWorldWaterManager.SalsaStates.Idle, 4);
		Assert.Equal(-2.5f, water.FluidObject.transform.position.y, 1);

		// Reloading restores level 1 and its height from the saved prefs alone.
		Enter(Scenes.FactoryWater);
		Host.Step(2);
		water = Object.FindObjectOfType<FactoryWorldWaterManager>();
		Assert.Equal(1, water.CurrFluidLevel);
		Assert.Equal(-2.5f, water.FluidObject.transform.position.y, 1);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AtTheTopWaterLevelBothUpSwitchesStayPressedAndLandingOnOneDoesNothing()
	{
		// Seeding FactoryWaterLevel2 starts the scene at the top: both up switches show pressed,
		// the down switch ready, and landing on an up switch leaves level and state unchanged.
		PlayerPrefs.SetInt("FactoryWaterLevel2", 1);
		Enter(Scenes.FactoryWater);
		Host.StepSeconds(3);
		var water = Object.FindObjectOfType<FactoryWorldWaterManager>();
		Assert.Equal(2, water.CurrFluidLevel);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);
		Assert.Equal("Factory switch 2", Sprite("Water Up Switch"));
		Assert.Equal("Factory switch 2", Sprite("Water Target Switch"));
		Assert.Equal("Factory switch 1", Sprite("Water Down Switch"));
		RunningJump(0.4f, 0.3f);
		Host.StepSeconds(2);
		Assert.Equal(2, water.CurrFluidLevel);
		Assert.Equal(FactoryWorldWaterManager.SalsaStates.Idle, water.CurrFluidState);
		Assert.Empty(Host.Exceptions);
	}

	static GameObject Ferry => GameObject.Find("Ferry Platform");

	/// <summary>Walks from the arrival onto the lever and pulls it.</summary>
	static void PullPlatformsLever()
	{
		// From the arrival, 0.3 s to the right reaches the lever; two frames follow so the press
		// is read.
		Host.StepSeconds(1.5f);
		Walk(1, 0.3f);
		Host.Press("joystick button 2");
		Host.Step(2);
	}

	[Fact]
	public void ThePlatformsLeverSetsThemGoingShowsTheFerryStopsTheTrapAndIsKept()
	{
		Enter(Scenes.PlatformsLever);
		var lever = Object.FindObjectOfType<MovingPlatSwitchScr>();
		var after = Object.FindObjectOfType<Nameles5AfterLeverScr>();
		var camera = Object.FindObjectOfType<Character_Follow>();
		PullPlatformsLever();
		Assert.Equal(MovingPlatSwitchScr.Staters.Using, lever.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Interacting, Moves.Over_State);
		Assert.Equal("Lever Down", Sprite("Platforms Lever"));
		// The lever holds the player while every platform it controls starts moving.
		Assert.All(lever.ControlledPlats, p => Assert.True(p.GetComponent<MovingPlatformScript>().Active));
		// when the lever lets go, the camera shows the ferry for 2 s while the trap is stopped
		StepUntil(() => after.CurrState == Nameles5AfterLeverScr.Staters.LookingAtCamera, 2);
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, camera.CurrentStates);
		Assert.Same(Ferry, camera.OtherToFollow);
		Assert.Equal(Explore_Movement.Player_States.Interacting, Moves.Over_State);
		Host.Step(2);
		// The trap's script is off while the camera is away, and NamelessPlatformsLever is written
		// only when the sequence reaches Done.
		Assert.False(after.MachacaScrs[0].enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("NamelessPlatformsLever"));
		StepUntil(() => after.CurrState == Nameles5AfterLeverScr.Staters.Done, 3);
		Assert.Equal(1, PlayerPrefs.GetInt("NamelessPlatformsLever"));
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, camera.CurrentStates);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);

		// the ferry meets the ledge at its left end and carries the player to the right
		Walk(1, 0.4f);
		// Waits for the ferry to come back below x 6.3 before stepping on; it then carries the
		// player to between 8 and 12.5 at height 1.7.
		StepUntil(() => Ferry.transform.position.x < 6.3f, 9);
		Walk(1, 0.3f);
		Assert.True(Ferry.GetComponent<MovingPlatformScript>().PlayerOn);
		Host.StepSeconds(2);
		Assert.InRange(Player.transform.position.x, 8, 12.5f);
		Assert.Equal(1.7f, Player.transform.position.y, 1);

		// On return the lever loads AtDest with the ferry running and the crushing trap disabled,
		// and the camera stays on the player.
		Enter(Scenes.PlatformsLever);
		Host.Step(3);
		lever = Object.FindObjectOfType<MovingPlatSwitchScr>();
		Assert.Equal(MovingPlatSwitchScr.Staters.AtDest, lever.CurrState);
		Assert.Equal(Nameles5AfterLeverScr.Staters.Done, Object.FindObjectOfType<Nameles5AfterLeverScr>().CurrState);
		Assert.Equal("Lever Down", Sprite("Platforms Lever"));
		Assert.True(Ferry.GetComponent<MovingPlatformScript>().Active);
		Assert.False(GameObject.Find("Crushing Trap").GetComponent<MachacabolaScr>().enabled);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, Object.FindObjectOfType<Character_Follow>().CurrentStates);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BeforeTheLeverTheFerryHoldsThePlayerButStaysAndTheTrapKeepsWaiting()
	{
		Enter(Scenes.PlatformsLever);
		Host.StepSeconds(1.5f);
		// Before the lever the ferry holds the player at x 6, the lift stays at y 0.5, and the
		// trap keeps Waiting.
		Walk(1, 0.9f);
		Assert.True(Ferry.GetComponent<MovingPlatformScript>().PlayerOn);
		Host.StepSeconds(3);
		Assert.Equal(6f, Ferry.transform.position.x, 2);
		Assert.Equal(1.7f, Player.transform.position.y, 1);
		var lift = GameObject.Find("Lift Platform");
		Assert.Equal(0.5f, lift.transform.position.y, 2);
		var trap = Object.FindObjectOfType<MachacabolaScr>();
		Assert.True(trap.enabled);
		Assert.Equal(MachacabolaScr.Staters.Waiting, trap.CurrState);
		Assert.Equal(Nameles5AfterLeverScr.Staters.AwaitingLever, Object.FindObjectOfType<Nameles5AfterLeverScr>().CurrState);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// Counts the objects tagged "Counting 1", which the key tests treat as falling keys.
	/// </summary>
	static int Keys => GameObject.FindGameObjectsWithTag("Counting 1").Length;

	/// <summary>
	/// True once the inventory holds an item whose ItemID is 1.
	/// </summary>
	static bool HasSilverKey => Player.GetComponent<PlayerInventory>().Inventory.Exists(i => i.ItemID == 1);

	[Fact]
	public void TheKeyDroppedIntoTheLavaIsLostTheOneOnThePlatformIsTakenAndNoMoreKeysDropAfterwards()
	{
		// a new game's values: the key not yet taken
		PlayerPrefs.SetInt("LavaKeyPickUp", 1);
		PlayerPrefs.SetInt("LavaKeyObject", 1);
		Enter(Scenes.LavaKey);
		var lavaSwitch = GameObject.Find("Key Switch Lava").GetComponent<LavaKeySpawnerSwitch>();
		// the player lands on the first switch: its key falls into the lava and is gone, and the switch comes back
		Host.Step(2);
		// The first key appears while its switch goes Inactive; once that key is gone it has not
		// reached the inventory.
		StepUntil(() => Keys == 1, 3);
		Assert.Equal(LavaKeySpawnerSwitch.Staters.Inactive, lavaSwitch.CurrState);
		StepUntil(() => Keys == 0, 3);
		Assert.False(HasSilverKey);
		// A running jump reaches the second switch, whose key settles on the lava platform (its
		// Falter becomes the raft).
		RunningJump();
		StepUntil(() => Keys == 1, 3);
		GameObject raft = GameObject.Find("Lava Platform");
		var key = GameObject.FindGameObjectWithTag("Counting 1").GetComponent<LavaFallingKeyScr>();
		StepUntil(() => key.Falter == raft, 3);
		// the key rides the platform as the timed lava moves it
		var lava = Object.FindObjectOfType<LocalLavaManager>();
		// Waits for the timed lava to finish one move to a new level, to show the key stays on the
		// raft throughout.
		int level = lava.CurrSalsaLevel;
		StepUntil(() => lava.CurrSalsaLevel != level && lava.CurrSalsaState == LocalLavaManager.SalsaStates.Idle, 5);
		Assert.Same(raft, key.Falter);
		Assert.Equal(LavaKeySpawnerSwitch.Staters.Inactive, lavaSwitch.CurrState);

		// Walking onto the raft and pressing takes the key, clears LavaKeyPickUp and removes the
		// key object; the switch then returns to Active.
		Walk(1, 0.25f);
		Host.Press("joystick button 2");
		Host.Step(2);
		Assert.True(HasSilverKey);
		Assert.Equal(0, PlayerPrefs.GetInt("LavaKeyPickUp"));
		Assert.Equal(0, Keys);
		StepUntil(() => lavaSwitch.CurrState == LavaKeySpawnerSwitch.Staters.Active, 1);

		// back on a switch, it takes the press and drops nothing
		Enter(Scenes.LavaKey);
		// On the reloaded switch Used is set, so landing on it drops no key.
		Host.StepSeconds(3);
		Assert.Equal(0, Keys);
		Assert.True(GameObject.Find("Key Switch Lava").GetComponent<LavaKeySpawnerSwitch>().Used);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheTimedLavaStepsUpAndDownTurningAtTheEndsAndCarriesItsPlatform()
	{
		Enter(Scenes.LavaKey);
		var timer = Object.FindObjectOfType<LavaTimedUpperDowner>();
		var raft = GameObject.Find("Lava Platform").GetComponent<LavaPlatBeahaviour>();
		Host.Step(2);
		// The raft's height above the lava at rest; every idle stop must give the same gap to one
		// decimal.
		float offset = raft.transform.position.y - timer.Manager.LavaObject.transform.position.y;
		var levels = new System.Collections.Generic.List<int>();
		// Three moves are recorded by the level read once each starts; 1, 0, 1 shows the direction
		// reversing, and Direction reads GoingUp afterwards.
		for (int i = 0; i < 3; i++)
		{
			StepUntil(() => timer.Manager.CurrSalsaState != LocalLavaManager.SalsaStates.Idle, 5);
			Assert.Equal(LavaPlatBeahaviour.LavaPlatStates.Moving, raft.CurrState);
			levels.Add(timer.Manager.CurrSalsaLevel);
			StepUntil(() => timer.Manager.CurrSalsaState == LocalLavaManager.SalsaStates.Idle, 5);
			Assert.Equal(LavaPlatBeahaviour.LavaPlatStates.Floating, raft.CurrState);
			Assert.Equal(offset, raft.transform.position.y - timer.Manager.LavaObject.transform.position.y, 1);
		}
		Assert.Equal(new[] { 1, 0, 1 }, levels);
		Assert.Equal(LavaTimedUpperDowner.GoingDirection.GoingUp, timer.Direction);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>Types a letter a frame (the console takes one a frame), then presses the given key.</summary>
	static void TypeKeys(string text, string then = "return")
	{
		foreach (char c in text)
		{
			// An empty text presses only the closing key, which the backspace test uses to clear
			// one letter at a time.
			Host.Type(c.ToString());
			Host.Step();
		}
		Host.Press(then);
		Host.Step(2);
	}

	static void UseVentAndWalkToConsole()
	{
		// Walks 0.7 s right and uses the vent; the tests add a short walk after the ride before
		// pressing at the console.
		Host.StepSeconds(1.5f);
		Walk(1, 0.7f);
		Host.Press("joystick button 2");
		Host.Step(2);
	}

	[Fact]
	public void TheVentCarriesTheHiddenPlayerAcrossAndTheConsoleOpensTheDoorAfterBothPasswords()
	{
		Enter(Scenes.FactoryVent);
		UseVentAndWalkToConsole();
		var vent = Object.FindObjectOfType<FactoryVentMoverScr>();
		Assert.Equal(FactoryVentMoverScr.Staters.Moving, vent.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Interacting, Moves.Over_State);
		// While riding, the player is hidden and the camera follows the vent's anchor; after 1 s
		// the player is at y 4.
		Assert.False(Player.GetComponent<Renderer>().enabled);
		Assert.Same(vent.CameraAnchorObjt, Object.FindObjectOfType<Character_Follow>().OtherToFollow);
		Host.StepSeconds(1);
		Assert.Equal(4f, Player.transform.position.y, 1);
		StepUntil(() => vent.CurrState == FactoryVentMoverScr.Staters.Idle, 2);
		// At Idle the player is put at exactly (14, 1, 0), shown again with rotation and z frozen,
		// and the camera is back on the player.
		Assert.Equal(new Vector3(14, 1, 0), Player.transform.position);
		Assert.True(Player.GetComponent<Renderer>().enabled);
		Assert.Equal(RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ, Player.GetComponent<Rigidbody>().constraints);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, Object.FindObjectOfType<Character_Follow>().CurrentStates);

		Walk(1, 0.3f);
		var console = Object.FindObjectOfType<FactorySecondConsoleScr>();
		var door = Object.FindObjectOfType<LabDoorsScr>();
		Host.Press("joystick button 2");
		Host.Step(2);
		Assert.Equal(FactorySecondConsoleScr.Staters.Using, console.CurrState);
		// a wrong password sends the player back out, the door still locked
		TypeKeys("ac");
		Assert.Equal(FactorySecondConsoleScr.Staters.Idle, console.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);
		Host.Press("joystick button 2");
		Host.Step(2);
		// "AB" solves the first password and keeps the console open; "42" solves the second,
		// leaves the console Inactive, saves FactoryConsoleDoor and shows the opened door.
		TypeKeys("AB");
		Assert.True(console.CorrectPasswords[0]);
		Assert.Equal(FactorySecondConsoleScr.Staters.Using, console.CurrState);
		TypeKeys("42");
		Assert.Equal(FactorySecondConsoleScr.Staters.Inactive, console.CurrState);
		Assert.Equal(1, PlayerPrefs.GetInt("FactoryConsoleDoor"));
		Assert.True(GameObject.Find("Door Opened").activeSelf);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);
		Walk(1, 1.2f);
		// Walking on opens the door; on a later visit it loads in StandBy instead.
		StepUntil(() => door.CurrDoorState == LabDoorsScr.DoorStaters.Opened, 2);

		Enter(Scenes.FactoryVent);
		Host.Step(3);
		Assert.Equal(FactorySecondConsoleScr.Staters.Inactive, Object.FindObjectOfType<FactorySecondConsoleScr>().CurrState);
		Assert.Equal(LabDoorsScr.DoorStaters.StandBy, Object.FindObjectOfType<LabDoorsScr>().CurrDoorState);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheLabDoorsBulbTurnsGreenAsTheConsoleOpensIt()
	{
		Enter(Scenes.FactoryVent);
		UseVentAndWalkToConsole();
		Host.StepSeconds(2.5f);
		Walk(1, 0.3f);
		Host.Press("joystick button 2");
		Host.Step(2);
		var door = Object.FindObjectOfType<LabDoorsScr>();
		// The bulb is red before solving and green once both passwords are in; this test types the
		// first one in lowercase.
		Assert.Equal(door.RedColor, door.Bulb.color);
		TypeKeys("ab");
		TypeKeys("42");
		Assert.Equal(LabDoorsScr.DoorStaters.StandBy, door.CurrDoorState);
		Assert.Equal(door.GreenColor, door.Bulb.color);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BackspaceClearsALetterOrLeavesTheConsoleWhichResumesAtTheFirstUnsolvedPassword()
	{
		Enter(Scenes.FactoryVent);
		UseVentAndWalkToConsole();
		Host.StepSeconds(2.5f);
		Walk(1, 0.3f);
		var console = Object.FindObjectOfType<FactorySecondConsoleScr>();
		Host.Press("joystick button 2");
		Host.Step(2);
		TypeKeys("ab");
		// "4x" then backspace removes the x, leaving "4" and a blank in the two-cell display.
		TypeKeys("4x", "backspace");
		Assert.Equal("4 ", new string(console.DispCharArrayer));
		// Backspace on the last letter clears it and the console stays in use; backspace on an
		// empty entry leaves the console with the door still locked.
		TypeKeys("", "backspace");
		Assert.Equal(FactorySecondConsoleScr.Staters.Using, console.CurrState);
		TypeKeys("", "backspace");
		Assert.Equal(FactorySecondConsoleScr.Staters.Idle, console.CurrState);
		Assert.Equal(LabDoorsScr.DoorStaters.Locked, Object.FindObjectOfType<LabDoorsScr>().CurrDoorState);
		// Reopening resumes at password 2, since password 1 was already solved, with the display
		// blank.
		Host.Press("joystick button 2");
		Host.Step(2);
		Assert.Contains(Host.Drawn, d => d.Text == "Input Password Number 2");
		Assert.Equal("  ", new string(console.DispCharArrayer));
		TypeKeys("42");
		Assert.Equal(FactorySecondConsoleScr.Staters.Inactive, console.CurrState);
		Assert.Empty(Host.Exceptions);
	}
}
