/*
 * Checks the music box, found by its MusicBox tag, across several scenes. The constructor seeds
 * volume prefs of 5 and player level 1 before each test. With those prefs the room music is
 * expected at volume 0.5. The jukebox tests drive an album with taps and single stick pushes, and
 * read the picked tape back from the SaveRoom prefs, including after a scene reload. The
 * music-room tests cover pitch along the stretch, ducking under the battle track, pausing with the
 * pause menu, and a lower volume when arriving from the camera room.
 */
using UnityEngine;
using Xunit;

public class J21MusicTests : EngineTest
{
	public J21MusicTests()
	{
		// what the splash writes on a first launch, and a new game's level, which owns the first tape
		PlayerPrefs.SetFloat("MusicVolume", 5);
		PlayerPrefs.SetFloat("SFXVolume", 5);
		PlayerPrefs.SetInt("PlayerLevel", 1);
	}

	/// <summary>
	/// Looked up on every access, so after a scene reload it finds the new scene's box.
	/// </summary>
	static MusicBoxScript Box => GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();

	static AudioSource Main => Box.GetComponent<AudioSource>();

	static void Tap(string button, float seconds = 0.5f)
	{
		Host.Press(button);
		Host.StepSeconds(seconds);
	}

	/// <summary>
	/// One short push and then rest, so the selection moves exactly one step.
	/// </summary>
	static void Stick(float x)
	{
		Host.SetAxis("X axis", x);
		Host.StepSeconds(0.2f);
		Host.SetAxis("X axis", 0);
		Host.StepSeconds(0.3f);
	}

	[Fact]
	public void AtTheJukeboxATapeIsPickedAndPlaysALockedOneDoesNotTheNextPageHasAnotherAndPickingThePlayingTapePausesIt()
	{
		Explore_Movement moves = J18MrHandyTests.Arrive(Scenes.JukeboxRoom);
		Assert.Equal(MusicBoxScript.SceneTypes.Muted, Box.SceneType);
		// The jukebox room starts muted until a tape is picked.
		Assert.Equal(0, Main.volume);
		J20CameraTests.WalkTo(moves, 4);
		GameObject album = GameObject.Find("Save Scene Jukebox").GetComponent<SaveSceneMusicChangerScr>().SelectingObjt;

		Tap("joystick button 2");
		Assert.True(album.activeSelf);
		Assert.Equal(Explore_Movement.Player_States.Interacting, moves.Over_State);
		Assert.True(GameObject.Find("Tape 0- Castle Lullaby").transform.Find("Decor/Sticker").gameObject.activeInHierarchy);
		// Tape "0- Castle Lullaby" is stored as SaveRoomTape 1. Later "2- Lava Mambo" gives 3, and
		// a stored 2 plays "1- Forest Groove", so the pref is one more than the tape's number.
		Tap("joystick button 2", 2);
		Assert.Equal("0- Castle Lullaby", Main.clip.name);
		Assert.True(Main.isPlaying);
		Assert.Equal(0.5f, Main.volume, 3);
		Assert.Equal(MusicBoxScript.SceneTypes.Normal, Box.SceneType);
		Assert.Equal(1, PlayerPrefs.GetInt("SaveRoomTape"));
		Assert.False(GameObject.Find("Tape 0- Castle Lullaby").transform.Find("New").gameObject.activeSelf);

		Stick(1);
		Tap("joystick button 2");
		// The next tape is locked: picking it leaves the clip unchanged.
		Assert.Equal("0- Castle Lullaby", Main.clip.name);
		Stick(1);
		Assert.Equal(1, album.GetComponent<SaveAlbumManagerSCr>().CurrPage);
		Tap("joystick button 2");
		Assert.Equal("2- Lava Mambo", Main.clip.name);
		Assert.Equal(3, PlayerPrefs.GetInt("SaveRoomTape"));
		// Picking the tape that is already playing pauses it and writes SaveRoomMusicOn 0.
		Tap("joystick button 2");
		Assert.False(Main.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("SaveRoomMusicOn"));

		// Button 1 closes the album and hands control back to exploring.
		Tap("joystick button 1");
		Assert.False(album.activeSelf);
		Assert.Equal(Explore_Movement.Player_States.Exploring, moves.Over_State);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ThePickedTapePlaysWhenThePlayerComesBackAndAPausedOneLeavesTheRoomSilent()
	{
		PlayerPrefs.SetInt("SaveRoomMusicOn", 1);
		PlayerPrefs.SetInt("SaveRoomDefaultMusic", 0);
		PlayerPrefs.SetInt("SaveRoomTape", 2);
		J18MrHandyTests.Arrive(Scenes.JukeboxRoom);
		Assert.Equal("1- Forest Groove", Main.clip.name);
		Assert.True(Main.isPlaying);
		Assert.Equal(0.5f, Main.volume, 3);

		PlayerPrefs.SetInt("SaveRoomMusicOn", 0);
		PlayerPrefs.SetInt("SaveRoomDefaultMusic", 1);
		// With the music off and the default flag set, the theme clip is loaded but the box stays
		// muted at volume 0.
		Host.LoadScene(Scenes.JukeboxRoom);
		Host.StepSeconds(2);
		Assert.Equal("Save Room Theme - main", Main.clip.name);
		Assert.Equal(MusicBoxScript.SceneTypes.Muted, Box.SceneType);
		Assert.Equal(0, Main.volume);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheRoomsMusicFadesInWithTheArrivalGivesWayToTheBattleTrackInAFightAndIsPitchedUpAlongTheStretch()
	{
		Explore_Movement moves = J18MrHandyTests.Arrive(Scenes.MusicRoom);
		Assert.Equal(MusicBoxScript.SceneTypes.Normal, Box.SceneType);
		Assert.Equal("Castle Theme - main", Main.clip.name);
		Assert.Equal(0.5f, Main.volume, 3);
		Assert.Equal(0.5f, GameObject.Find("Wind").GetComponent<AudioSource>().volume, 3);
		Assert.Equal(0.5f, GameObject.Find("Fountain").GetComponent<AudioSource>().volume, 3);

		J20CameraTests.WalkTo(moves, 17);
		// At x 17 both the main source and the battle source are pitched to 1.5; by x 21 the main
		// pitch is back to 1.
		Assert.Equal(1.5f, Main.pitch, 2);
		Assert.Equal(1.5f, Box.BattleSoul.pitch, 2);
		J20CameraTests.WalkTo(moves, 21, 2);
		Assert.Equal(1, Main.pitch, 2);

		Host.SetAxis("X axis", -1);
		StepUntil(() => moves.Over_State == Explore_Movement.Player_States.Fighting, 12);
		Host.SetAxis("X axis", 0);
		Host.StepSeconds(2);
		Assert.Equal(MusicBoxScript.BoxesState.Fighting, Box.CurrState);
		// In a fight the room music drops from 0.5 to 0.35 while the battle track plays at 0.5.
		Assert.Equal(0.35f, Main.volume, 3);
		Assert.Equal(0.5f, Box.BattleSoul.volume, 3);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ThePauseMenuPausesTheMusicAndResumingPlaysItOnFromWhereItStopped()
	{
		Explore_Movement moves = J18MrHandyTests.Arrive(Scenes.MusicRoom);
		Assert.True(Main.isPlaying);
		Tap("escape", 0.1f);
		Assert.Equal(Explore_Movement.Player_States.Paused, moves.Over_State);
		Assert.False(Main.isPlaying);
		Assert.False(Box.BattleSoul.isPlaying);
		float at = Main.time;
		Host.Step(50);
		// While paused the playback position does not move over 50 steps, so resuming continues
		// from the same point.
		Assert.Equal(at, Main.time);

		Tap("joystick button 0", 0.1f);
		Assert.Equal(Explore_Movement.Player_States.Exploring, moves.Over_State);
		Assert.True(Main.isPlaying);
		Assert.Equal(at, Main.time, 1);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ComingFromTheCameraRoomTheSameMusicPlaysLower()
	{
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.CameraRoom);
		Host.LoadScene(Scenes.MusicRoom);
		Host.StepSeconds(3);
		Assert.Equal(MusicBoxScript.SceneTypes.LowerNormal, Box.SceneType);
		// The same music plays at 0.25, half the 0.5 of a normal arrival.
		Assert.Equal(0.25f, Main.volume, 3);
		Assert.Empty(Host.Exceptions);
	}
}
