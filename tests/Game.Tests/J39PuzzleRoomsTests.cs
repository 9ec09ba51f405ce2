/*
 * Drives the J39 puzzle rooms as a player would. Each test seeds PlayerPrefs, loads a scene
 * through Enter, steps frames of stick and button input, and asserts on the scene scripts' state
 * enums, saved prefs and inventory. The helpers look the player up by tag on every call, so they
 * work only once a scene is loaded. WalkTo, Press and Tilt each release their input and let frames
 * pass, so the next step starts from rest. Re-entering with newGame false checks what saved prefs
 * restore on a later visit, and every test ends by asserting the host recorded no exceptions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J39 level puzzles, last part: the relic portrait, the dark maze, the mirrors room, the tree switches and gates.</summary>
public class J39PuzzleRoomsTests : EngineTest
{
	/// <summary>
	/// Looked up by tag on every access, so after a re-entry it refers to the newly loaded scene's
	/// player rather than a destroyed one.
	/// </summary>
	static GameObject Player => GameObject.FindGameObjectWithTag("Player");
	static Explore_Movement Moves => Player.GetComponent<Explore_Movement>();

	/// <summary>Enters the start's scene from the playable room, as `scene NAME` does, with the prefs a new game seeds.</summary>
	static void Enter(string scene, bool newGame = true)
	{
		// Set before the load so the scene's start code finds them already in place.
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		// With newGame false the loop writes nothing, so relic prefs keep whatever an earlier
		// visit left, e.g. RelicHiltPickUp at 0 once the hilt was taken.
		foreach (string relic in new[] { "Helmet", "Amulet", "Ring", "Hilt" })
		{
			if (newGame) PlayerPrefs.SetInt("Relic" + relic + "PickUp", 1);
			if (newGame) PlayerPrefs.SetInt("Relic" + relic + "Object", 1);
		}
		Host.LoadScene(scene);
	}

	/// <summary>Walks until past x, then stops.</summary>
	static void WalkTo(float x)
	{

		// way is +1 when the target lies to the right and -1 otherwise; multiplying the remaining
		// distance by it turns the stop test into one inequality for both directions, e.g. walking
		// left to -3.5 stops once (x + 3.5) * -1 > 0, that is x < -3.5.
		float way = x > Player.transform.position.x ? 1 : -1;
		Host.SetAxis("X axis", way);
		// The walk stops only after x is crossed, so the player ends a little past the target,
		// within the limit of 10 given to StepUntil.
		StepUntil(() => (Player.transform.position.x - x) * way > 0, 10);
		Host.SetAxis("X axis", 0);
		// Half a second at rest lets the player come to a stop before the next input.
		Host.StepSeconds(0.5f);
	}

	/// <summary>
	/// Button 2 is the press used for interacting throughout these tests; the two frames let it be
	/// read before the caller's next check.
	/// </summary>
	static void Press(string button = "joystick button 2")
	{
		Host.Press(button);
		Host.Step(2);
	}

	/// <summary>Tilts the stick for two frames, as the offering screen reads a tilt once.</summary>
	static void Tilt(string axis, float value)
	{
		// Setting the axis back to 0 and stepping one more frame leaves the stick centred, so the
		// next Tilt is read as a new tilt rather than a held one.
		Host.SetAxis(axis, value);
		Host.Step(2);
		Host.SetAxis(axis, 0);
		Host.Step();
	}

	/// <summary>
	/// GameObject.Find returns null when no object has that name, and GetComponent then throws, so
	/// this works only while the portrait object exists.
	/// </summary>
	static PortraitManagerScript Portrait => GameObject.Find("Portrait").GetComponent<PortraitManagerScript>();

	static bool Holds(int id) => Player.GetComponent<PlayerInventory>().CheckIfInventoryContains(id);

	/// <summary>From the arrival, takes the relics lying at x = 3, 5, 7, 9 (the first n), then walks back to the portrait.</summary>
	static void TakeRelicsAndReturn(int n)
	{
		// Waits out the arrival first; relic i is taken just past 2.9 + 2i, e.g. i = 3 gives 8.9,
		// so the stop lands near the relic at 9.
		Host.StepSeconds(1.5f);
		for (int i = 0; i < n; i++)
		{
			WalkTo(2.9f + 2 * i);
			Press();
		}
		// -3.5 is where the portrait takes presses, the same spot the first test walks to.
		WalkTo(-3.5f);
	}

	[Fact]
	public void ThePortraitTalksWithoutRelicsTakesTheFourRelicsThenDarkensAndOpensThePassageForGood()
	{
		Enter(Scenes.RelicPortrait);
		Host.StepSeconds(1.5f);
		WalkTo(-3.5f);
		// With nothing placed yet, the first press opens the talk rather than the offering screen.
		Press();
		Assert.Equal(PortraitManagerScript.Modes.Talking, Portrait.CurrMode);
		Assert.True(Portrait.GetComponent<DialogScript>().enabled);
		// a press shows the whole line, the next ends the talk
		Host.StepSeconds(1);
		Press();
		Host.StepSeconds(1);
		Press();
		StepUntil(() => Portrait.CurrMode == PortraitManagerScript.Modes.Idle, 1);
		// A talk alone leaves PortraitHadMemento at 0; only placing a relic sets it, as the check
		// after the loop shows.
		Assert.Equal(0, PlayerPrefs.GetInt("PortraitHadMemento"));

		TakeRelicsAndReturn(4);
		// Picking a relic up writes its PickUp pref to 0, undoing the 1 that Enter seeded.
		Assert.Equal(0, PlayerPrefs.GetInt("RelicHiltPickUp"));
		Assert.All(new[] { 37, 38, 39, 40 }, id => Assert.True(Holds(id)));
		// Each tuple pairs a stick direction with the item id it selects and the slot name used by
		// the Portrait pref and the Placed child: up places 39 as Helmet, left 38 as Amulet, down
		// 37 as Ring, right 40 as Hilt.
		foreach ((string axis, float way, int id, string slot) in new[] { ("Y axis", 1f, 39, "Helmet"), ("X axis", -1f, 38, "Amulet"), ("Y axis", -1f, 37, "Ring"), ("X axis", 1f, 40, "Hilt") })
		{
			// Placing a relic moves the portrait from Offering to AppearingMemento, so every round
			// needs a new press to reopen the screen.
			Press();
			Assert.Equal(PortraitManagerScript.Modes.Offering, Portrait.CurrMode);
			Assert.Equal(Explore_Movement.Player_States.Interacting, Moves.Over_State);
			Tilt(axis, way);
			Press();
			Assert.Equal(PortraitManagerScript.Modes.AppearingMemento, Portrait.CurrMode);
			Assert.False(Holds(id));
			Assert.Equal(1, PlayerPrefs.GetInt("Portrait" + slot));
			// The Placed child is checked only after AppearingMemento ends.
			StepUntil(() => Portrait.CurrMode != PortraitManagerScript.Modes.AppearingMemento, 2);
			Assert.True(Portrait.transform.Find("Placed " + slot).gameObject.activeSelf);
		}
		Assert.Equal(1, PlayerPrefs.GetInt("PortraitHadMemento"));
		// Held in a local so the wait and the checks below read one instance while its script
		// disables itself.
		var portrait = Portrait;
		StepUntil(() => !portrait.enabled, 3);
		Assert.Equal(1, PlayerPrefs.GetInt("PortraitOver"));
		Assert.True(portrait.Transitioner.activeSelf);
		Color black = portrait.GetComponent<tk2dSprite>().color;
		// Black here means every colour channel at or below 0 with alpha exactly 1.
		Assert.True(black.r <= 0 && black.g <= 0 && black.b <= 0 && black.a == 1);

		// Re-entering without seeding shows the saved end state: the portrait starts Faded with
		// its collider off, so it takes no further interaction.
		Enter(Scenes.RelicPortrait, false);
		Host.Step(2);
		Assert.Equal(PortraitManagerScript.Modes.Faded, Portrait.CurrMode);
		Assert.True(Portrait.Transitioner.activeSelf);
		Assert.False(Portrait.GetComponent<BoxCollider>().enabled);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheOfferingPlacesOnlyARelicHeldSkipsPlacedSlotsLeavesOnButtonOneAndOpensWithoutRelicsOnceUsed()
	{
		Enter(Scenes.RelicPortrait);
		// Only the first relic is taken, id 39, which an up tilt places as the Helmet.
		TakeRelicsAndReturn(1);
		Assert.True(Holds(39));
		Press();
		Assert.Equal(PortraitManagerScript.Modes.Offering, Portrait.CurrMode);
		// the ring is not held: its slot is chosen but nothing is placed
		Tilt("Y axis", -1);
		Assert.Equal(PortraitManagerScript.OfferingSelection.Ring, Portrait.CurrSelec);
		Press();
		// A press on the Ring slot without holding 37 keeps the screen in Offering and writes no
		// pref.
		Assert.Equal(PortraitManagerScript.Modes.Offering, Portrait.CurrMode);
		Assert.Equal(0, PlayerPrefs.GetInt("PortraitRing"));
		// Up selects the held relic and the press places it; the round ends in Idle with the
		// player exploring again.
		Tilt("Y axis", 1);
		Press();
		StepUntil(() => Portrait.CurrMode == PortraitManagerScript.Modes.Idle, 2);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);

		// with no relic left the screen still opens (PortraitHadMemento); the placed helmet's slot is not chosen again
		Press();
		Assert.Equal(PortraitManagerScript.Modes.Offering, Portrait.CurrMode);
		// Up now lands on None because the helmet slot is already filled and the selection skips
		// it.
		Tilt("Y axis", 1);
		Assert.Equal(PortraitManagerScript.OfferingSelection.None, Portrait.CurrSelec);
		// Button 1 closes the screen without placing anything and without opening the dialog.
		Press("joystick button 1");
		Assert.Equal(PortraitManagerScript.Modes.Idle, Portrait.CurrMode);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);
		Assert.False(Portrait.GetComponent<DialogScript>().enabled);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OnceTBurIsDefeatedThePortraitOnlyShowsTheRelicsPlacedAndTakesNoPress()
	{
		// With T.BurDefeated set, a press leaves the portrait's script disabled and the player
		// exploring; only the seeded PortraitAmulet decides what shows, so the amulet appears, the
		// helmet does not, and 39 stays held.
		PlayerPrefs.SetInt("T.BurDefeated", 1);
		PlayerPrefs.SetInt("PortraitAmulet", 1);
		Enter(Scenes.RelicPortrait);
		TakeRelicsAndReturn(1);
		Press();
		Assert.False(Portrait.enabled);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);
		Assert.True(Portrait.AmuletObject.activeSelf);
		Assert.False(Portrait.HelmetObject.activeSelf);
		Assert.True(Holds(39));
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// Reaches Mr Handy through the manager's MrHandy reference rather than by his own name.
	/// </summary>
	static MrHandyCharacterScript Handy => GameObject.Find("Mr Handy Manager").GetComponent<MrHandyManagerScript>().MrHandy.GetComponent<MrHandyCharacterScript>();

	static GhostLampScript Lamp(string name) => GameObject.Find(name).GetComponent<GhostLampScript>();

	[Fact]
	public void TheCandleLampRelightsMrHandyWhoseCandleLightsTheMazeLampsAndTheDarkGoesTheChestIsLootedWithAEureka()
	{
		// 1 marks the maze chest as still closed, so looting it can sound the eureka.
		PlayerPrefs.SetInt("DarkMazeChest", 1);
		Enter(Scenes.DarkMaze);
		Host.StepSeconds(1.5f);
		// Button 4 calls Mr Handy, who arrives with a candle life of 0.
		Press("joystick button 4");
		Assert.Equal(0, Handy.CandleLifeTime);
		// Reaching the candle lamp on the left refills the candle to MaxCandleLife and leaves that
		// lamp Smoked.
		WalkTo(-4);
		StepUntil(() => Handy.CandleLifeTime == Handy.MaxCandleLife, 1);
		Assert.Equal(GhostLampScript.LampStates.Smoked, Lamp("Candle Lamp").CurrLampState);
		Host.Step(2);
		// Two frames later the lamp's platform is running, and three Silver Key objects are
		// present.
		Assert.True(GameObject.Find("Candle Platform").GetComponent<MovingPlatformScript>().Active);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Silver Key").Length);

		WalkTo(7);
		// Inside the maze the candle burns (Consuming) and each maze lamp passed turns On.
		Assert.True(Handy.Consuming);
		Assert.Equal(GhostLampScript.LampStates.On, Lamp("Maze Lamp 1").CurrLampState);
		Assert.NotNull(GameObject.Find("Maze Darkness"));
		WalkTo(11.5f);
		Assert.Equal(GhostLampScript.LampStates.On, Lamp("Maze Lamp 2").CurrLampState);
		Host.Step(2);
		// With both maze lamps on, the darkness and fog objects are destroyed and the candle stops
		// burning; the life left after the walk, between 10 and 90, then holds unchanged for two
		// seconds.
		Assert.Null(GameObject.Find("Maze Darkness"));
		Assert.Null(GameObject.Find("Dark Fog"));
		Assert.False(Handy.Consuming);
		int left = Handy.CandleLifeTime;
		Assert.InRange(left, 10, 90);
		Host.StepSeconds(2);
		Assert.Equal(left, Handy.CandleLifeTime);

		var zone = GameObject.Find("Kidnap Zone").GetComponent<DarkDoorsMazeHandyRemover>();
		Assert.Equal(DarkDoorsMazeHandyRemover.EurekaStates.StandingBy, zone.EurekaState);
		// The press loots the chest, clearing DarkMazeChest, and the eureka runs from StandingBy
		// to Spent while the chest ends OpenIdle.
		Press();
		Assert.Equal(0, PlayerPrefs.GetInt("DarkMazeChest"));
		StepUntil(() => zone.EurekaState == DarkDoorsMazeHandyRemover.EurekaStates.Spent, 3);
		Assert.Equal(NeoChestScr.Staters.OpenIdle, zone.Chests[0].CurrState);
		Assert.Equal(DarkDoorsMazeHandyRemover.Staters.Useable, zone.CurrState);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AMazeLootedOnAnEarlierVisitStaysSpentAndSoundsNoEurekaOnReturn()
	{
		// a eureka that outlasts the arrival's own sounds
		Host.RegisterResource("Sounds/Otros/Misc/UH Eureka", Host.SilentClip(30));
		// 0 marks the chest as already looted, so arrival sets the eureka straight to Spent and
		// the long clip is not playing on the secondary source 3 s later.
		PlayerPrefs.SetInt("DarkMazeChest", 0);
		Enter(Scenes.DarkMaze);
		Host.StepSeconds(3);
		Assert.Equal(DarkDoorsMazeHandyRemover.EurekaStates.Spent, GameObject.Find("Kidnap Zone").GetComponent<DarkDoorsMazeHandyRemover>().EurekaState);
		Assert.False(GameObject.Find("Secondary Au Source").GetComponent<AudioSource>().isPlaying);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WithoutMrHandyOrOnceHisCandleBurnsOutInTheMazeTheGhostsTakeThePlayerBackFaceDownAfterTheGrace()
	{
		Enter(Scenes.DarkMaze);
		Host.StepSeconds(1.5f);
		var zone = GameObject.Find("Kidnap Zone").GetComponent<DarkDoorsMazeHandyRemover>();
		// Walking right with Mr Handy never called is enough to start the grace.
		Host.SetAxis("X axis", 1);
		StepUntil(() => zone.CurrState == DarkDoorsMazeHandyRemover.Staters.GivingGrace, 2);
		Host.SetAxis("X axis", 0);
		// The zone is still in grace 2.5 s after it began; within the next wait it becomes
		// AwaitingGhost, when every ghost is shown and the player is held Interacting.
		Host.StepSeconds(2.5f);
		Assert.Equal(DarkDoorsMazeHandyRemover.Staters.GivingGrace, zone.CurrState);
		StepUntil(() => zone.CurrState == DarkDoorsMazeHandyRemover.Staters.AwaitingGhost, 1);
		Assert.All(zone.KidnapGhosts, g => Assert.True(g.activeSelf));
		Assert.Equal(Explore_Movement.Player_States.Interacting, Moves.Over_State);
		StepUntil(() => zone.CurrState == DarkDoorsMazeHandyRemover.Staters.FadeHolding, 2);
		// During FadeHolding an image is drawn with alpha above 0.9, the near-opaque cover.
		Assert.Contains(Host.Drawn, d => d.Image != null && d.Color.a > 0.9f);
		StepUntil(() => zone.CurrState == DarkDoorsMazeHandyRemover.Staters.Useable, 3);
		// The ghosts leave the player at x = 0 face down, hide themselves, and hand the camera
		// back to the player.
		Assert.Equal(0f, Player.transform.position.x, 2);
		Assert.Equal(Explore_Movement.Player_States.FacePlanting, Moves.Over_State);
		Assert.All(zone.KidnapGhosts, g => Assert.False(g.activeSelf));
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, Object.FindObjectOfType<Character_Follow>().CurrentStates);

		// up again with a lit candle the grace never starts, until the dark has burnt the candle out
		for (int i = 0; i < 4; i++)
		{
			// Four jump presses 0.3 s apart get the player up from the face plant before Mr Handy
			// is called.
			Press("joystick button 0");
			Host.StepSeconds(0.3f);
		}
		Host.StepSeconds(1);
		Press("joystick button 4");
		WalkTo(-4);
		StepUntil(() => Handy.CandleLifeTime > 0, 1);
		// At 4.5 with a burning candle the zone stays Useable; only once the life reaches 0 does
		// the grace start and run on to FadingOut.
		WalkTo(4.5f);
		Host.StepSeconds(1);
		Assert.True(Handy.Consuming);
		Assert.Equal(DarkDoorsMazeHandyRemover.Staters.Useable, zone.CurrState);
		StepUntil(() => Handy.CandleLifeTime == 0, 6);
		StepUntil(() => zone.CurrState == DarkDoorsMazeHandyRemover.Staters.GivingGrace, 1);
		StepUntil(() => zone.CurrState == DarkDoorsMazeHandyRemover.Staters.FadingOut, 5);
		Assert.Equal(Explore_Movement.Player_States.FacePlanting, Moves.Over_State);
		Assert.Empty(Host.Exceptions);
	}

	static MirrorsRoomManagerScr Mirrors => Object.FindObjectOfType<MirrorsRoomManagerScr>();

	/// <summary>Calls Mr Handy, relights his candle at the entrance lamp and walks the doppel's stretch to lamp 1, where the burnt-out candle smokes it.</summary>
	static void SmokeTheFirstLamp()
	{
		// Because of the wait below, callers start with lamp 1 already Smoked, the state that
		// sends the first nega kid.
		Host.StepSeconds(1.5f);
		Press("joystick button 4");
		WalkTo(-2.5f);
		StepUntil(() => Handy.CandleLifeTime > 0, 1);
		WalkTo(10.3f);
		StepUntil(() => Lamp("Mirror Lamp 1").CurrLampState == GhostLampScript.LampStates.Smoked, 3);
	}

	[Fact]
	public void TheDoppelRunsTheNegaKidComesForEachSmokedLampIsBeatenAndBothLampsSmokedClearTheRoom()
	{
		Enter(Scenes.MirrorsRoom);
		Host.StepSeconds(1.5f);
		var doppel = Object.FindObjectOfType<MirrorsRoomIntroDoppelManagerScr>();
		// Arrival starts in Doppeling, with the doppel in AwaitingX.
		Assert.Equal(MirrorsRoomManagerScr.Staters.Doppeling, Mirrors.CurrState);
		Assert.Equal(MirrorsRoomIntroDoppelManagerScr.Staters.AwaitingX, doppel.CurrState);
		Press("joystick button 4");
		WalkTo(-2.5f);
		StepUntil(() => Handy.CandleLifeTime > 0, 1);
		// Holding right after the candle is lit sets the doppel Following behind the player, drawn
		// with alpha above 0.4.
		Host.SetAxis("X axis", 1);
		StepUntil(() => doppel.CurrState == MirrorsRoomIntroDoppelManagerScr.Staters.Following, 3);
		Assert.True(doppel.DoppelKid.GetComponent<tk2dSprite>().color.a > 0.4f);
		Assert.True(doppel.DoppelKid.transform.position.x < Player.transform.position.x);
		StepUntil(() => Mirrors.CurrState == MirrorsRoomManagerScr.Staters.AwaitingOutOfBounds, 3);
		// By AwaitingOutOfBounds the doppel is finished: an inactive object, an inactive kid, or a
		// Done state each satisfies this check.
		Assert.False(doppel.gameObject.activeSelf && doppel.DoppelKid.activeSelf && doppel.CurrState != MirrorsRoomIntroDoppelManagerScr.Staters.Done);
		Host.SetAxis("X axis", 0);
		// no kid while no lamp is smoked
		Host.StepSeconds(2);
		Assert.Equal(MirrorsRoomManagerScr.Staters.AwaitingOutOfBounds, Mirrors.CurrState);
		WalkTo(10.3f);
		StepUntil(() => Lamp("Mirror Lamp 1").CurrLampState == GhostLampScript.LampStates.Smoked, 3);
		// Smoking lamp 1 sends NegaKids[0], which fades in at x about 14 and then chases.
		StepUntil(() => Mirrors.CurrState == MirrorsRoomManagerScr.Staters.FadingNegaIn, 2);
		GameObject kid = Mirrors.NegaKids[0];
		Assert.Equal(14f, kid.transform.position.x, 1);
		StepUntil(() => Mirrors.CurrState == MirrorsRoomManagerScr.Staters.NegaChasing, 3);
		// While chasing, the kid is on layer 10 with its conversation script off.
		Assert.Equal(10, kid.layer);
		Assert.False(kid.GetComponent<NpcConversationScript>().enabled);
		// it comes to within reach; the player steps into it
		StepUntil(() => kid.transform.position.x < 13.2f, 4);
		Host.StepSeconds(0.5f);
		// Walking right into the kid starts NegaFighting; up to four presses a second apart end
		// the fight, and the loop stops early once that state is left.
		Host.SetAxis("X axis", 1);
		StepUntil(() => Mirrors.CurrState == MirrorsRoomManagerScr.Staters.NegaFighting, 2);
		Host.SetAxis("X axis", 0);
		for (int i = 0; i < 4 && Mirrors.CurrState == MirrorsRoomManagerScr.Staters.NegaFighting; i++)
		{
			Host.StepSeconds(1);
			Press();
		}
		StepUntil(() => Mirrors.CurrState == MirrorsRoomManagerScr.Staters.Done, 4);
		// Beating one kid does not clear the room: MirrorsRoomCleared is still 0 until lamp 2 is
		// smoked.
		Assert.Equal(0, PlayerPrefs.GetInt("MirrorsRoomCleared"));
		Assert.False(Mirrors.LaughObject.activeSelf);

		// Smoking lamp 2 near 18 clears the room: the laugh shows, the pref is saved, the left
		// mirror sits at (18, 1, 0) and the right mirror camera takes over from the left.
		WalkTo(18);
		StepUntil(() => Lamp("Mirror Lamp 2").CurrLampState == GhostLampScript.LampStates.Smoked, 4);
		Host.Step(2);
		Assert.True(Mirrors.LaughObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("MirrorsRoomCleared"));
		Assert.Equal(new Vector3(18, 1, 0), GameObject.Find("Left Mirror").transform.position);
		Assert.True(GameObject.Find("Right Mirror Camera").GetComponent<Camera>().enabled);
		Assert.False(GameObject.Find("Left Mirror Camera").GetComponent<Camera>().enabled);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ALitLampIsSafeGroundTheChasingKidFadesOutWhenThePlayerReachesOneAndComesBackOnceItIsLeft()
	{
		Enter(Scenes.MirrorsRoom);
		SmokeTheFirstLamp();
		// Mr Handy away, so his candle leaves the other lamp lit
		Press("joystick button 4");
		Assert.False(Handy.gameObject.activeSelf);
		// the player reaches the lit lamp before the kid comes: it waits
		WalkTo(16.5f);
		Host.StepSeconds(3);
		Assert.Equal(MirrorsRoomManagerScr.Staters.AwaitingOutOfBounds, Mirrors.CurrState);
		Assert.False(Mirrors.NegaKids[0].activeSelf);
		// away from it the kid fades in; back on it the kid fades out, undefeated
		WalkTo(15.3f);
		StepUntil(() => Mirrors.NegaKids[0].activeSelf, 4);
		Assert.Equal(14f, Mirrors.NegaKids[0].transform.position.x, 1);
		WalkTo(16.5f);
		StepUntil(() => Mirrors.CurrState == MirrorsRoomManagerScr.Staters.AwaitingOutOfBounds, 3);
		Assert.False(Mirrors.NegaKids[0].activeSelf);
		// Leaving for the lamp records no defeat for kid 0, so it can come back.
		Assert.False(Mirrors.NegaDefeats[0]);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheGateSwitchRaisesTheGateForGoodAndOnceTheRoomIsClearedTheSideDoorFadesAway()
	{
		// A cleared room makes the fader wait and then remove the side door, saving
		// MirrorsSideDoorFaded, with the door's own script off meanwhile.
		PlayerPrefs.SetInt("MirrorsRoomCleared", 1);
		Enter(Scenes.MirrorsRoom);
		var fader = Object.FindObjectOfType<AfterMirrorsRoomFaderScr>();
		Assert.Equal(AfterMirrorsRoomFaderScr.Staters.FadeAwaiting, fader.CurrState);
		Assert.False(fader.DoorObjt.GetComponent<CastleSideDoorScr>().enabled);
		StepUntil(() => fader.CurrState == AfterMirrorsRoomFaderScr.Staters.Done, 5);
		Assert.False(fader.DoorObjt.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("MirrorsSideDoorFaded"));

		var gate = Object.FindObjectOfType<MirrorRoomGatesScr>();
		WalkTo(23.2f);
		Assert.Equal(MirrorRoomGatesScr.Staters.Idle, gate.CurrState);
		// A jump with a short push right sets off the gate switch; the gate rises to y 3.9, saves
		// MirrorsRoomGate, and the switch turns Inactive.
		Host.Hold("joystick button 0", 15);
		Host.SetAxis("X axis", 1);
		Host.StepSeconds(0.3f);
		Host.SetAxis("X axis", 0);
		StepUntil(() => gate.CurrState == MirrorRoomGatesScr.Staters.Topped, 3);
		Assert.Equal(1, PlayerPrefs.GetInt("MirrorsRoomGate"));
		Assert.Equal(3.9f, gate.transform.position.y, 1);
		Assert.Equal(MirrorRoomGatesSwitchScr.Staters.Inactive, Object.FindObjectOfType<MirrorRoomGatesSwitchScr>().CurrState);

		// On return the gate loads Topped and the faded side door no longer exists.
		Enter(Scenes.MirrorsRoom, false);
		Host.Step(2);
		Assert.Equal(MirrorRoomGatesScr.Staters.Topped, Object.FindObjectOfType<MirrorRoomGatesScr>().CurrState);
		Assert.Null(GameObject.Find("Mirror Side Door"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheLeverRefusesUntilTheTreeSwitchesAreOnAndTheirTalkIsOverThenTheBigElevatorRisesWithThePlayer()
	{
		Enter(Scenes.TreeSwitches);
		Host.StepSeconds(1.5f);
		var lever = Object.FindObjectOfType<TreeBigElevatorStarterScr>();
		var elevator = lever.BigElev.GetComponent<MovingPlatformScript>();
		WalkTo(-6);
		// Before the switches are done the lever ignores the press: its state, icon and elevator
		// are unchanged and the player keeps exploring.
		Press();
		Assert.Equal(TreeBigElevatorStarterScr.Staters.Inactive, lever.CurrState);
		Assert.False(lever.ActionIcon.activeSelf);
		Assert.False(elevator.Active);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);

		var manager = lever.SwitcherScr;
		// Walking right sets all three TreeSwitch prefs and starts the manager's talk, which holds
		// the player.
		Host.SetAxis("X axis", 1);
		StepUntil(() => manager.CurrState == TreeSwitchesEventManagerScr.Staters.Talking, 5);
		Host.SetAxis("X axis", 0);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { 1, 2, 3 }.Select(i => PlayerPrefs.GetInt("TreeSwitch" + i)));
		Assert.Equal(Explore_Movement.Player_States.Interacting, Moves.Over_State);
		// two lines: a press shows a line whole, the next goes on
		for (int i = 0; i < 4; i++)
		{
			// Four presses a second apart cover two lines, each taking one press to finish it and
			// one to go on.
			Host.StepSeconds(1);
			Press();
		}
		StepUntil(() => manager.CurrState == TreeSwitchesEventManagerScr.Staters.Done, 1);
		Assert.Equal(1, PlayerPrefs.GetInt("TreeSwitchesDone"));
		Assert.Equal(TreeBigElevatorStarterScr.Staters.AwaitingPlayer, lever.CurrState);

		WalkTo(-6);
		Assert.True(lever.ActionIcon.activeSelf);
		// The press starts the elevator, which carries the player up and stops at y 5; by then the
		// stopper object is gone.
		Press();
		Assert.Equal(TreeBigElevatorStarterScr.Staters.Done, lever.CurrState);
		Assert.True(elevator.Active);
		StepUntil(() => !elevator.Active, 4);
		Assert.Equal(5f, elevator.transform.position.y, 0);
		Assert.True(Player.transform.position.y > 5);
		Assert.False(Object.FindObjectOfType<TreeBigElevatorStopperScr>());
		// the ride's top leads out to the tree's top, which gives the player back
		StepUntil(() => Application.loadedLevelName == Scenes.Forest9 && Moves.Over_State == Explore_Movement.Player_States.Exploring, 3);
		Assert.Empty(Host.Exceptions);
	}
}
