// Stand-in for Unity's immediate-mode GUI (GUI, GUIStyle, GUIStyleState, GUISkin, ScaleMode): nothing is drawn;
// every Label, Box, DrawTexture and Button call is recorded with the GUI state of the moment for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2 }

	/// <summary>One recorded GUI call of the current frame.</summary>
	public sealed class GuiDraw
	{
		public string Kind;
		public Rect Position;
		public string Text;
		public Texture Image;
		public Color Color;
		public int Depth;
		public Matrix4x4 Matrix;
	}

	public static class GUI
	{
		/// <summary>What OnGUI drew this frame, in call order.</summary>
		internal static readonly List<GuiDraw> Drawn = new List<GuiDraw>();

		public static Color color = Color.white;
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin;

		/// <summary>Before OnGUI each frame: forget the last frame's calls and start from the default state.</summary>
		internal static void BeginFrame()
		{
			Drawn.Clear();
			color = Color.white;
			depth = 0;
			matrix = Matrix4x4.identity;
		}

		internal static void ResetState()
		{
			BeginFrame();
			skin = null;
		}

		static void Record(string kind, Rect position, string text, Texture image)
		{
			Drawn.Add(new GuiDraw { Kind = kind, Position = position, Text = text, Image = image, Color = color, Depth = depth, Matrix = matrix });
		}

		public static void Label(Rect position, string text, GUIStyle style) => Record("Label", position, text, null);

		public static void Box(Rect position, string text, GUIStyle style) => Record("Box", position, text, null);

		public static void DrawTexture(Rect position, Texture image) => Record("Texture", position, null, image);

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => Record("Texture", position, null, image);

		/// <summary>Nothing clicks GUI buttons in the stand-in: the button is recorded and reports no click.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("Button", position, text, null);
			return false;
		}
	}

	[System.Serializable]
	public sealed class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	[System.Serializable]
	public sealed class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
	}

	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle[] customStyles = new GUIStyle[0];

		/// <summary>The custom style of that name; a blank style when the skin has none.</summary>
		public GUIStyle GetStyle(string styleName)
		{
			foreach (GUIStyle s in customStyles)
			{
				if (s != null && s.name == styleName) return s;
			}
			return new GUIStyle { name = styleName };
		}
	}
}
