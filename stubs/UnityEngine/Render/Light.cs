// Stand-in for Unity's Light and Flare: a light keeps its colour, intensity and flare; nothing is lit.
namespace UnityEngine
{
	public sealed class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
		public Flare flare;
	}

	public sealed class Flare : Object
	{
		internal Flare() { }
	}
}
