/*
 * Drives whole cutscene scenes through the test host, frame by frame, with scripted button presses
 * and axis input, and asserts the state machines, object visibility, camera targets and
 * PlayerPrefs each cutscene leaves behind. Most tests first set the "CanLoadScenes" and
 * "PastScene" prefs so the scene treats the arrival as coming from the playable room. They then
 * walk into a trigger and step through dialogs with the shared helpers. Many end by reloading the
 * scene to check that a saved pref skips or changes the cutscene on the next visit. Every test
 * finishes by asserting that the host recorded no exceptions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J40CutsceneTests : EngineTest
{
	/// <summary>
	/// Looked up again on every access, so after a scene load it returns the new scene's instance
	/// rather than a destroyed one.
	/// </summary>
	static EndDemoScr End => Object.FindObjectOfType<EndDemoScr>();

	/// <summary>Enters the end of the demo from the playable room and waits for Mr Stitches to start talking.</summary>
	static void EnterAndListen()
	{
		// Without this pref and a "PastScene" of the playable room, the scene does not treat the
		// load as an arrival from play.
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(Scenes.EndDemo);
		// The limit of 3 keeps a cutscene that never reaches Talking from stalling the test.
		StepUntil(() => End.CurrState == EndDemoScr.States.Talking, 3);
		// Gives the first line half a second before the callers check positions and drawn text.
		Host.StepSeconds(0.5f);
	}

	/// <summary>Completes and closes each of the two lines.</summary>
	static void TalkThrough()
	{
		// Four presses are two per line, one to finish the typing and one to close it, for the two
		// lines.
		for (int i = 0; i < 4; i++)
		{
			Host.Press("joystick button 2");
			Host.StepSeconds(0.2f);
		}
		StepUntil(() => End.CurrState == EndDemoScr.States.WaitingCredits, 1);
	}

	[Fact]
	public void TheEndOfTheDemoBringsMrStitchesInRollsTheCreditsShowsThePanelsAndEscapeFadesToTheMainMenu()
	{
		EnterAndListen();
		// Compared with Vector3Comparer, so any point within 0.1 of (-2, 0.5, 0) passes.
		Assert.Equal(new Vector3(-2, 0.5f, 0), End.Stitches.transform.position, new Vector3Comparer());
		Assert.Equal(MusicBoxScript.BoxesState.Exploring, GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>().CurrState);
		Assert.Contains(Host.Drawn, d => d.Text == "Mr Stitches");
		TalkThrough();

		var credits = End.DemoCreditsScr;
		// Each credit object must have reached Fading or Done before the Continue prompt's alpha
		// is checked.
		StepUntil(() => credits.ObjtsScr.All(c => c.CurrState == CreditsObjtsManagerScr.Staters.Fading || c.CurrState == CreditsObjtsManagerScr.Staters.Done), 8);
		Assert.True(credits.Continue.color.a > 0.5f);
		StepUntil(() => End.CurrState == EndDemoScr.States.Done, 8);
		// By the time the scene reaches Done, the credits manager has gone back to Inactive.
		Assert.Equal(DemoCreditsManagerScr.Staters.Inactive, credits.CurrState);
		Assert.All(new[] { End.TankYou, End.ArmyText, End.MinionText }, t => Assert.True(t.color.a >= 1));
		Assert.True(End.PressEndObjt.GetComponent<tk2dSprite>().color.a >= 1);

		// only Escape (or the pad's start button) leaves
		Host.Press("joystick button 0");
		// Two frames give the pressed button a chance to act; the state must still be Done.
		Host.Step(2);
		Assert.Equal(EndDemoScr.States.Done, End.CurrState);
		Host.Press("escape");
		Host.Step(2);
		Assert.Equal(EndDemoScr.States.Fading, End.CurrState);
		// Escape first moves the scene to Fading, and only after that fade does the main menu
		// load.
		StepUntil(() => Application.loadedLevelName == Scenes.MainMenu, 2);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PressingDuringTheCreditsFadesThemAllOutAtOnceButAButtonStillHeldFromTheTalkDoesNot()
	{
		EnterAndListen();
		// Three presses finish the first line and type the second; the press that would close it
		// is replaced by the held jump button below.
		for (int i = 0; i < 3; i++)
		{
			Host.Press("joystick button 2");
			Host.StepSeconds(0.2f);
		}
		// the last line closed with the jump button, kept down
		Host.Hold("joystick button 0", -1);
		StepUntil(() => End.CurrState == EndDemoScr.States.WaitingCredits, 1);
		// Restict is raised while the button that closed the talk is still down, so that same
		// press cannot skip the credits.
		Assert.True(End.Restict);
		Host.StepSeconds(0.2f);
		// After 0.2 seconds with the button still held, every credit object is still Rising, so
		// the held press was ignored.
		Assert.All(End.DemoCreditsScr.ObjtsScr, c => Assert.Equal(CreditsObjtsManagerScr.Staters.Rising, c.CurrState));

		Host.Release("joystick button 0");
		Host.Step(2);
		// Two frames after the release, Restict has cleared and presses count again.
		Assert.False(End.Restict);
		Host.Press("joystick button 2");
		Host.Step();
		// One press moves every credit object to Fading in the same frame.
		Assert.All(End.DemoCreditsScr.ObjtsScr, c => Assert.Equal(CreditsObjtsManagerScr.Staters.Fading, c.CurrState));
		StepUntil(() => End.CurrState == EndDemoScr.States.Displaying, 1);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>Enters a cutscene's scene from the playable room, as `scene NAME` does, and lets the player land.</summary>
	static GameObject Enter(string scene)
	{
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(scene);
		// The 1.5 seconds let the player fall and land before the test starts walking.
		Host.StepSeconds(1.5f);
		return GameObject.FindWithTag("Player");
	}

	static Explore_Movement Explorer => GameObject.FindWithTag("Player").GetComponent<Explore_Movement>();

	/// <summary>Walks right (or left) for the given seconds.</summary>
	static void Walk(float seconds, float axis = 1)
	{
		Host.SetAxis("X axis", axis);
		Host.StepSeconds(seconds);
		// Resetting the axis keeps later steps from carrying on the walk.
		Host.SetAxis("X axis", 0);
	}

	/// <summary>Waits for the dialog to open, then presses the talk button until it has closed.</summary>
	static void Talk(DialogScript dialog, float opensWithin = 5)
	{
		// opensWithin is the limit handed to StepUntil for the dialog to become enabled.
		StepUntil(() => dialog.enabled, opensWithin);
		// The cap of 20 presses ends the loop even if the dialog never closes; the StepUntil after
		// it then reports the failure.
		for (int i = 0; i < 20 && dialog.enabled; i++)
		{
			Host.Press("joystick button 2");
			Host.StepSeconds(0.2f);
		}
		StepUntil(() => !dialog.enabled, 1);
	}

	[Fact]
	public void TheFactoryDoorCutscenePowersTheDoorOnceItHasClosedBehindTheGreyKidAndNeverPlaysAgain()
	{
		Enter(Scenes.FactoryDoor);
		var cut = Object.FindObjectOfType<FactoryFirstDoorCutsceneManager>();
		var door = cut.DoorObjt.GetComponent<LabDoorsScr>();
		DialogScript talk = cut.DialogObjt.GetComponent<DialogScript>();
		// One second of walking right reaches the trigger that starts the first talk and holds the
		// player in Interacting.
		Walk(1);
		Assert.Equal(FactoryFirstDoorCutsceneManager.Staters.FirstTalking, cut.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Interacting, Explorer.Over_State);
		Talk(talk);
		// Each Talk call covers one dialog segment, and the asserts between them check what the
		// cutscene did between segments.
		Assert.True(cut.Timothy.activeSelf);
		Talk(talk, 8);
		// The door bulb turns green after the second segment, while "FactoryFirstDoor" is still 0.
		Assert.Equal(door.GreenColor, door.Bulb.color);
		Talk(talk, 5);
		Assert.Equal(0, PlayerPrefs.GetInt("FactoryFirstDoor"));
		Assert.False(cut.Timothy.activeSelf);
		Talk(talk, 5);
		Assert.False(cut.GrayKid.activeSelf);
		// The prefs are written only once the manager disables itself, after the last segment has
		// hidden GrayKid.
		StepUntil(() => !cut.enabled, 2);
		Assert.Equal(1, PlayerPrefs.GetInt("FactoryFirstDoor"));
		Assert.Equal(1, PlayerPrefs.GetInt("FactoryFirstDoorCutscene"));
		Assert.Equal(Explore_Movement.Player_States.Exploring, Explorer.Over_State);

		// the powered door opens for the player; back in the scene, the cutscene is gone
		Walk(1.8f);
		StepUntil(() => door.CurrDoorState == LabDoorsScr.DoorStaters.Opened, 1);
		Host.LoadScene(Scenes.FactoryDoor);
		Host.Step(2);
		// With both prefs set, the reloaded scene has no cutscene manager at all.
		Assert.Null(Object.FindObjectOfType<FactoryFirstDoorCutsceneManager>());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheFactoryLightsGoRedForTheFirstTalkAndComeBackForTheSecondAfterWhichTheCutsceneIsSeen()
	{
		Enter(Scenes.FactoryLights);
		var cut = Object.FindObjectOfType<FactoryLightsFailScr>();
		DialogScript talk = cut.DialogObjt.GetComponent<DialogScript>();
		Walk(1);
		// Even though the walk is to the right, the player ends up facing left once the cutscene
		// takes over.
		Assert.True(Explorer.left);
		StepUntil(() => cut.CurrState == FactoryLightsFailScr.Staters.RedLightHolding, 1);
		Assert.True(cut.RedLight.activeSelf);
		Assert.False(cut.NormalLight.activeSelf || cut.RoofLights.Any(l => l.activeSelf));
		// Exactly one object whose name starts with "White Flash" exists during the red-light
		// hold.
		Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("White Flash"));
		Talk(talk);
		// the red talk leaves the player held until the lights return and the second talk ends
		Assert.Equal(Explore_Movement.Player_States.Interacting, Explorer.Over_State);
		Assert.Equal(0, PlayerPrefs.GetInt("FactoryLightsCutscene"));
		// Between the two talks the cutscene brings back the normal and roof lights by itself,
		// within 1.5 seconds.
		StepUntil(() => cut.NormalLight.activeSelf, 1.5f);
		Assert.True(cut.RoofLights.All(l => l.activeSelf) && !cut.RedLight.activeSelf);
		// The second talk must open within 1, so it starts right after the lights return.
		Talk(talk, 1);
		Assert.Equal(FactoryLightsFailScr.Staters.Done, cut.CurrState);
		Assert.Equal(1, PlayerPrefs.GetInt("FactoryLightsCutscene"));
		Assert.Equal(Explore_Movement.Player_States.Exploring, Explorer.Over_State);

		Host.LoadScene(Scenes.FactoryLights);
		Host.Step(2);
		Assert.Null(Object.FindObjectOfType<FactoryLightsFailScr>());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheFloodWaitsForItsPrefThenBurstsTheKegAndLeavesThePlayerFaceDownAtTheFloodedTree()
	{
		Enter(Scenes.Flood);
		var flood = Object.FindObjectOfType<FloodManagerScr>();
		// the trigger does nothing before the barkeep's talk sets the start pref
		Walk(2.5f);
		Assert.Equal(FloodManagerScr.FloodStates.StandingBy, flood.CurrState);
		Assert.False(flood.TheTims.activeSelf);
		// Walking 3.5 seconds left brings the player to the barkeep, who is then spoken to with
		// the talk button.
		Walk(3.5f, -1);
		Host.StepSeconds(0.5f);
		Host.Press("joystick button 2");
		Host.Step();
		Talk(GameObject.Find("Barkeep").GetComponent<DialogScript>());
		Assert.Equal(FloodManagerScr.FloodStates.AwaitingPlayer, flood.CurrState);
		Assert.False(flood.CellarGate.gameObject.activeSelf);
		// TheTims moves until its x is at or below 5 once the flood is awaiting the player.
		StepUntil(() => flood.TheTims.transform.position.x <= 5, 3);

		// With the start pref now set, walking right into the same trigger makes the flood Active.
		Walk(3);
		Assert.Equal(FloodManagerScr.FloodStates.Active, flood.CurrState);
		DialogScript talk = flood.GetComponent<DialogScript>();
		StepUntil(() => talk.CurrState == DialogScript.Staters.Talking, 1);
		// Two presses finish typing the first line and move on, so CurrentDialog becomes 1, and
		// that line drops the hose and mutes the music.
		Host.Press("joystick button 2");
		Host.Step(2);
		Host.Press("joystick button 2");
		Host.Step(2);
		Assert.Equal(1, talk.CurrentDialog);
		Assert.True(flood.TheHose.GetComponent<Rigidbody>().useGravity);
		Assert.Equal(MusicBoxScript.SceneTypes.Muted, GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>().SceneType);
		Talk(talk);
		// One more frame after the talk closes lets the manager switch to Flooding.
		Host.Step();
		Assert.Equal(FloodManagerScr.FloodStates.Flooding, flood.CurrState);
		Assert.True(flood.TheBeer.activeSelf);
		// Assert.False on a GameObject uses Unity's bool conversion, so this passes when Find
		// returns nothing.
		Assert.False(GameObject.Find("Bar Stools"));
		StepUntil(() => Application.loadedLevelName == Scenes.FloodedTree, 5);
		// The flood sets all three prefs to 1 before the FloodedTree scene runs.
		Assert.All(new[] { "ForestScene4SlingGate", "ForestScene4ShieldGate", "FloodedForestTree" }, p => Assert.Equal(1, PlayerPrefs.GetInt(p)));

		// face down where the spawner plants a ghost's catch; up after the fourth press, then the talk
		Host.Step(2);
		Assert.Equal(0, PlayerPrefs.GetInt("TakenByGhost"));
		// "TakenByGhost" is 0 here, and the player starts in FacePlanting.
		Assert.Equal(Explore_Movement.Player_States.FacePlanting, Explorer.Over_State);
		var prompt = Object.FindObjectOfType<FloodedTreeTalkPromptScr>();
		// The prompt stays in FindingDownedPlayer before each of the four jump presses; only after
		// the fourth does its dialog open.
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(FloodedTreeTalkPromptScr.Staters.FindingDownedPlayer, prompt.CurrState);
			Host.Press("joystick button 0");
			Host.StepSeconds(0.5f);
		}
		Talk(prompt.DialogObjt.GetComponent<DialogScript>(), 1);
		Assert.False(prompt.gameObject.activeSelf);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Explorer.Over_State);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheEpilogueTypesEachEntryThrowsAPicturePerItemWaitsForTheCreditsThenZoomsAndFadesToTheFinale()
	{
		// Loaded directly, without Enter's prefs, because the epilogue does not depend on where
		// the player came from.
		Host.LoadScene(Scenes.Epilogue);
		var epilogue = Object.FindObjectOfType<EpilogueManagerScr>();
		EpilogueTextManagerScr paper = epilogue.TextManagerScr;
		var typed = new System.Collections.Generic.List<string>();
		// The Time.time limit of 20 stops the loop if the epilogue never reaches AwaitingCredits.
		while (epilogue.CurrState != EpilogueManagerScr.Staters.AwaitingCredits && Time.time < 20)
		{
			Host.Step();
			// Each entry is recorded once, when its text is fully written, so typed ends up as the
			// entries in order without repeats.
			if (paper.CurrState == EpilogueTextManagerScr.Staters.DoneWritting && !typed.Contains(paper.BodyText.text)) typed.Add(paper.BodyText.text);
			// a picture is thrown only when an item is finished
			Assert.Equal(paper.TextBuilder.Count(t => t.DoneWritting), epilogue.Pictures.Count(p => p.activeSelf));
		}
		Assert.Equal(new[] { "The castle slept.\nThe kid went home.", "Tim fixed the door.", "And that was all." }, typed);
		Assert.Equal(CreditsSceneScr.States.Done, epilogue.CreditsRiserScr.CurrState);
		// While awaiting credits the riser is Done and every one of its credit objects has been
		// deactivated.
		Assert.All(epilogue.CreditsRiserScr.DemoCreditsScr.ObjtsScr, c => Assert.False(c.gameObject.activeSelf));
		Assert.Equal(MusicBoxScript.BoxesState.Exploring, epilogue.MuscBox.CurrState);

		StepUntil(() => epilogue.CurrState == EpilogueManagerScr.Staters.FinalFadeIn, 2);
		// zoomed from size 5 to about [4] (the last frame of the zoom may fall short)
		Assert.InRange(epilogue.CameraObjt.GetComponent<Camera>().orthographicSize, 2, 2.2f);
		StepUntil(() => Application.loadedLevelName == Scenes.Finale, 1);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>Completes the line being typed and goes on to the next one.</summary>
	static void NextLine(DialogScript dialog)
	{
		StepUntil(() => dialog.CurrState == DialogScript.Staters.Talking, 1);
		// While a line is still typing NextDialog is false, so the first press completes it and
		// the second moves on; a finished line needs only the second press.
		if (!dialog.NextDialog)
		{
			Host.Press("joystick button 2");
			Host.Step(2);
		}
		Host.Press("joystick button 2");
		Host.Step(2);
	}

	[Fact]
	public void TheSpeechBootsWithTheSceneAndCheersThrowsConfettiAndFadesMrStitchesOutOnItsLines()
	{
		Enter(Scenes.Speech);
		var speech = Object.FindObjectOfType<SpeechTalkingScr>();
		DialogScript talk = speech.Manager.Dialogger;
		var clips = speech.MrStitches.GetComponent<tk2dSpriteAnimator>();
		CameraCrowdScr crowd = speech.Manager.CrowdScr;
		Assert.Equal(SpeechTalkingScr.Staters.Talking, speech.CurrState);
		// Same reference, so the speech hands its own line list to the dialog rather than a copy.
		Assert.Same(speech.Speech, talk.Dialogs);
		Assert.Equal(MusicBoxScript.SceneTypes.LowerNormal, GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>().SceneType);
		Assert.Equal("Stitches Talk", clips.CurrentClip.name);

		// line 1: its clip and the confetti only once the line is fully typed
		NextLine(talk);
		Assert.Equal("Stitches Talk", clips.CurrentClip.name);
		Assert.False(speech.ConfettiParticlers[0].isPlaying);
		Host.Press("joystick button 2");
		Host.Step(2);
		Assert.Equal("Stitches Arms Up", clips.CurrentClip.name);
		Assert.True(speech.ConfettiParticlers[0].isPlaying);
		Assert.NotEqual(CameraCrowdScr.Staters.Excited, crowd.CurrState);
		// line 2 cheers the crowd as it starts
		Host.Press("joystick button 2");
		Host.Step(2);
		Assert.Equal(CameraCrowdScr.Staters.Excited, crowd.CurrState);
		Assert.Equal("Stitches Bow", clips.CurrentClip.name);
		// line 3: white out, Mr Stitches gone behind it, clear again, music muted
		NextLine(talk);
		Assert.Equal(SpeechTalkingScr.StitchesOverStates.FadingIn, speech.StitchesState);
		// Disappeared is reached only after the speaker object has been turned off behind the
		// white.
		StepUntil(() => speech.StitchesState == SpeechTalkingScr.StitchesOverStates.Disappeared, 1);
		Assert.False(speech.MrStitches.activeSelf);
		Assert.Equal(MusicBoxScript.SceneTypes.Muted, GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>().SceneType);
		Talk(talk);
		// One frame after the talk closes, the speech object has deactivated itself.
		Host.Step();
		Assert.False(speech.gameObject.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheEndsHallwayWalksThePlayerInRaisesTheGlitchWallBehindAndOnTheNextVisitStartsWithTheWallsUp()
	{
		Enter(Scenes.EndsHallway);
		var intro = Object.FindObjectOfType<EndsHallwayIntroManagerScr>();
		var cam = intro.MainCamer.GetComponent<GlitchCutsceneCameraScr>();
		// The last argument is the precision in decimal places, so any x that rounds to -34.8
		// passes.
		Assert.Equal(-34.8f, Explorer.transform.position.x, 1);
		Assert.Equal(GlitchCutsceneCameraScr.CameraStaters.Idle, cam.CameraFollow);
		// the player is held while the puzzle man leaves, then walks in by itself to below the camera
		Walk(0.5f, -1);
		Assert.Equal(-34.8f, Explorer.transform.position.x, 1);
		StepUntil(() => intro.CurrState == EndsHallwayIntroManagerScr.Staters.PlayerArriving, 4);
		// Puzzleman has walked right to at least x = -20 by the time the player starts arriving.
		Assert.True(intro.Puzzleman.transform.position.x >= -20);
		DialogScript talk = intro.DialogObjt.GetComponent<DialogScript>();
		StepUntil(() => talk.enabled, 3);
		// The player has walked in by itself to x of at least -31, and the camera now follows the
		// player.
		Assert.True(Explorer.transform.position.x >= -31);
		Assert.True(intro.ContactWall.activeSelf);
		Assert.Equal(GlitchCutsceneCameraScr.CameraStaters.FollowingPlayer, cam.CameraFollow);
		Talk(talk);
		// After the first talk the glitch wall is shown, and the intro moves to BlockerActivating
		// before the second talk.
		Assert.True(intro.GlitchWall.activeSelf);
		Assert.Equal(EndsHallwayIntroManagerScr.Staters.BlockerActivating, intro.CurrState);
		Talk(talk, 3);
		Assert.Equal(FinalGlitchWallScr.Staters.Done, intro.GlitchWall.GetComponent<FinalGlitchWallScr>().CurrState);
		Assert.Equal(EndsHallwayIntroManagerScr.Staters.Done, intro.CurrState);
		Assert.Equal(1, PlayerPrefs.GetInt("EndsHallwayIntro"));
		Assert.Equal(Explore_Movement.Player_States.Exploring, Explorer.Over_State);
		// Once the intro is Done, the decor composite has become Solid.
		Assert.Equal(EndsHallwayDecorCompositeScr.Staters.Solid, Object.FindObjectOfType<EndsHallwayDecorCompositeScr>().CurrState);

		Host.LoadScene(Scenes.EndsHallway);
		Host.Step(2);
		intro = Object.FindObjectOfType<EndsHallwayIntroManagerScr>();
		// The "EndsHallwayIntro" pref makes the reloaded intro start in Done, with both walls up
		// and Puzzleman hidden.
		Assert.Equal(EndsHallwayIntroManagerScr.Staters.Done, intro.CurrState);
		Assert.True(intro.ContactWall.activeSelf && intro.GlitchWall.activeSelf && !intro.Puzzleman.activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheVolcanoTopTalkPlaysOnlyWhileItsSequencePrefHoldsAndOpensTheSpecialBillboard()
	{
		Enter(Scenes.VolcanoTop);
		var top = Object.FindObjectOfType<VolcanoTopCutsceneManager>();
		var special = top.SpecialBillboard.GetComponent<Collider>();
		// Before the talk, the real billboard is hidden and the elevator switch and the special
		// billboard's collider are off.
		Assert.False(top.ActualBillboard.activeSelf || top.ElevSwitch.enabled || special.enabled);
		// standing right of the manager does nothing; walking left past it on the ground starts the talk
		Host.StepSeconds(1);
		Assert.Equal(VolcanoTopCutsceneManager.Staters.Starting, top.CurrState);
		Walk(1, -1);
		Assert.Equal(VolcanoTopCutsceneManager.Staters.Talking, top.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Interacting, Explorer.Over_State);
		// Set before the talk so the check below shows that the cutscene sets
		// "CameraCountdownDone" back to 0.
		PlayerPrefs.SetInt("CameraCountdownDone", 1);
		Talk(top.GetComponent<DialogScript>());
		Host.Step();
		Assert.Equal(VolcanoTopCutsceneManager.Staters.Triggered, top.CurrState);
		Assert.True(special.enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("CameraCountdownDone"));

		// With "VolcanoTopSequence" set to 1, the reloaded scene has no manager and no "Cutscene
		// Objects", while the "Billboard" object is present.
		PlayerPrefs.SetInt("VolcanoTopSequence", 1);
		Host.LoadScene(Scenes.VolcanoTop);
		Host.Step(2);
		Assert.Null(Object.FindObjectOfType<VolcanoTopCutsceneManager>());
		Assert.False(GameObject.Find("Cutscene Objects"));
		Assert.True(GameObject.Find("Billboard"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheVolcanoBillboardCutsceneTalksSendsTheHelperForTheBoardThenPutsThePlayerOnTheLavaRideLeft()
	{
		Enter(Scenes.VolcanoTransition);
		var cut = Object.FindObjectOfType<VolcanoBillboardCutsceneScr>();
		var handy = GameObject.Find("Mr Handy Manager").GetComponent<MrHandyManagerScript>();
		Walk(1, -1);
		Assert.Equal(VolcanoBillboardCutsceneScr.Staters.FirstTalking, cut.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Interacting, Explorer.Over_State);
		// the helper's copy starts where Mr Handy is, and he is put away
		Vector3 handyAt = handy.MrHandy.transform.position;
		Talk(cut.DialogObjt.GetComponent<DialogScript>());
		Host.Step();
		Assert.Equal(VolcanoBillboardCutsceneScr.Staters.HandyRetrievingBoard, cut.CurrState);
		Assert.True(cut.CutsceneHandy.activeSelf && !handy.MrHandy.activeSelf);
		Assert.True(Vector3.Distance(handyAt, cut.CutsceneHandy.transform.position) < 0.5f);
		Assert.Equal(Explore_Movement.Player_States.Interacting, Explorer.Over_State);

		StepUntil(() => cut.CurrState == VolcanoBillboardCutsceneScr.Staters.HandyGoingToPlayer, 3);
		// Both billboard objects show the "Billboard Picked" sprite once the helper has fetched
		// the board.
		Assert.All(new[] { cut.BillboardObjt, cut.BillboardObjt2 }, b => Assert.Equal("Billboard Picked", b.GetComponent<tk2dSprite>().CurrentSprite.name));
		Assert.True(cut.HandyBoardObjt.activeSelf);
		StepUntil(() => cut.CurrState == VolcanoBillboardCutsceneScr.Staters.SecondTalking, 3);
		Assert.False(cut.CutsceneHandy.activeSelf);
		// During the second talk the player is in the Other state, not Interacting.
		Assert.Equal(Explore_Movement.Player_States.Other, Explorer.Over_State);
		Talk(cut.DialogObjt.GetComponent<DialogScript>());
		Host.Step();
		Assert.Equal(VolcanoBillboardCutsceneScr.Staters.LeavingPlayer, cut.CurrState);
		Assert.Equal(Explore_Movement.Player_States.LavaBoarding, Explorer.Over_State);
		Assert.Equal(Explore_Movement.SkatingDirections.GoingLeft, Explorer.SkateDirection);
		// The player must move more than 0.5 left within one second, so the lava ride is actually
		// moving.
		float x = Explorer.transform.position.x;
		Host.StepSeconds(1);
		Assert.True(Explorer.transform.position.x < x - 0.5f);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheVolcanoBillboardCutsceneTakesAPlayerWhoJumpsInButTalksOnlyOnceLanded()
	{
		Enter(Scenes.VolcanoTransition);
		var cut = Object.FindObjectOfType<VolcanoBillboardCutsceneScr>();
		// Walks left until x < 2.8, then holds jump so the player is in the air when entering the
		// cutscene's trigger.
		Host.SetAxis("X axis", -1);
		StepUntil(() => Explorer.transform.position.x < 2.8f, 2);
		Host.Hold("joystick button 0", 15);
		StepUntil(() => cut.CurrState != VolcanoBillboardCutsceneScr.Staters.AwaitingPlayer, 2);
		Host.SetAxis("X axis", 0);
		// Entering while airborne gives AwaitingLanding, and the dialog stays off until the player
		// is on the ground.
		Assert.Equal(VolcanoBillboardCutsceneScr.Staters.AwaitingLanding, cut.CurrState);
		Assert.False(Explorer.GroundBelow || cut.DialogObjt.GetComponent<DialogScript>().enabled);
		Assert.True(Explorer.left && !Explorer.right);
		StepUntil(() => Explorer.GroundBelow, 2);
		// One frame after GroundBelow becomes true, the cutscene starts its first talk.
		Host.Step();
		Assert.Equal(VolcanoBillboardCutsceneScr.Staters.FirstTalking, cut.CurrState);
		Assert.True(cut.DialogObjt.GetComponent<DialogScript>().enabled);
		Assert.Empty(Host.Exceptions);
	}

	static DungeonDoorManager Door => Object.FindObjectOfType<DungeonDoorManager>();

	[Fact]
	public void TheTreeDungeonDoorCutsceneShowsTheGreyKidThenMarksItselfSeenAndTheDoorLeadsOnAsADoor()
	{
		Enter(Scenes.TreeDungeonDoor);
		var cut = GameObject.Find("Tree Dungeon Door Cutscene").GetComponent<TreeDungeonDoorCutsceneManager>();
		// With the cutscene unseen, the door's ender type is Normal.
		Assert.Equal(DungeonDoorManager.OverEnders.Normal, Door.EnderType);
		// The camera starts in FollowingOther aimed at the player, then switches to GrayKid while
		// the cutscene is in MovingToKid.
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, cut.CameraMan.CurrentStates);
		Assert.Equal(GameObject.FindWithTag("Player"), cut.CameraMan.OtherToFollow);
		StepUntil(() => cut.CurrState == TreeDungeonDoorCutsceneManager.Staters.MovingToKid, 2);
		Assert.Equal(cut.GrayKid, cut.CameraMan.OtherToFollow);
		StepUntil(() => cut.CurrState == TreeDungeonDoorCutsceneManager.Staters.MovingToPlayer, 3);
		// after the hold at the kid the camera goes back to the player and holds there
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, cut.CameraMan.CurrentStates);
		// "TreeDungeonDoorCutscene" is still 0 while the camera returns and holds at the player.
		Assert.Equal(0, PlayerPrefs.GetInt("TreeDungeonDoorCutscene"));
		StepUntil(() => !cut.enabled, 3);
		Assert.Equal(TreeDungeonDoorCutsceneManager.Staters.HoldingAtPlayer, cut.CurrState);
		Assert.Equal(1, PlayerPrefs.GetInt("TreeDungeonDoorCutscene"));
		Assert.Equal(DungeonDoorManager.Staters.Fading, Door.CurrState);
		StepUntil(() => Application.loadedLevelName == Scenes.GrayKid, 3);
		// On this path "PastScene" becomes the door scene, while the seen path below leaves the
		// Play value set by Enter.
		Assert.Equal(Scenes.TreeDungeonDoor, PlayerPrefs.GetString("PastScene"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheTreeDungeonDoorGoesStraightOnOnceTheCutsceneIsSeenAndToTheDemoTextInTheDemo()
	{
		// Marked seen before entering, so the door uses the Cutscene ender and goes straight to
		// the GrayKid scene.
		PlayerPrefs.SetInt("TreeDungeonDoorCutscene", 1);
		Enter(Scenes.TreeDungeonDoor);
		Assert.Equal(DungeonDoorManager.OverEnders.Cutscene, Door.EnderType);
		StepUntil(() => Application.loadedLevelName == Scenes.GrayKid, 9);
		Assert.Equal(Scenes.Play, PlayerPrefs.GetString("PastScene"));

		// In the demo the same door's NextScene is the demo text scene instead.
		PlayerPrefs.SetInt("GameIsDemo", 1);
		Host.LoadScene(Scenes.TreeDungeonDoor);
		Host.Step(2);
		Assert.Equal(DungeonDoorManager.OverEnders.Cutscene, Door.EnderType);
		Assert.Equal(Scenes.DemoTreeText, Door.NextScene);
		StepUntil(() => Application.loadedLevelName == Scenes.DemoTreeText, 9);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ATalkWithCutsceneStartDialogEndKeepsThePlayerAndTheCameraOnTheLastSpeakerOnceItEnds()
	{
		Enter(Scenes.DialogEndCutscene);
		GameObject stranger = GameObject.Find("Stranger");
		var cut = stranger.GetComponent<CutsceneStartDialogEnd>();
		var camera = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		// a talk not yet started is not a talk ended
		Host.StepSeconds(0.5f);
		Assert.False(cut.StartedDialog);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Explorer.Over_State);
		Walk(0.6f);
		Host.StepSeconds(0.3f);
		Host.Press("joystick button 2");
		Talk(stranger.GetComponent<DialogScript>());
		Assert.True(cut.StartedDialog);
		// Three frames after the talk closes, the component has disabled itself and the "Dialog
		// Camera" object is gone.
		Host.Step(3);
		Assert.False(cut.enabled);
		Assert.False(GameObject.Find("Dialog Camera"));
		Assert.Equal(Explore_Movement.Player_States.Interacting, Explorer.Over_State);
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, camera.CurrentStates);
		// The camera stays on the object named "Tower", and the player remains Interacting.
		Assert.Equal("Tower", camera.OtherToFollow.name);
		// the talk is not offered again
		Host.Press("joystick button 2");
		Host.Step(2);
		Assert.False(stranger.GetComponent<DialogScript>().enabled);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// Treats two vectors as equal when they are less than 0.1 apart, for example (-2, 0.5, 0) and
	/// (-2.05, 0.5, 0) at 0.05.
	/// </summary>
	class Vector3Comparer : System.Collections.Generic.IEqualityComparer<Vector3>
	{
		public bool Equals(Vector3 a, Vector3 b) => Vector3.Distance(a, b) < 0.1f;
		/// <summary>
		/// A constant hash puts every vector in one bucket, so near-equal vectors that would hash
		/// differently are still compared with Equals.
		/// </summary>
		public int GetHashCode(Vector3 v) => 0;
	}
}
