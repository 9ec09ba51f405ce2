// The start: loads the first scene as the Unity player would, then steps frames and feeds input from commands read
// on standard input (or from a file given as the argument), printing scene loads, changed PlayerPrefs, what OnGUI
// drew and the player's state. End of input quits, saving PlayerPrefs.
//
// Commands (a value comes before a name, so names may hold spaces):
//   step N             step N frames (50 frames a second)
//   wait S             step S seconds
//   press NAME         press a key or button for one frame and release it ("joystick button 2", "escape", "i")
//   hold N NAME        hold it for N frames (-1: until released)
//   release NAME
//   axis V NAME        set an axis ("X axis", "Y axis") to V until set again
//   type TEXT          typed text for the next frame
//   state              print the scene, the player's position, states, health, stamina and money (and the enemy's HP
//                      in a fight)
//   scene NAME         enter a scene as the game's doors do: PastScene = the scene left, then the load; `scene` lists them
//   quit
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	static readonly Dictionary<string, string> Prefs = new Dictionary<string, string>();
	static string LastDrawn = "";
	static int ExceptionsShown;
	static readonly HashSet<string> ExceptionsSeen = new HashSet<string>();
	static readonly Dictionary<Func<string>, string> Watched = new Dictionary<Func<string>, string>();

	public static int Main(string[] args)
	{
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		Host.Reset();
		Host.SceneLoaded += name => Console.WriteLine("[scene] " + name);
		Host.PrefChanged += (key, value) =>
		{
			if (Prefs.TryGetValue(key, out string old) && old == value) return;
			Prefs[key] = value;
			Console.WriteLine("[pref] " + key + " = " + value);
		};
		Scenes.Register();
		Console.WriteLine("data folder: " + Application.persistentDataPath);
		Host.LoadScene(Scenes.Splash);

		string line;
		while (!Host.QuitRequested && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			if (!Run(line)) break;
		}
		PlayerPrefs.Save();
		Console.WriteLine("prefs saved; bye");
		return 0;
	}

	static bool Run(string line)
	{
		string[] parts = line.Split(' ', 2);
		string arg = parts.Length > 1 ? parts[1] : "";
		string[] valueAndName = arg.Split(' ', 2);
		string name = valueAndName.Length > 1 ? valueAndName[1] : "";
		switch (parts[0])
		{
			case "step": Step(int.Parse(arg)); break;
			case "wait": Step(Mathf.CeilToInt(float.Parse(arg, CultureInfo.InvariantCulture) / Host.FrameDelta)); break;
			case "press": Host.Press(arg); Step(2); break;
			case "hold": Host.Hold(name, int.Parse(valueAndName[0])); break;
			case "release": Host.Release(arg); break;
			case "axis": Host.SetAxis(name, float.Parse(valueAndName[0], CultureInfo.InvariantCulture)); break;
			case "type": Host.Type(arg); break;
			case "state": PrintState(); break;
			case "scene": EnterScene(arg); break;
			case "quit": return false;
			default: Console.WriteLine("unknown command: " + parts[0]); break;
		}
		return true;
	}

	static void Step(int frames)
	{
		for (int i = 0; i < frames && !Host.QuitRequested; i++)
		{
			Host.Step(1);
			foreach (Exception e in Host.Exceptions.Skip(ExceptionsShown))
			{
				// each fault once: its type and the first frame in the game's code
				string at = e.StackTrace?.Split('\n').Select(f => f.Trim()).FirstOrDefault(f => !f.StartsWith("at System.")) ?? "";
				if (ExceptionsSeen.Add(e.GetType().Name + at)) Console.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message + " " + at);
			}
			ExceptionsShown = Host.Exceptions.Count;
			string drawn = string.Join(" | ", Host.Drawn.Where(d => !string.IsNullOrEmpty(d.Text)).Select(d => d.Text.Replace("\n", " ")));
			if (drawn != LastDrawn) Console.WriteLine("[gui] " + drawn);
			LastDrawn = drawn;
			foreach (Func<string> watch in Scenes.Watches)
			{
				string now;
				try { now = watch(); } catch (Exception) { now = null; }
				if (now != null && (!Watched.TryGetValue(watch, out string before) || before != now)) Console.WriteLine("[watch] " + now);
				Watched[watch] = now;
			}
		}
	}

	/// <summary>Leaves the scene the way EnterableDoorScript does once its fade is over.</summary>
	static void EnterScene(string name)
	{
		if (!Host.SceneNames.Contains(name))
		{
			Console.WriteLine("[scenes] " + string.Join(" | ", Host.SceneNames));
			return;
		}
		if (GameObject.FindGameObjectWithTag("Player") != null) PlayerTempprefSaver.PrefSaver();
		PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
		if (!new PlayerTrackingFunctions().CheckIfCanLoadM(name, LaggedSceneLoaderScr.FiltertModes.Black))
		{
			Console.WriteLine("[scene] waiting: CanLoadScenes is " + PlayerPrefs.GetInt("CanLoadScenes"));
		}
		Step(1);
	}

	static void PrintState()
	{
		Console.WriteLine("[state] scene " + Application.loadedLevelName + ", frame " + Time.frameCount + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player == null) return;
		var moves = player.GetComponent<Explore_Movement>();
		Vector3 p = player.transform.position;
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[player] at ({0:0.00}, {1:0.00}) {2} {3} {4}", p.x, p.y, moves.Over_State, moves.Exp_State, moves.Fight_States));
		var life = player.GetComponent<PlayerHeatlhScript>();
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[player] health {0}/{1}, stamina {2:0.0}/{3:0.0}, money {4}",
			life.CurrentHealth, life.MaxHealth, moves.CurrStamina, moves.MaxStamina, player.GetComponent<PlayerPurseScript>().PlayerMoney));
		EnemyHealthPointsScript enemy = moves.TouchedEnemy != null ? moves.TouchedEnemy.GetComponent<EnemyHealthPointsScript>() : null;
		if (moves.Over_State == Explore_Movement.Player_States.Fighting && enemy != null)
		{
			Console.WriteLine("[enemy] " + enemy.name + " HP " + enemy.HP + ", " + enemy.CurrEnemyState);
		}
	}
}
