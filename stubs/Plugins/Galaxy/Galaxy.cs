// Stands in for GOG Galaxy (Galaxy.Api's GalaxyInstance and GogGalaxyManager): achievements kept in memory. Galaxy
// counts as not initialized and not signed in until a test or host sets GogGalaxyManager.Initialized/SignedIn.
using System.Collections.Generic;

namespace Galaxy.Api
{
	public class GogGalaxyManager
	{
		public static bool Initialized;
		public static bool SignedIn;
		public static readonly GogGalaxyManager Instance = new GogGalaxyManager();

		public readonly GalaxyStats StatsAndAchievements = new GalaxyStats();

		public static bool IsInitialized()
		{
			return Initialized;
		}

		public bool IsSignedIn(bool checkOnline)
		{
			return SignedIn;
		}
	}

	public static class GalaxyInstance
	{
		public static GalaxyStats Stats()
		{
			return new GalaxyStats();
		}
	}

	/// <summary>The achievements; every instance reads and writes the same set.</summary>
	public class GalaxyStats
	{
		public static readonly HashSet<string> Achievements = new HashSet<string>();

		public void RequestUserStatsAndAchievements()
		{
		}

		public bool GetAchievement(string name)
		{
			return Achievements.Contains(name);
		}

		public void GetAchievement(string name, ref bool unlocked, ref uint unlockTime)
		{
			unlocked = Achievements.Contains(name);
		}

		public void SetAchievement(string name)
		{
			Achievements.Add(name);
		}
	}
}
