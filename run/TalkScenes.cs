// The start's scenes for J18-J21 Mr Handy, talk, camera, music: only the objects and inspector values their scripts read.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterTalkScenes()
	{
	}
}
