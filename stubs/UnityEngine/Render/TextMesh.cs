// Stand-in for Unity's TextMesh: keeps the text and colour it is given; nothing is drawn.
namespace UnityEngine
{
	public sealed class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
}
