// Stand-in for Unity's Application, SceneManager, Screen, QualitySettings, Cursor and RenderSettings: scene loads go
// through the host (taking effect at the end of the frame); the rest keeps the values set on it.
using System;
using System.IO;

namespace UnityEngine
{
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		/// <summary>The environment variable that points persistentDataPath at a folder.</summary>
		public const string DataPathVariable = "GAME_PERSISTENT_DATA_PATH";

		public static string loadedLevelName { get; private set; } = "";
		public static int loadedLevel { get; private set; }
		public static string persistentDataPath { get; private set; }
		public static int targetFrameRate = -1;
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.BelowNormal;
		public static NetworkReachability internetReachability = NetworkReachability.NotReachable;

		internal static void Reset(string dataPath)
		{
			loadedLevelName = "";
			loadedLevel = 0;
			targetFrameRate = -1;
			internetReachability = NetworkReachability.NotReachable;
			// Uses the argument first, then the environment variable, then a folder under local
			// application data, and creates it on the spot. Unity instead picks its own
			// per-product folder, which cannot be redirected.
			persistentDataPath = dataPath ?? Environment.GetEnvironmentVariable(DataPathVariable)
				?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Assembly-CSharp");
			Directory.CreateDirectory(persistentDataPath);
			Screen.Reset();
			QualitySettings.vSyncCount = 1;
			Cursor.visible = true;
		}

		static Application() => Reset(null);

		internal static void SetLoadedLevel(string name)
		{
			loadedLevelName = name;
			loadedLevel = Host.Scenes.IndexOf(name);
		}

		public static void LoadLevel(string name) => Host.RequestScene(name);

		public static void LoadLevel(int index) => Host.RequestScene(Host.Scenes[index]);

		/// <summary>
		/// Only sets Host.QuitRequested and returns. Unity's Application.Quit closes the running
		/// player.
		/// </summary>
		public static void Quit() => Host.QuitRequested = true;
	}

	public enum FullScreenMode { ExclusiveFullScreen = 0, FullScreenWindow = 1, MaximizedWindow = 2, Windowed = 3 }

	public struct Resolution
	{
		public int width;
		public int height;
		public int refreshRate;

		public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen;
		public static Resolution currentResolution { get; private set; }
		public static Resolution[] resolutions { get; set; }

		internal static void Reset()
		{
			// A fixed list of four 60 Hz modes, unlike Unity, where resolutions lists the modes
			// the display supports.
			resolutions = new[]
			{
				new Resolution { width = 800, height = 600, refreshRate = 60 },
				new Resolution { width = 1024, height = 768, refreshRate = 60 },
				new Resolution { width = 1280, height = 720, refreshRate = 60 },
				new Resolution { width = 1920, height = 1080, refreshRate = 60 },
			};
			SetResolution(1024, 768, false, 60);
		}

		public static void SetResolution(int w, int h, bool full) => SetResolution(w, h, full, 60);

		public static void SetResolution(int w, int h, FullScreenMode mode) => SetResolution(w, h, mode != FullScreenMode.Windowed, 60);

		public static void SetResolution(int w, int h, FullScreenMode mode, int preferredRefreshRate) => SetResolution(w, h, mode != FullScreenMode.Windowed, preferredRefreshRate);

		public static void SetResolution(int w, int h, bool full, int preferredRefreshRate)
		{
			width = w;
			height = h;
			fullScreen = full;
			currentResolution = new Resolution { width = w, height = h, refreshRate = preferredRefreshRate };
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
		public static Color fogColor;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);

		public static void LoadScene(int sceneBuildIndex) => Host.RequestScene(Host.Scenes[sceneBuildIndex]);
	}
}
