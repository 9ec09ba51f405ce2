// Stand-in for Unity's Material and Shader: a material keeps its colour, shader and render queue; nothing is shaded.
namespace UnityEngine
{
	public sealed class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
		public int renderQueue = 2000;

		/// <summary>Materials come from Resources, the host or a renderer's own copy: the game never builds one.</summary>
		internal Material() { }
	}

	public sealed class Shader : Object
	{
		internal Shader() { }
	}
}
