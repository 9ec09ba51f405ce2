/*
 * Boots from the Splash scene and steps frames until the main menu is loaded, checking the scene
 * order and the prefs a first launch writes, and that a fullscreen 800x600 launch also boots.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class J01BootTests : EngineTest
{
	[Fact]
	public void SplashThenControlsThenMainMenuAndFirstLaunchPrefsAreWritten()
	{
		var loaded = new List<string>();
		// Subscribing before LoadScene is what puts Splash itself into the list.
		Host.SceneLoaded += loaded.Add;
		Host.LoadScene(Scenes.Splash);

		StepUntil(() => Application.loadedLevelName == Scenes.MainMenu);

		Assert.Equal(new[] { Scenes.Splash, Scenes.ControlsSplash, Scenes.MainMenu }, loaded);
		Assert.Equal(1, PlayerPrefs.GetInt("MadeFullScreen"));
		Assert.Equal(5f, PlayerPrefs.GetFloat("SFXVolume"));
		Assert.Equal(5f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(1, PlayerPrefs.GetInt("DialogsLetterSpeed"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AFullscreenLaunchAtTheSmallestModeBootsToo()
	{
		Screen.SetResolution(800, 600, true);
		Host.LoadScene(Scenes.Splash);
		StepUntil(() => Application.loadedLevelName == Scenes.MainMenu);
		Assert.Equal(1, PlayerPrefs.GetInt("MadeFullScreen"));
		Assert.Empty(Host.Exceptions);
	}
}
