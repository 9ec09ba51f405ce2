// Stand-in for Unity's Animator: the game only uses its static StringToHash, to key GUI draw requests by name.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		/// <summary>A stable 32-bit hash of the name (FNV-1a).</summary>
		public static int StringToHash(string name)
		{
			unchecked
			{
				uint h = 2166136261;
				foreach (char c in name)
				{
					h = (h ^ c) * 16777619;
				}
				return (int)h;
			}
		}
	}
}
