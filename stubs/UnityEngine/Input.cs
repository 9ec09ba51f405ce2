// Stand-in for Unity's Input, fed by the host (Host.Hold/Release/Press/SetAxis/Type/...): keys, buttons and the
// game's virtual names ("X axis", "joystick button 2", ...) are plain names; a name is compared without case or spaces,
// so KeyCode.JoystickButton2 and "joystick button 2" are the same input.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha9 = 57,
		A = 97, B = 98, D = 100, E = 101, F = 102, I = 105, P = 112, Q = 113, S = 115, V = 118, W = 119, Y = 121, Z = 122,
		Keypad1 = 257, Keypad2 = 258, Keypad3 = 259,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		RightShift = 303, LeftShift = 304, RightAlt = 307,
		JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333,
		JoystickButton4 = 334, JoystickButton5 = 335, JoystickButton6 = 336, JoystickButton7 = 337,
		Joystick1Button0 = 350, Joystick1Button2 = 352,
	}

	public static class Input
	{
		static readonly Dictionary<string, int> s_HoldFrames = new Dictionary<string, int>();
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		static HashSet<string> s_Now = new HashSet<string>();
		static HashSet<string> s_Before = new HashSet<string>();
		static string s_Typed = "";

		internal static string[] s_Joysticks = new string[0];

		public static string inputString { get; private set; } = "";

		public static Vector3 mousePosition { get; internal set; }

		internal static string Norm(string name) => new string(name.Where(c => c != ' ' && c != '_').ToArray()).ToLowerInvariant();

		static string Norm(KeyCode key)
		{
			string n = key.ToString();
			// Joystick1ButtonN is folded into JoystickButtonN, so the first joystick and any
			// joystick read the same here. In Unity, Joystick1ButtonN reads only the first
			// joystick.
			return Norm(n.StartsWith("Joystick1Button") ? "JoystickButton" + n.Substring(15) : n.StartsWith("Alpha") ? n.Substring(5) : n);
		}

		internal static void Reset()
		{
			s_HoldFrames.Clear();
			s_Axes.Clear();
			s_Now.Clear();
			s_Before.Clear();
			s_Typed = inputString = "";
			s_Joysticks = new string[0];
			mousePosition = Vector3.zero;
		}

		/// <summary>Holds a name down for the given frames (-1: until released).</summary>
		internal static void Hold(string name, int frames) => s_HoldFrames[Norm(name)] = frames;

		internal static void Release(string name) => s_HoldFrames.Remove(Norm(name));

		internal static void SetAxis(string name, float value)
		{
			if (value == 0f) s_Axes.Remove(Norm(name));
			else s_Axes[Norm(name)] = value;
		}

		internal static void Type(string text) => s_Typed += text;

		internal static void BeginFrame()
		{
			s_Before = s_Now;
			s_Now = new HashSet<string>(s_HoldFrames.Keys);
			foreach (var kv in s_Axes)
			{
				if (kv.Value != 0f) s_Now.Add(kv.Key);
			}
			foreach (string k in s_HoldFrames.Keys.ToList())
			{
				if (s_HoldFrames[k] > 0 && --s_HoldFrames[k] == 0) s_HoldFrames.Remove(k);
			}
			inputString = s_Typed;
			s_Typed = "";
		}

		static bool Now(string n) => s_Now.Contains(n);

		static bool Down(string n) => s_Now.Contains(n) && !s_Before.Contains(n);

		static bool Up(string n) => !s_Now.Contains(n) && s_Before.Contains(n);

		/// <summary>
		/// An unset name gives 0, and GetAxis and GetAxisRaw return the same value. Unity throws
		/// for an axis missing from the Input Manager and smooths GetAxis for keys.
		/// </summary>
		public static float GetAxis(string axisName) => s_Axes.TryGetValue(Norm(axisName), out float v) ? v : 0f;

		public static float GetAxisRaw(string axisName) => GetAxis(axisName);

		/// <summary>
		/// An unknown name is just false here, where Unity throws an ArgumentException for a button
		/// that is not set up.
		/// </summary>
		public static bool GetButton(string buttonName) => Now(Norm(buttonName));

		public static bool GetButtonDown(string buttonName) => Down(Norm(buttonName));

		public static bool GetButtonUp(string buttonName) => Up(Norm(buttonName));

		public static bool GetKey(KeyCode key) => Now(Norm(key));

		public static bool GetKey(string name) => Now(Norm(name));

		public static bool GetKeyDown(KeyCode key) => Down(Norm(key));

		public static bool GetKeyDown(string name) => Down(Norm(name));

		public static bool GetKeyUp(KeyCode key) => Up(Norm(key));

		public static bool GetKeyUp(string name) => Up(Norm(name));

		public static bool GetMouseButton(int button) => Now("mouse" + button);

		public static bool GetMouseButtonDown(int button) => Down("mouse" + button);

		public static string[] GetJoystickNames() => (string[])s_Joysticks.Clone();
	}
}
