// The start's scenes for J27-J31 Moth Queen, Gray Kid, the Gregorys, Salserissimo, Mr Stitches: only the objects and inspector values their scripts read.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterBossScenes()
	{
	}
}
