using System;
using System.IO;
using Galaxy.Api;
using GameJolt.API;
using Steamworks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine with its own data folder, and the boot path's scenes and prefabs registered
/// the way the start (run/) registers them.
/// </summary>
public abstract class EngineTest : IDisposable
{
	protected readonly string Root = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	/// <summary>Application.persistentDataPath; the game writes SaveFile.dat beside it (path + "SaveFile.dat").</summary>
	protected string DataPath => Path.Combine(Root, "data");

	protected EngineTest()
	{
		Directory.CreateDirectory(DataPath);
		Host.Reset(DataPath);
		SignOutAll();
		Scenes.Register();
	}

	/// <summary>The sign-in services keep their state in statics that the engine reset does not reach.</summary>
	static void SignOutAll()
	{
		SteamManager.Initialized = false;
		SteamUserStats.Achievements.Clear();
		GogGalaxyManager.Initialized = false;
		GogGalaxyManager.SignedIn = false;
		GalaxyStats.Achievements.Clear();
		GameJoltAPI.Instance.CurrentUser = null;
		Trophies.Unlocked.Clear();
	}

	public void Dispose()
	{
		Directory.Delete(Root, true);
	}

	/// <summary>
	/// Arrives in a scene by way of the fight room (the throne room), whose arrival hands every combat ability over (the
	/// hammer and the jump among them), with the health a save after upgrades holds; returns the player.
	/// </summary>
	protected static Explore_Movement EnterByFightRoom(string scene, int maxHealth)
	{
		PlayerPrefs.SetInt("TempMaxHealth", maxHealth);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(Scenes.FightRoom);
		Host.StepSeconds(1);
		PlayerPrefs.SetString("PastScene", Scenes.FightRoom);
		Host.LoadScene(scene);
		Host.StepSeconds(1.5f);
		return GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	/// <summary>Arrives in the fight room from the main room (at x = 0) and walks right over the potions into the first enemy.</summary>
	protected static Explore_Movement WalkIntoFightRoom()
	{
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		// as a new game leaves it: world enemy 1 not yet beaten
		PlayerPrefs.SetInt("WorldEnemy1", PlayerPrefs.GetInt("WorldEnemy1", 1));
		Host.LoadScene(Scenes.FightRoom);
		Host.StepSeconds(1.5f);
		var moves = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
		Host.SetAxis("X axis", 1);
		StepUntil(() => moves.Over_State == Explore_Movement.Player_States.Fighting, 4);
		Host.SetAxis("X axis", 0);
		return moves;
	}

	/// <summary>Steps frames until the condition holds; fails after the given seconds.</summary>
	protected static void StepUntil(Func<bool> condition, float seconds = 10f)
	{
		for (int i = 0; i < seconds / Host.FrameDelta; i++)
		{
			if (condition()) return;
			Host.Step();
		}
		Assert.True(condition(), "the condition did not hold within " + seconds + " s");
	}
}
