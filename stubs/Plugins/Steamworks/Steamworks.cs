// Stands in for Steamworks (SteamManager and SteamUserStats): achievements kept in memory. Steam counts as not
// initialized until a test or host sets SteamManager.Initialized.
using System.Collections.Generic;

namespace Steamworks
{
	public static class SteamManager
	{
		public static bool Initialized { get; set; }
	}

	public static class SteamUserStats
	{
		public static readonly HashSet<string> Achievements = new HashSet<string>();

		public static void RequestCurrentStats()
		{
		}

		/// <summary>Always answers (true); achieved tells whether the achievement is set.</summary>
		public static bool GetAchievement(string name, out bool achieved)
		{
			achieved = Achievements.Contains(name);
			return true;
		}

		public static void SetAchievement(string name)
		{
			Achievements.Add(name);
		}

		public static void StoreStats()
		{
		}
	}
}
