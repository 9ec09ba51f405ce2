// Stand-in for Unity's textures (Texture, Texture2D): an image asset that keeps no pixels.
namespace UnityEngine
{
	public class Texture : Object
	{
		internal Texture() { }
	}

	/// <summary>Textures come from Resources (or the host); a missing one is a blank 1x1 white placeholder.</summary>
	public sealed class Texture2D : Texture
	{
		internal Texture2D() { }
	}
}
