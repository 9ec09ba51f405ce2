// The start's scenes for J27-J31 Moth Queen, Gray Kid, the Gregorys, Salserissimo, Mr Stitches: only the objects and inspector values their scripts read.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static void RegisterBossScenes()
	{
		Host.RegisterScene(MothQueen, BuildMothQueen);
		Watches.Add(MothQueenWatch);
		Host.RegisterScene(GrayKid, BuildGrayKid);
		Watches.Add(GrayKidWatch);
		Host.RegisterScene(VaronGregory, BuildVaronGregory);
		Watches.Add(VaronWatch);
		RegisterGregorys2Scenes();
		RegisterSalserissimoScenes();
		Host.RegisterScene(MrStitches, BuildMrStitches);
		Watches.Add(MrStitchesWatch);
		RegisterMrStitches2Scenes();
	}

	/// <summary>An inspector list of values by index.</summary>
	static FloatsBuilder[] BossValues(params float[] values) => values.Select((v, i) => new FloatsBuilder("Value " + i, v)).ToArray();

	/// <summary>
	/// A clip library whose frames show named sprites of one collection: clip "X" of n frames shows "X 1" to "X n", as
	/// the fights that act on a frame's sprite name read them.
	/// </summary>
	static tk2dSpriteAnimation SpriteClips(params (string Name, int Frames, bool Loop)[] clips)
	{
		var sheet = new tk2dSpriteCollectionData();
		sheet.spriteDefinitions = clips.SelectMany(c => Enumerable.Range(1, c.Frames).Select(i => new tk2dSpriteDefinition { name = c.Name + " " + i })).ToArray();
		var lib = new tk2dSpriteAnimation();
		lib.clips = clips.Select(c => new tk2dSpriteAnimationClip
		{
			name = c.Name,
			fps = 10,
			wrapMode = c.Loop ? tk2dSpriteAnimationClip.WrapMode.Loop : tk2dSpriteAnimationClip.WrapMode.Once,
			frames = Enumerable.Range(1, c.Frames).Select(i => new tk2dSpriteAnimationFrame
			{
				spriteCollection = sheet,
				spriteId = Array.FindIndex(sheet.spriteDefinitions, d => d.name == c.Name + " " + i),
			}).ToArray(),
		}).ToArray();
		return lib;
	}

	/// <summary>The scene's music box: its track, the battle and the beat tracks (with the beat detector).</summary>
	static GameObject BossMusicBox()
	{
		GameObject music = Obj("Music Box", "MusicBox");
		music.AddComponent<AudioSource>();
		var box = music.AddComponent<MusicBoxScript>();
		box.BattleSoul = Obj("Battle Soul", null, default, music).AddComponent<AudioSource>();
		box.BeatSoul = Obj("Beat Soul", "BeatBox", default, music).AddComponent<AudioSource>();
		box.BeatSoul.gameObject.AddComponent<SpectrumDetektor>();
		return music;
	}

	/// <summary>A door (joystick button 2 in front of it) to the given scene.</summary>
	static EnterableDoorScript BossDoor(string name, Vector3 position, string scene, GameObject parent = null)
	{
		GameObject go = Obj(name, null, position, parent);
		Box(go, new Vector3(1.5f, 2, 2), true);
		go.AddComponent<AudioSource>();
		var door = go.AddComponent<EnterableDoorScript>();
		door.LoadScene = scene;
		door.PrefOnUse = new PrefsBuilderScript("", 0);
		door.ActionIcon = Obj(name + " Icon", null, position + Vector3.up * 1.5f, go);
		door.DoorSprites = new string[0];
		door.TransistingObjects = new GameObject[0];
		door.Filter = Blank;
		return door;
	}
}
