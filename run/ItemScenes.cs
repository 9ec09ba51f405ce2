// The start's scenes for J14-J17 inventory, pickups, HUD potion, card, journal, map: only the objects and inspector values their scripts read.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterItemScenes()
	{
	}
}
