/*
 * Plays through the card, journal and map scene: opening the Employee Card and Journal from the
 * inventory, using the in-world map stand, and the journal lock after a load. Helpers set the
 * new-game prefs, reuse the walking and arrival steps from `J14InventoryTests`, and wrap input as
 * a press or a two-frame stick tap. Checks read component state and `Host.Drawn`, the list of
 * things drawn each frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J17CardJournalMapTests : EngineTest
{
	/// <summary>Slot 1's name and the new game's prefs the journal entries read.</summary>
	static void NewGame()
	{
		PlayerPrefs.SetString("FileName1", "Masked Kid");
		PlayerPrefs.SetInt("PlayerLevel", 1);
		PlayerPrefs.SetInt("UnbrokenShield", 1);
	}

	/// <summary>Picks up the Card Journal Map scene's Employee Card, Journal and Run Away.</summary>
	static GameObject PickUpCardAndJournal()
	{
		NewGame();
		// The pickups depend on the prefs set just above, so `NewGame` must run before the scene
		// loads.
		GameObject player = J14InventoryTests.Arrive(Scenes.CardJournalMap);
		J14InventoryTests.Walk(1, 1);
		return player;
	}

	static void Press(string name, int frames = 2)
	{
		Host.Press(name);
		Host.Step(frames);
	}

	/// <summary>
	/// Holds the axis for two frames and then releases it for two, so each call moves a menu one
	/// step.
	/// </summary>
	static void Axis(string axis, float value)
	{
		Host.SetAxis(axis, value);
		Host.Step(2);
		Host.SetAxis(axis, 0);
		Host.Step(2);
	}

	static Explore_Movement.Player_States State(GameObject player) => player.GetComponent<Explore_Movement>().Over_State;

	/// <summary>
	/// Matches any drawn item with exactly this text, whatever its kind.
	/// </summary>
	static bool Drawn(string text) => Host.Drawn.Any(d => d.Text == text);

	[Fact]
	public void TheCardAndJournalOpenFromTheInventoryAndTheMapAtItsStandEachPagesOrZoomsAndCloses()
	{
		GameObject player = PickUpCardAndJournal();
		var card = player.GetComponent<PlayerCardScript>();

		// the card: name, level, power, experience to go and where the game was saved
		Press("i", 25);
		// One tap right moves the selection from the first pickup onto the Employee Card.
		Axis("X axis", 1);
		Assert.Equal("Employee Card", player.GetComponent<PlayerInventory>().ItemNameLine);
		Press("joystick button 2");
		Assert.True(card.CanDrawCard);
		Assert.False(player.GetComponent<PlayerInventory>().DisplayInventory);
		// With no save yet, the save location reads "Haven't Saved".
		Assert.True(Drawn("Masked Kid") && Drawn("1") && Drawn("2") && Drawn("100") && Drawn("Haven't Saved"));
		Press("joystick button 1");
		Assert.False(card.CanDrawCard);
		Assert.Equal(Explore_Movement.Player_States.Exploring, State(player));
		Assert.False(Drawn("Masked Kid"));

		// the journal opens on the last page with an entry shown, pages over the empty one and closes on escape (no pause menu)
		Press("i", 25);
		// Without moving the selection, button 2 opens the Journal rather than the card.
		Press("joystick button 2", 10);
		var journal = GameObject.Find("Journal(Clone)").GetComponent<PlayerJournalManagerScr>();
		Assert.Equal(PlayerJournalManagerScr.Staters.Holding, journal.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Interacting, State(player));
		// Page 1 is the last page, and it is the one with an entry.
		Assert.Equal(1, journal.CurrPage);
		Assert.True(journal.Pages[1].activeSelf && !journal.Pages[0].activeSelf);
		Axis("X axis", -1);
		Assert.Equal(0, journal.CurrPage);
		// Two taps right from page 0 still end on page 1, so paging stops at the last page.
		Axis("X axis", 1);
		Axis("X axis", 1);
		Assert.Equal(1, journal.CurrPage);
		Press("escape");
		Assert.False(journal.gameObject.activeSelf);
		// Escape only closes the journal here, and the pause menu stays disabled.
		Assert.False(player.GetComponent<PauseMenuScript>().enabled);
		Assert.Equal(Explore_Movement.Player_States.Exploring, State(player));

		// the map: interacting while open, its legend toggles with E, it zooms on button 3 and pans once zoomed
		J14InventoryTests.Walk(1, 0.8f);
		var stand = GameObject.Find("Map Stand").GetComponent<MapInWorldCheckScr>();
		Assert.True(stand.InteractIcon.activeSelf);
		Press("joystick button 2", 10);
		var map = GameObject.Find("Map(Clone)").GetComponent<PlayerJournalManagerScr>();
		Assert.Equal(Explore_Movement.Player_States.Interacting, State(player));
		Assert.Equal(MapInWorldCheckScr.Staters.Active, stand.CurrState);
		Assert.True(map.IconsLegend.activeSelf);
		Press("e");
		Assert.False(map.IconsLegend.activeSelf);
		var zoom = map.GetComponent<JournalResizerScr>();
		// The button is held for 20 frames and stepped 21, so the release is seen before the zoom
		// is checked.
		Host.Hold("joystick button 3", 20);
		Host.Step(21);
		Assert.Equal(JournalResizerScr.ZoomStaters.Zoomed, zoom.ZoomState);
		Assert.True(map.transform.localScale.x > zoom.BaseSceneSizer);
		Host.SetAxis("X axis", 1);
		Host.Step(10);
		Host.SetAxis("X axis", 0);
		// Panning right moves the map's camera offset to negative x.
		Assert.True(map.CameraOffset.x < 0);
		Press("escape");
		Assert.False(map.gameObject.activeSelf);
		Assert.Equal(Explore_Movement.Player_States.Exploring, State(player));
		// The stand returns to Idle one frame after the map closes.
		Host.Step();
		Assert.Equal(MapInWorldCheckScr.Staters.Idle, stand.CurrState);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ArrivingFromALoadTheReminderLocksTheJournalSoIOpensItUntilTheReminderGoes()
	{
		NewGame();
		// These prefs make the scene act as if it were entered from the Load Scene for slot 1.
		PlayerPrefs.SetInt("CurrentFilePref", 1);
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", "Load Scene");
		Host.LoadScene(Scenes.CardJournalMap);
		Host.Step();
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		var bag = player.GetComponent<PlayerInventory>();
		StepUntil(() => bag.JournalLocked, 2);
		Assert.Equal(10f, player.transform.position.x);
		var minder = Object.FindObjectOfType<JournalReminderFab>();
		StepUntil(() => minder.CurrState == JournalReminderFab.Staters.Holding, 2);
		// The reminder is the texture drawn 128 wide.
		Assert.Contains(Host.Drawn, d => d.Kind == "Texture" && d.Position.width == 128);

		// While the journal is locked, `i` opens the Journal and the inventory stays closed.
		Press("i", 10);
		Assert.False(bag.DisplayInventory);
		Assert.NotNull(GameObject.Find("Journal(Clone)"));
		Press("joystick button 1");

		// Once the reminder has gone, the lock is lifted and `i` opens the inventory again.
		StepUntil(() => !bag.JournalLocked, 4);
		Assert.Null(Object.FindObjectOfType<JournalReminderFab>());
		Press("i");
		Assert.True(bag.DisplayInventory);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AfterASaveTheCardNamesTheRoomSavedIn()
	{
		GameObject player = PickUpCardAndJournal();
		J14InventoryTests.Walk(1, 1.5f);
		Press("joystick button 2");
		// The save counts as finished only when the player is exploring again and `CanLoadScenes`
		// is back at 1.
		StepUntil(() => State(player) == Explore_Movement.Player_States.Exploring && PlayerPrefs.GetInt("CanLoadScenes") == 1, 5);
		Assert.Equal(Scenes.CardJournalMap, PlayerPrefs.GetString("File1SaveScene"));

		Press("i", 25);
		Axis("X axis", 1);
		Press("joystick button 2");
		// The card shows the room's display name, not the scene's identifier stored in
		// `File1SaveScene`.
		Assert.True(Drawn("Castle Map Room"));
		Assert.Empty(Host.Exceptions);
	}
}
