// Stand-in for Unity's ScriptableObject: the base of data assets (the game's dialog holders, GUISkin).
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
	}
}
