// The start's scenes for J32-J37 The Ends, T-Bur, El Duro, skating, race, arena: only the objects and inspector values their scripts read.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterSetPieceScenes()
	{
	}
}
