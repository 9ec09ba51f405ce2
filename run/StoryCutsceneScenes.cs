// J40 cutscenes and endings: the end of the demo ("End Demo Scene", the scene Explore_Movement names for it) with its
// credits; only the objects and inspector values their scripts read.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string EndDemo = "End Demo Scene";

	static void RegisterCutsceneScenes()
	{
		Host.RegisterScene(EndDemo, BuildEndDemo);
		Watches.Add(() => Object.FindObjectOfType<EndDemoScr>() is EndDemoScr e ? "end demo " + e.CurrState + ", credits " + e.DemoCreditsScr.CurrState : null);
	}

	/// <summary>A TextMesh (with its renderer) that starts clear.</summary>
	static TextMesh Clear(string name, string text, GameObject parent)
	{
		GameObject go = Obj(name, null, default, parent);
		go.AddComponent<MeshRenderer>();
		var mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		mesh.color = new Color(1, 1, 1, 0);
		return mesh;
	}

	static GameObject ClearSprite(string name, GameObject parent)
	{
		GameObject go = Obj(name, null, default, parent);
		go.AddComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		return go;
	}

	/// <summary>
	/// The end of the demo: after a second Mr Stitches walks in and talks, the credits rise (the interact button skips
	/// them), the store and crowdfunding panels and the thank-you fade in, and Escape fades back to the main menu.
	/// </summary>
	static void BuildEndDemo()
	{
		Room(new Vector3(0, 1, 0));
		GameObject music = Obj("Music Box", "MusicBox");
		music.AddComponent<AudioSource>();
		var box = music.AddComponent<MusicBoxScript>();
		box.BattleSoul = music.AddComponent<AudioSource>();
		GameObject beat = Obj("Beat", "BeatBox", default, music);
		box.BeatSoul = beat.AddComponent<AudioSource>();
		beat.AddComponent<SpectrumDetektor>();
		box.DualSoul = music.AddComponent<AudioSource>();
		box.DualBattleSoul = music.AddComponent<AudioSource>();

		GameObject go = Obj("End Demo Manager", null, new Vector3(2, 1, 0));
		go.AddComponent<AudioSource>();
		DialogScript talk = Talker(go);
		talk.BounceTime = 0.3f;
		talk.Dialogs.Add(new DialogBuilder { Name = "Mr Stitches", Line1 = "That's all for now, kid." });
		talk.Dialogs.Add(new DialogBuilder { Name = "Mr Stitches", Line1 = "See you in the full game." });
		var end = go.AddComponent<EndDemoScr>();
		end.Stitches = Obj("Mr Stitches", null, new Vector3(-6, 0.5f, 0));
		end.StitchesPos = new Vector3(-2, 0.5f, 0);
		end.GreenLightObjt = ClearSprite("Store Panel", go);
		end.GreenInputObjt = ClearSprite("Store Button", go);
		end.KickerObjt = ClearSprite("Crowdfunding Panel", go);
		end.KickerInputObjt = ClearSprite("Crowdfunding Button", go);
		end.PressEndObjt = ClearSprite("Press Escape", go);
		end.TankYou = Clear("Thank You", "Thank you for playing!", go);
		end.ArmyText = Clear("Army Text", "Wishlist the game", go);
		end.ArmyText2 = Clear("Army Text 2", "on the store", go);
		end.MinionText = Clear("Minion Text", "Back the game", go);
		end.MinionText2 = Clear("Minion Text 2", "and become a minion", go);
		end.OurNames = new[] { Clear("Our Names", "The team", go) };
		end.AuClips = Clips(1);
		// [0] seconds before Mr Stitches walks in, [1] his speed, [2] alpha step a frame
		end.FloatVals = new[] { 1f, 4f, 0.05f }.Select((v, i) => new FloatsBuilder("Val " + i, v)).ToList();
		end.Filter = Blank;
		end.GuiColorer = Color.black;

		GameObject credits = Obj("Demo Credits", null, new Vector3(0, -14, 0));
		var roll = credits.AddComponent<DemoCreditsManagerScr>();
		roll.ManagerScr = end;
		roll.Continue = ClearSprite("Skip Prompt", credits).GetComponent<tk2dSprite>();
		roll.LerpSpeed = 0.1f;
		string[] lines = { "Design", "Programming", "Art", "Music" };
		roll.ObjtsScr = lines.Select((line, i) =>
		{
			var item = Obj("Credits " + line, null, new Vector3(0, -14 - i, 0), credits).AddComponent<CreditsObjtsManagerScr>();
			item.Texters = new[] { Clear(line + " Text", line, item.gameObject) };
			item.Spritters = new tk2dSprite[0];
			item.Speed = 3;
			item.TargetY = 3;
			item.AlphaLerpSpeed = 0.2f;
			item.AlphaZeroOffset = 0.05f;
			return item;
		}).ToArray();
		end.DemoCreditsScr = roll;
	}
}
