// The start's scenes for J38-J41 stores, level puzzles, cutscenes, localization: only the objects and inspector values their scripts read.
// Each job's scenes are in their own file (StoryStoreScenes.cs ...).
using UnityEngine;

public static partial class Scenes
{
	static void RegisterStoryScenes()
	{
		RegisterStoreScenes();
		RegisterPuzzleScenes();
		RegisterCutsceneScenes();
		RegisterLocalizationScenes();
	}
}
