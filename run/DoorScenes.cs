// The start's scenes for J6 doors and elevators: only the objects and inspector values their scripts read.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterDoorScenes()
	{
	}
}
