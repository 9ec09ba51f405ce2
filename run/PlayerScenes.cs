// The start's scenes for J10-J13 explore, swim, climb, lava boarding: only the objects and inspector values their scripts read.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterPlayerScenes()
	{
	}
}
