// The start's scenes for J22-J26 fight, enemies, defeat, tutorials, hazards: only the objects and inspector values their scripts read.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterCombatScenes()
	{
	}
}
