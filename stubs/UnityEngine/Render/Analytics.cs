// Stand-in for Unity Analytics (UnityEngine.Analytics): the switches the game turns off; nothing is sent.
namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static bool enabled = true;
		public static bool deviceStatsEnabled = true;
	}
}
