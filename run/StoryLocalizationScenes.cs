// J41 the localization tools: "Text Ripper" holds the ripper that, kept across loads, commits the dialogs of every
// object of each scene entered into text assets (stubs/UnityEditor keeps them as files under the working directory).
using System.IO;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string TextRipper = "Text Ripper";

	static void RegisterLocalizationScenes()
	{
		Host.RegisterScene(TextRipper, BuildTextRipper);
		Watches.Add(() => Object.FindObjectOfType<TextRipperObjtScr>() is TextRipperObjtScr r && r.Done ? "ripped " + r.CurrentScene + ": "
			+ string.Join(", ", Directory.GetFiles("Assets/Language Objects/Original English/" + r.CurrentScene).Select(Path.GetFileNameWithoutExtension).OrderBy(n => n)) : null);
	}

	/// <summary>A room with the ripper: it waits 10 frames after each load, then commits an object a frame.</summary>
	static void BuildTextRipper()
	{
		Room(new Vector3(0, 1, 0));
		var ripper = Obj("Text Ripper").AddComponent<TextRipperObjtScr>();
		ripper.Ripping = true;
		ripper.HoldFrames = 10;
	}
}
