/*
 * Checks that an achievement reaches only the service of the running build, and only when that
 * service is signed in. Recording is seen through SteamUserStats.Achievements,
 * GalaxyStats.Achievements and Trophies.Unlocked. A trigger that completes goes inactive and
 * writes its prefs, so zone.activeSelf and AchievementZoneSeen show whether it fired, apart from
 * whether anything was recorded. Triggers also wait on their requirements: a count of upgrades or
 * an exploring player. Unlocking the last missing achievement adds the platinum on Steam and GOG.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galaxy.Api;
using GameJolt.API;
using GameJolt.API.Objects;
using Steamworks;
using UnityEngine;
using Xunit;

/// <summary>
/// J9: achievements reach the service of the running build (ApiSelektorScr) through PlayerTrackingFunctions.UnlockTrophyM,
/// from an AchievementTriggerScr or a caller; on GameJolt the trophy pop-up (GameJoltTrophyUnlockFabScr) shows.
/// </summary>
public class J09AchievementTests : EngineTest
{
	/// <summary>Signs in to the service of the build, as the game's start would have.</summary>
	static void SignIn(ApiSelektorScr.Platforms build)
	{
		// GOG counts as signed in only with both flags set, and GameJolt through a signed-in user;
		// the callbacks passed are null.
		if (build == ApiSelektorScr.Platforms.SteamBuild) SteamManager.Initialized = true;
		if (build == ApiSelektorScr.Platforms.GOG_Build) GogGalaxyManager.Initialized = GogGalaxyManager.SignedIn = true;
		if (build == ApiSelektorScr.Platforms.GamejoltBuild) new User("Masked Kid", "token").SignIn(null, null, false);
	}

	/// <summary>The "Api Selektor" object set to the build, with an api object for each service (those of other builds are destroyed).</summary>
	static void Selector(ApiSelektorScr.Platforms build, bool withItsApiObject = true)
	{
		var selector = new GameObject("Api Selektor").AddComponent<ApiSelektorScr>();
		selector.TargetPlatform = build;
		foreach (var platform in new[] { ApiSelektorScr.Platforms.SteamBuild, ApiSelektorScr.Platforms.GamejoltBuild, ApiSelektorScr.Platforms.GOG_Build })
		{
			// Leaving out the build's own api object is how the fallback test below sets up a
			// selector with no match.
			if (platform == build && !withItsApiObject) continue;
			selector.ApiObjects.Add(new PlatformAndObjectBuilder { ObjectPlatform = platform, ApiObject = new GameObject(platform + " Api") });
		}
	}

	static AchievementTriggerScr Trigger(int number, params AchievementTriggerScr.AdditReqs[] requirements)
	{
		var go = new GameObject("Achievement Trigger");
		go.AddComponent<BoxCollider>().isTrigger = true;
		var trigger = go.AddComponent<AchievementTriggerScr>();
		trigger.AchievementNumber = number;
		trigger.Requirements = requirements;
		// This pref is written when the trigger completes, and the tests read it to tell
		// completion apart from recording.
		trigger.Prefs.Add(new PrefsBuilderScript("AchievementZoneSeen", 1));
		return trigger;
	}

	/// <summary>The player: a body with a collider, tagged "Player"; its Explore_Movement only holds the state the trigger reads.</summary>
	static Explore_Movement Player(Vector3 at)
	{
		var go = new GameObject("Main Character") { tag = "Player" };
		go.transform.position = at;
		// Without gravity the body stays inside the trigger, and the disabled Explore_Movement
		// never moves it, so only its Over_State matters.
		go.AddComponent<Rigidbody>().useGravity = false;
		go.AddComponent<BoxCollider>().size = new Vector3(0.5f, 1f, 0.5f);
		var moves = go.AddComponent<Explore_Movement>();
		moves.enabled = false;
		return moves;
	}

	static bool Recorded(ApiSelektorScr.Platforms build, int number)
	{
		// Numbers are turned into each service's names through the tracking getters; for GameJolt
		// any unlocked trophy counts.
		var names = new PlayerTrackingFunctions();
		switch (build)
		{
			case ApiSelektorScr.Platforms.SteamBuild: return SteamUserStats.Achievements.Contains(names.SteamNamesGetterM(number));
			case ApiSelektorScr.Platforms.GOG_Build: return GalaxyStats.Achievements.Contains(names.GogNamesGetterM(number));
			default: return Trophies.Unlocked.Count > 0;
		}
	}

	static bool NothingRecorded => SteamUserStats.Achievements.Count == 0 && GalaxyStats.Achievements.Count == 0 && Trophies.Unlocked.Count == 0;

	/// <summary>Starts the build as the start does (its splash holds the Api Selektor), then arrives in the main room at x = 0.</summary>
	static Explore_Movement Arrive(ApiSelektorScr.Platforms? build)
	{
		if (build != null)
		{
			// A null build skips the splash, so no Api Selektor exists unless the test built one.
			Scenes.Build = build.Value;
			Host.LoadScene(Scenes.Splash);
		}
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", "Main Menu");
		Host.LoadScene(Scenes.Play);
		Host.StepSeconds(1.5f);
		return GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	/// <summary>Walks right into the main room's achievement zone (x = 14, Arrived at The Ends Zone) and waits a second there.</summary>
	static GameObject WalkIntoTheZone(Explore_Movement moves)
	{
		GameObject zone = GameObject.Find("Achievement Zone");
		Host.SetAxis("X axis", 1);
		// The zone lies past x = 14, with up to 6 s to reach it and 0.2 s to fire there.
		StepUntil(() => moves.transform.position.x > 14, 6);
		Host.SetAxis("X axis", 0);
		Host.StepSeconds(0.2f);
		return zone;
	}

	[Theory]
	[InlineData(ApiSelektorScr.Platforms.SteamBuild)]
	[InlineData(ApiSelektorScr.Platforms.GOG_Build)]
	public void WalkingIntoTheZoneRecordsTheAchievementOnTheRunningBuildsServiceOnly(ApiSelektorScr.Platforms build)
	{
		// All three services are signed in, so only the build chooses where achievement 40 goes;
		// the total of 1 below proves no other service got it.
		SignIn(ApiSelektorScr.Platforms.SteamBuild);
		SignIn(ApiSelektorScr.Platforms.GOG_Build);
		SignIn(ApiSelektorScr.Platforms.GamejoltBuild);
		GameObject zone = WalkIntoTheZone(Arrive(build));

		Assert.False(zone.activeSelf);
		Assert.True(Recorded(build, 40));
		Assert.Equal(1, SteamUserStats.Achievements.Count + GalaxyStats.Achievements.Count + Trophies.Unlocked.Count);
		Assert.Equal(1, PlayerPrefs.GetInt("AchievementZoneSeen"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OnGameJoltTheUnlockedTrophyPopsUpSlidesInHoldsAndLeaves()
	{
		SignIn(ApiSelektorScr.Platforms.GamejoltBuild);
		Explore_Movement moves = Arrive(ApiSelektorScr.Platforms.GamejoltBuild);
		Host.SetAxis("X axis", 1);
		StepUntil(() => Trophies.Unlocked.Count > 0, 6);
		Host.SetAxis("X axis", 0);
		Host.Step();

		// The pop-up goes from SlidingIn to Holding, with its box at about y = 150, and then to
		// SlidingOut, showing the achievement's name as a label.
		Assert.Equal(new[] { 93620 }, Trophies.Unlocked);
		var popUp = UnityEngine.Object.FindObjectOfType<GameJoltTrophyUnlockFabScr>();
		Assert.Equal(GameJoltTrophyUnlockFabScr.Staters.SlidingIn, popUp.CurrState);
		Assert.Contains(Host.Drawn, d => d.Kind == "Label" && d.Text == "Arrived at The Ends Zone");
		StepUntil(() => popUp.CurrState == GameJoltTrophyUnlockFabScr.Staters.Holding, 3f);
		Assert.InRange(popUp.BgBoxRect.y, 149f, 151f);
		StepUntil(() => popUp.CurrState == GameJoltTrophyUnlockFabScr.Staters.SlidingOut, 3f);
		Assert.Equal(1, PlayerPrefs.GetInt("AchievementZoneSeen"));
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData(ApiSelektorScr.Platforms.SteamBuild)]
	[InlineData(ApiSelektorScr.Platforms.GOG_Build)]
	[InlineData(ApiSelektorScr.Platforms.GamejoltBuild)]
	public void NothingIsRecordedWhileTheServiceIsNotSignedIn(ApiSelektorScr.Platforms build)
	{
		GogGalaxyManager.Initialized = true; // GOG up but nobody signed in; Steam not initialized; no GameJolt user
		GameObject zone = WalkIntoTheZone(Arrive(build));

		// the trophy's conditions hold, so the unlock counts as done for the trigger
		Assert.False(zone.activeSelf);
		// Nothing is stored on any service and no GameJolt pop-up is made.
		Assert.True(NothingRecorded);
		Assert.Null(UnityEngine.Object.FindObjectOfType<GameJoltTrophyUnlockFabScr>());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WithoutAnApiSelektorTheZoneUnlocksNothingAndStaysOn()
	{
		SignIn(ApiSelektorScr.Platforms.SteamBuild);
		GameObject zone = WalkIntoTheZone(Arrive(null));

		// Without a selector the trigger neither completes nor writes its pref, so the zone stays
		// active.
		Assert.True(zone.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("AchievementZoneSeen"));
		Assert.True(NothingRecorded);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ABuildWithoutItsApiObjectFallsBackToTheEditorBuildAndRecordsNothing()
	{
		SignIn(ApiSelektorScr.Platforms.SteamBuild);
		// Only the Steam build is listed without its object, so the selector falls back to
		// EditorBuild; the trigger still completes but nothing is stored.
		Host.Build(() => Selector(ApiSelektorScr.Platforms.SteamBuild, withItsApiObject: false));
		GameObject zone = WalkIntoTheZone(Arrive(null));

		Assert.False(zone.activeSelf);
		Assert.Equal(ApiSelektorScr.Platforms.EditorBuild, UnityEngine.Object.FindObjectOfType<ApiSelektorScr>().TargetPlatform);
		Assert.Equal(1, PlayerPrefs.GetInt("AchievementZoneSeen"));
		Assert.True(NothingRecorded);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ACountedAchievementWaitsUntilItsCountIsReached()
	{
		SignIn(ApiSelektorScr.Platforms.SteamBuild);
		AchievementTriggerScr trigger = null;
		Host.Build(() =>
		{
			Selector(ApiSelektorScr.Platforms.SteamBuild);
			trigger = Trigger(0); // First Upgrade: one upgrade bought
			Player(Vector3.zero);
		});

		// Five frames with no upgrade bought leave the trigger active; setting the first upgrade's
		// pref makes it fire within a second as "First Upgrade".
		Host.Step(5);
		Assert.True(trigger.gameObject.activeSelf);
		Assert.True(NothingRecorded);

		PlayerPrefs.SetInt("SwordStaminaUpgrade1", 1);
		StepUntil(() => !trigger.gameObject.activeSelf, 1f);

		Assert.Equal(new[] { "First Upgrade" }, SteamUserStats.Achievements);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AMustBeExploringTriggerWaitsWhileThePlayerFights()
	{
		SignIn(ApiSelektorScr.Platforms.SteamBuild);
		AchievementTriggerScr trigger = null;
		Explore_Movement player = null;
		Host.Build(() =>
		{
			Selector(ApiSelektorScr.Platforms.SteamBuild);
			trigger = Trigger(40, AchievementTriggerScr.AdditReqs.MustBeExploring);
			player = Player(Vector3.zero);
			// While the player is Fighting the trigger waits; switching him to Exploring lets it
			// fire within a second.
			player.Over_State = Explore_Movement.Player_States.Fighting;
		});

		Host.Step(5);
		Assert.True(trigger.gameObject.activeSelf);
		Assert.True(NothingRecorded);

		player.Over_State = Explore_Movement.Player_States.Exploring;
		StepUntil(() => !trigger.gameObject.activeSelf, 1f);

		Assert.Equal(new[] { "Arrived at The Ends Zone" }, SteamUserStats.Achievements);
		Assert.Empty(Host.Exceptions);
	}

	[Theory]
	[InlineData(ApiSelektorScr.Platforms.SteamBuild, "Employee of the Month")]
	[InlineData(ApiSelektorScr.Platforms.GOG_Build, "573363")]
	public void TheLastAchievementAlsoUnlocksThePlatinum(ApiSelektorScr.Platforms build, string platinum)
	{
		SignIn(build);
		Host.Build(() => Selector(build));
		var tracking = new PlayerTrackingFunctions();
		HashSet<string> store = build == ApiSelektorScr.Platforms.SteamBuild ? SteamUserStats.Achievements : GalaxyStats.Achievements;
		// unlocked in earlier sessions: all but Defeated The Moth Queen (20) and Arrived at The Ends Zone (40)
		for (int i = 0; i < 43; i++)
		{
			// This stores 41 names, the 43 numbers less 20 and 40.
			if (i != 20 && i != 40) store.Add(build == ApiSelektorScr.Platforms.SteamBuild ? tracking.SteamNamesGetterM(i) : tracking.GogNamesGetterM(i));
		}

		tracking.UnlockTrophyM(20);
		// With 40 still missing the platinum is not added; unlocking 40 adds it, giving 41 + 2 + 1
		// = 44 entries.
		Assert.True(Recorded(build, 20));
		Assert.DoesNotContain(platinum, store);

		tracking.UnlockTrophyM(40);
		Assert.Contains(platinum, store);
		Assert.Equal(44, store.Count);
		Assert.Empty(Host.Exceptions);
	}
}
