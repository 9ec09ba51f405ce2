/*
 * Checks the pause menu that lives on the player. It covers opening with Escape or P, the slowed
 * time scale, Resume, and the Options page with SFX and music volume steps, fullscreen,
 * resolution, vsync and brightness. It also covers Quit with its confirmation, both normally and
 * while scenes cannot load. Menu entries are found by their fixed draw positions through DrawnAt,
 * the stick helpers move the selection one row or step per call, and Press gives each key a press
 * frame and a release frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J07PauseMenuTests : EngineTest
{
	GameObject Player;
	/// <summary>
	/// Pause and Moves read through Player, so Arrive must run before either is used.
	/// </summary>
	PauseMenuScript Pause => Player.GetComponent<PauseMenuScript>();
	Explore_Movement Moves => Player.GetComponent<Explore_Movement>();

	static bool Shows(string text) => Host.Drawn.Any(d => d.Text == text);

	/// <summary>
	/// Positions are matched exactly, so these checks depend on the menu's fixed layout
	/// coordinates; the first draw at that spot is returned.
	/// </summary>
	static GuiDraw DrawnAt(float x, float y) => Host.Drawn.FirstOrDefault(d => d.Position.x == x && d.Position.y == y);

	/// <summary>Presses a key or button for one frame and lets it go.</summary>
	static void Press(string button)
	{
		Host.Press(button);
		Host.Step(2);
	}

	/// <summary>Pushes the stick along an axis once and lets it back.</summary>
	static void Stick(string axis, float value)
	{
		Host.SetAxis(axis, value);
		Host.Step();
		Host.SetAxis(axis, 0);
		// The stick is released and stepped again, so each call counts as a single push; the
		// brightness test holds the stick instead.
		Host.Step();
	}

	/// <summary>Arrives in the play scene from the main menu with the volumes the first start sets, and waits out the fade.</summary>
	void Arrive()
	{
		PlayerPrefs.SetFloat("SFXVolume", 5);
		PlayerPrefs.SetFloat("MusicVolume", 5);
		PlayerPrefs.SetInt("DialogsLetterSpeed", 1);
		PlayerPrefs.SetString("PastScene", "Main Menu");
		Host.LoadScene(Scenes.Play);
		Host.StepSeconds(1);
		Player = GameObject.FindGameObjectWithTag("Player");
	}

	/// <summary>Escape, then Options (two down from Resume).</summary>
	void OpenOptions()
	{
		Press("escape");
		// Two pushes down from Resume reach Options, and the check on "SFX Volume" proves the page
		// opened.
		Stick("Y axis", -1);
		Stick("Y axis", -1);
		Press("joystick button 0");
		Assert.True(Shows("SFX Volume"));
	}

	[Fact]
	public void EscapeOpensTheMenuWithTimeSlowedAndResumeReturnsToExploringAtFullSpeed()
	{
		Arrive();
		Press("escape");

		Assert.True(Pause.enabled);
		Assert.Equal(Explore_Movement.Player_States.Paused, Moves.Over_State);
		// Time is slowed to 0.01 rather than stopped.
		Assert.Equal(0.01f, Time.timeScale);
		Assert.True(Shows("Resume") && Shows("Controls") && Shows("Options") && Shows("Quit"));
		Assert.Equal("Texture", DrawnAt(440, 300).Kind);

		Press("joystick button 0");

		Assert.False(Pause.enabled);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shows("Resume"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void POpensTheMenuTooAndOnlyEscapeAfterTwentyFramesClosesIt()
	{
		Arrive();
		Press("p");
		Assert.True(Pause.enabled);

		// the key that opened the menu, pressed again at once, leaves it open; so does P later
		Press("escape");
		Assert.True(Pause.enabled);
		// After 20 more frames Escape closes the menu, while P still leaves it open.
		Host.Step(20);
		Press("p");
		Assert.True(Pause.enabled);
		Press("escape");

		Assert.False(Pause.enabled);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SfxAndMusicStepsAreSavedAndSetOnThePlayersAndTheMusicSources()
	{
		Arrive();
		// a music source of the scene
		GameObject music = Scenes.Obj("Ambient Music");
		AudioSource tune = music.AddComponent<AudioSource>();
		music.AddComponent<MusicVolumeSetter>();
		// Volume steps map to a tenth: MusicVolume 5 gives 0.5 here, SFX 6 gives 0.6 on the
		// player's sources, and music 3 gives 0.3 below.
		Assert.Equal(0.5f, tune.volume, 3);
		OpenOptions();
		Assert.Equal("5", DrawnAt(620, 200).Text);

		Stick("X axis", 1);
		Assert.Equal(6f, PlayerPrefs.GetFloat("SFXVolume"));
		Assert.Equal("6", DrawnAt(620, 200).Text);
		Assert.All(Player.GetComponents<AudioSource>(), s => Assert.Equal(0.6f, s.volume, 3));

		// One push down moves to the music row, and two pushes left take it from 5 to 3, leaving
		// SFX at 6.
		Stick("Y axis", -1);
		Stick("X axis", -1);
		Stick("X axis", -1);
		Assert.Equal(3f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal("3", DrawnAt(620, 260).Text);
		Assert.Equal(0.3f, tune.volume, 3);
		Assert.Equal(6f, PlayerPrefs.GetFloat("SFXVolume"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void VolumesStopAtTenAndZeroAndTheArrowOfTheEndReachedIsHidden()
	{
		Arrive();
		PlayerPrefs.SetFloat("SFXVolume", 10);
		PlayerPrefs.SetFloat("MusicVolume", 0);
		OpenOptions();

		// A push right at 10 keeps 10 and hides the right arrow at x = 680 while the left arrow at
		// 600 stays drawn.
		Stick("X axis", 1);
		Assert.Equal(10f, PlayerPrefs.GetFloat("SFXVolume"));
		Assert.NotNull(DrawnAt(600, 200));
		Assert.Null(DrawnAt(680, 200));

		Stick("Y axis", -1);
		// At 0 a push left keeps 0 and the left arrow disappears instead.
		Stick("X axis", -1);
		Assert.Equal(0f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Null(DrawnAt(600, 260));
		Assert.NotNull(DrawnAt(680, 260));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void FTogglesFullscreenTheStickStepsTheResolutionAndVTogglesVSync()
	{
		Arrive();
		OpenOptions();
		Assert.True(Shows("Windowed"));

		// F switches to fullscreen at 1920, and the label changes from "Windowed" to the
		// resolution.
		Press("f");
		Assert.True(Screen.fullScreen);
		Assert.Equal(1920, Screen.width);
		Assert.True(Shows("1920 x 1080"));

		Stick("Y axis", -1);
		Stick("Y axis", -1);
		Assert.Equal(PauseMenuScript.OptionsState.TrueResSel, Pause.SelectedOption);
		// A push right leaves 1920 with HeldRezzIndexer at 3, and a push left goes to index 2,
		// which is 1280 x 720.
		Stick("X axis", 1);
		Assert.Equal(1920, Screen.width);
		Assert.Equal(3, PlayerPrefs.GetInt("HeldRezzIndexer"));
		Stick("X axis", -1);
		Assert.Equal(1280, Screen.width);
		Assert.Equal(720, Screen.height);
		Assert.Equal(2, PlayerPrefs.GetInt("HeldRezzIndexer"));
		Assert.True(Shows("1280 x 720"));

		// The box image at (620, 440) follows the vsync state; V flips both
		// QualitySettings.vSyncCount and the UsingVSync pref.
		Assert.Equal("Check Box", DrawnAt(620, 440).Image.name);
		Press("v");
		Assert.Equal(0, QualitySettings.vSyncCount);
		Assert.Equal(0, PlayerPrefs.GetInt("UsingVSync"));
		Assert.Equal("Uncheck Box", DrawnAt(620, 440).Image.name);
		Press("v");
		Assert.Equal(1, QualitySettings.vSyncCount);
		Assert.Equal(1, PlayerPrefs.GetInt("UsingVSync"));

		Press("f");
		Assert.False(Screen.fullScreen);
		Assert.True(Shows("Windowed"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void HoldingTheStickOnBrightnessDarkensTheOverlayUntilItsLimit()
	{
		Arrive();
		OpenOptions();
		// From the first row a push up selects the option named Vibration, the row at y = 380 that
		// starts at "10".
		Stick("Y axis", 1);
		Assert.Equal(PauseMenuScript.OptionsState.Vibration, Pause.SelectedOption);
		Assert.Equal("10", DrawnAt(620, 380).Text);

		// Holding left changes the value at 0.25 a second. After 1 s the gamma pref and overlay
		// alpha are 0.25 and the label shows 5; after 2 more seconds it stops at 0.5 with the
		// label at 0, so each 0.05 is one label step.
		Host.SetAxis("X axis", -1);
		Host.StepSeconds(1);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("ScreenFilterGamma"), 2);
		Assert.Equal(0.25f, ScreenBlackOvlFab.Mainer.Spritter.color.a, 2);
		Assert.Equal("5", DrawnAt(620, 380).Text);

		Host.StepSeconds(2);
		Host.SetAxis("X axis", 0);
		Host.Step();
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("ScreenFilterGamma"));
		Assert.Equal("0", DrawnAt(620, 380).Text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void QuitAsksFirstAndYesLoadsTheMainMenuWithoutThePlayer()
	{
		Arrive();
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		Press("escape");
		// A push up from Resume selects Quit, and button 0 asks for confirmation.
		Stick("Y axis", 1);
		Press("joystick button 0");
		Assert.True(Shows("Quit to Main Menu?") && Shows("No") && Shows("Yes"));

		// Confirming the first choice returns to the main list, showing that No is selected first;
		// the next press asks again, and a push down picks Yes.
		Press("joystick button 0");
		Assert.True(Shows("Resume"));
		Press("joystick button 0");
		Stick("Y axis", -1);
		Press("joystick button 0");

		// The main menu is loaded without any player object, and its "New Game" entry appears
		// within StepUntil's default limit.
		Assert.Equal(Scenes.MainMenu, Application.loadedLevelName);
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
		StepUntil(() => Shows("New Game"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void QuitWhileScenesCannotLoadClosesTheMenuAndLeavesTheLoadToTheLaggedLoader()
	{
		Arrive();
		// With CanLoadScenes at 0, the same Yes closes the menu and stays in the play scene,
		// leaving the main menu in LaggedToLoadScene.
		PlayerPrefs.SetInt("CanLoadScenes", 0);
		Press("escape");
		Stick("Y axis", 1);
		Press("joystick button 0");
		Stick("Y axis", -1);
		Press("joystick button 0");

		Assert.Equal(Scenes.Play, Application.loadedLevelName);
		Assert.False(Pause.enabled);
		Assert.Equal("Main Menu", PlayerPrefs.GetString("LaggedToLoadScene"));
		Assert.Empty(Host.Exceptions);
	}
}
