// Stand-in for Unity's uGUI components (UnityEngine.UI Text and Image) and the UI namespaces the game only imports
// (UnityEngine.Events, UnityEngine.EventSystems): the components keep what they are given; nothing is drawn.
namespace UnityEngine.UI
{
	/// <summary>A uGUI text; in the engine it is a MonoBehaviour (through Graphic), so it is one here.</summary>
	public class Text : MonoBehaviour
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize = 14;
	}

	/// <summary>A uGUI image; in the engine it is a MonoBehaviour (through Graphic), so it is one here.</summary>
	public class Image : MonoBehaviour
	{
		public Color color = Color.white;
		public float fillAmount = 1f;
	}
}

namespace UnityEngine.Events
{
	/// <summary>Placeholder: the game imports UnityEngine.Events (MrShadowManagerScr) but names nothing in it.</summary>
	internal static class NamespaceMarker
	{
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>Placeholder: the game imports UnityEngine.EventSystems (GrayKidFightScript) but names nothing in it.</summary>
	internal static class NamespaceMarker
	{
	}
}
