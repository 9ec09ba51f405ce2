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
