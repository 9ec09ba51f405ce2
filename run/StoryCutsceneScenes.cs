// J40 cutscenes and endings: the end of the demo ("End Demo Scene", the scene Explore_Movement names for it) with its
// credits, and the cutscenes, each in a scene of its own; only the objects and inspector values their scripts read.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string EndDemo = "End Demo Scene", FactoryDoor = "Factory First Door", FactoryLights = "Factory Lights", Flood = "Flood", FloodedTree = "Flooded Forest Tree", Epilogue = "Epilogue", Finale = "Finale", Speech = "Speech", EndsHallway = "The Ends Hallway", VolcanoTop = "Volcano Top";

	static void RegisterCutsceneScenes()
	{
		Host.RegisterScene(EndDemo, BuildEndDemo);
		Watches.Add(() => Object.FindObjectOfType<EndDemoScr>() is EndDemoScr e ? "end demo " + e.CurrState + ", credits " + e.DemoCreditsScr.CurrState : null);
		Host.RegisterScene(FactoryDoor, BuildFactoryDoor);
		Watches.Add(() => Object.FindObjectOfType<FactoryFirstDoorCutsceneManager>() is FactoryFirstDoorCutsceneManager f ? "factory door cutscene " + f.CurrState : null);
		Watches.Add(() => GameObject.Find("Lab Door")?.GetComponent<LabDoorsScr>() is LabDoorsScr d ? "lab door " + d.CurrDoorState + (d.Bulb.color == d.GreenColor ? ", green" : ", red") : null);
		Host.RegisterScene(FactoryLights, BuildFactoryLights);
		Watches.Add(() => Object.FindObjectOfType<FactoryLightsFailScr>() is FactoryLightsFailScr l ? "factory lights " + l.CurrState + (l.RedLight.activeSelf ? ", red light" : ", normal light") : null);
		Host.RegisterScene(Flood, BuildFlood);
		Watches.Add(() => Object.FindObjectOfType<FloodManagerScr>() is FloodManagerScr f ? "flood " + f.CurrState + (f.TheTims.activeSelf ? ", the Tims in" : "") : null);
		Host.RegisterScene(FloodedTree, BuildFloodedTree);
		Watches.Add(() => Object.FindObjectOfType<FloodedTreeTalkPromptScr>() is FloodedTreeTalkPromptScr t ? "flooded tree talk " + t.CurrState : null);
		Host.RegisterScene(Epilogue, BuildEpilogue);
		Host.RegisterScene(Finale, () => MainCamera());
		Watches.Add(() => Object.FindObjectOfType<EpilogueManagerScr>() is EpilogueManagerScr e ? "epilogue " + e.CurrState + ", paper " + e.TextManagerScr.CurrState + (e.TextManagerScr.CurrState == EpilogueTextManagerScr.Staters.DoneWritting ? " \"" + e.TextManagerScr.BodyText.text.Trim().Replace("\n", " / ") + "\"" : "") + ", pictures " + e.Pictures.Count(p => p.activeSelf) + ", credits " + e.CreditsRiserScr.CurrState : null);
		Host.RegisterScene(Speech, BuildSpeech);
		Watches.Add(() => Object.FindObjectOfType<SpeechTalkingScr>() is SpeechTalkingScr t ? "speech " + t.CurrState + ", Mr Stitches " + t.StitchesState + (t.MrStitches.activeSelf && t.MrStitches.GetComponent<tk2dSpriteAnimator>().CurrentClip is tk2dSpriteAnimationClip c ? " " + c.name : "") + (t.Manager != null ? ", crowd " + t.Manager.CrowdScr.CurrState : "") + (t.ConfettiParticlers[0].isPlaying ? ", confetti" : "") : null);
		Host.RegisterScene(EndsHallway, BuildEndsHallway);
		Watches.Add(() => Object.FindObjectOfType<EndsHallwayIntroManagerScr>() is EndsHallwayIntroManagerScr h ? "ends hallway " + h.CurrState + ", camera " + h.MainCamer.GetComponent<GlitchCutsceneCameraScr>().CameraFollow + (h.GlitchWall.activeSelf ? ", glitch wall " + h.GlitchWall.GetComponent<FinalGlitchWallScr>().CurrState : "") + ", sign " + Object.FindObjectOfType<EndsHallwayDecorCompositeScr>().CurrState : null);
		Host.RegisterScene(VolcanoTop, BuildVolcanoTop);
		Watches.Add(() => Object.FindObjectOfType<VolcanoTopCutsceneManager>() is VolcanoTopCutsceneManager v ? "volcano top " + v.CurrState + ", special billboard " + (v.SpecialBillboard.GetComponent<Collider>().enabled ? "open" : "shut") : null);
		RegisterCutscene2Scenes();
	}

	/// <summary>A cutscene's dialog bubble (switched off until the cutscene turns it on).</summary>
	static DialogScript Bubble(string name, GameObject parent = null)
	{
		GameObject go = Obj(name, null, default, parent);
		go.AddComponent<AudioSource>();
		DialogScript talk = Talker(go);
		talk.BounceTime = 0.3f;
		return talk;
	}

	/// <summary>One talk of a cutscene: each line "Speaker: words".</summary>
	static DialogPrefChooserScript Lines(params string[] lines)
	{
		var talk = new DialogPrefChooserScript();
		foreach (string line in lines)
		{
			int colon = line.IndexOf(": ");
			talk.Dialogs.Add(new DialogBuilder { Name = line.Substring(0, colon), Line1 = line.Substring(colon + 2) });
		}
		return talk;
	}

	static List<StringsBuilder> Names(params string[] clips) => clips.Select(c => new StringsBuilder(c, c)).ToList();

	static Character_Follow Follower => GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();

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
		MusicBox();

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
		roll.ObjtsScr = CreditRows(credits, -14, 3, 3);
		end.DemoCreditsScr = roll;
	}

	/// <summary>
	/// The factory's first door: walking right into the trigger, the player lands and talks with the grey kid; Tim walks
	/// in during the talk, works the console, talks, and the door opens; Tim leaves and fades, the grey kid talks,
	/// walks through and fades, the door closes, and once the closing ends the door is powered (pref FactoryFirstDoor)
	/// and the cutscene marked seen (FactoryFirstDoorCutscene).
	/// </summary>
	static void BuildFactoryDoor()
	{
		Room(new Vector3(0, 1, 0));
		GameObject go = Obj("Factory First Door Cutscene", null, new Vector3(3, 1, 0));
		Box(go, new Vector3(1, 2, 2), true);
		var cut = go.AddComponent<FactoryFirstDoorCutsceneManager>();
		cut.CutscenePref = new PrefsBuilderScript("FactoryFirstDoorCutscene", 1);
		cut.Anims = Names("Grey Idle", "Tim Idle", "Tim Walk", "Door Opening", "Grey Walk", "Door Closing");
		cut.GrayKid = Obj("Grey Kid", null, new Vector3(5, 0.5f, 0));
		Animated(cut.GrayKid, Library(new[] { "Grey Idle", "Grey Walk" }, tk2dSpriteAnimationClip.WrapMode.Loop));
		cut.Timothy = Obj("The Tims", null, new Vector3(-6, 0.5f, 0));
		Animated(cut.Timothy, Library(new[] { "Tim Idle", "Tim Walk" }, tk2dSpriteAnimationClip.WrapMode.Loop));
		cut.Timothy.AddComponent<TheTimsAnimsScr>().enabled = false;
		cut.Timothy.SetActive(false);
		cut.DoorObjt = Obj("Lab Door", null, new Vector3(10, 1, 0));
		Box(cut.DoorObjt, new Vector3(2, 2, 2), true);
		var door = cut.DoorObjt.AddComponent<LabDoorsScr>();
		door.Anims = Names("Door Closed", "Door Open Up", "Door Open", "Door Close Down");
		Animated(cut.DoorObjt, Library(door.Anims.Select(a => a.Text).Concat(new[] { "Door Opening", "Door Closing" }), tk2dSpriteAnimationClip.WrapMode.Once));
		door.Bulb = Obj("Bulb", null, new Vector3(10, 2.5f, 0), cut.DoorObjt).AddComponent<tk2dSprite>();
		door.RedColor = new Color(1, 0, 0, 1);
		door.GreenColor = new Color(0, 1, 0, 1);
		door.DoorPref = "FactoryFirstDoor";
		door.OpeningSound = door.ClosingSound = Silence;
		cut.CameraMan = Follower;
		cut.DialogObjt = Bubble("Factory Door Talk").gameObject;
		cut.Timothy.GetComponent<TheTimsAnimsScr>().Dialogger = cut.DialogObjt.GetComponent<DialogScript>();
		cut.Timothy.GetComponent<TheTimsAnimsScr>().TimNames = new[] { "Tim" };
		cut.Timothy.GetComponent<TheTimsAnimsScr>().TimboldtNames = new[] { "Timbolt" };
		cut.AnchorObjt = Obj("Camera Anchor");
		// [3] [4] the cutscene camera's distance and height; Tim comes in at line [7], walks to the console at x [8]
		// at [9] a second, works [10] s, leaves to x [11]; fades [12] alpha a second; the grey kid leaves to x [13] at [14]
		cut.Values = Vals(0, 0, 0, 6, 1, 0, 0, 1, 8, 4, 1, 12, 2, 12, 3);
		cut.Dialogs = new List<DialogPrefChooserScript>
		{
			Lines("Grey Kid: Locked.", "Grey Kid: Tim!"),
			Lines("Tim: Power on.", "Timbolt: Go!"),
			Lines("Grey Kid: Follow me."),
			Lines("Masked Kid: Wait!"),
		};
		cut.Sound = Clips(4);
	}

	/// <summary>
	/// The factory's lights fail: walking into the trigger, the player lands, a white flash, the normal light and the
	/// roof lights go out and the red light comes on; a talk in the red light, the lights come back, a second talk, and
	/// the cutscene is marked seen (pref FactoryLightsCutscene).
	/// </summary>
	static void BuildFactoryLights()
	{
		Room(new Vector3(0, 1, 0));
		GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().WhiteFlashFab = Fab("White Flash");
		GameObject go = Obj("Factory Lights Cutscene", null, new Vector3(3, 1, 0));
		Box(go, new Vector3(1, 2, 2), true);
		var cut = go.AddComponent<FactoryLightsFailScr>();
		cut.CutScenePref = new PrefsBuilderScript("FactoryLightsCutscene", 1);
		cut.NormalLight = Obj("Normal Light");
		cut.NormalLight.AddComponent<Light>();
		cut.RedLight = Obj("Red Light");
		cut.RedLight.AddComponent<Light>();
		cut.RedLight.SetActive(false);
		cut.RoofLights = new[] { Obj("Roof Light 1"), Obj("Roof Light 2") };
		cut.DialogObjt = Bubble("Anonymous Talk").gameObject;
		// [3] s of red light before the first talk, [4] s after it until the lights return, [5] s more to the second
		cut.Values = Vals(0, 0, 0, 1, 1, 0.5f);
		cut.Dialogs = new List<DialogPrefChooserScript> { Lines("Voice: Lights out."), Lines("Voice: Back on.") };
		cut.LightFailureSound = cut.LightRestoringSound = Silence;
	}

	/// <summary>
	/// The flood in the bar: talking to the barkeep sets the flood's start pref (BarKegTalk), so the cellar gate goes
	/// and the Tims walk in; walking into the trigger starts their talk (the hose falls at line [HoseFallNumb] and the
	/// keg shakes); then the keg bursts, the beer rises over the screen tossing the player, the screen fades, the
	/// flood's prefs are set (TakenByGhost among them) and the flooded tree loads.
	/// </summary>
	static void BuildFlood()
	{
		Room(new Vector3(-4, 1, 0));
		MusicBox();
		GameObject keeper = Obj("Barkeep", null, new Vector3(-6, 0.5f, 0));
		Box(keeper, new Vector3(2, 1, 2), true);
		keeper.AddComponent<AudioSource>();
		Talker(keeper).BounceTime = 0.3f;
		var chat = keeper.AddComponent<NpcConversationScript>();
		chat.TalkIcon = Obj("Talk Icon", null, new Vector3(-6, 1.5f, 0), keeper);
		DialogPrefChooserScript said = Lines("Barkeep: Mind the keg.");
		said.Dialog = "BarkeepDialog1";
		said.SetsPref = true;
		said.PrefToSet = "BarKegTalk";
		said.PrefValue = 1;
		chat.DialogsArray.Add(said);

		GameObject go = Obj("Flood Manager", null, new Vector3(2, 1, 0));
		Box(go, new Vector3(1, 2, 2), true);
		go.AddComponent<AudioSource>();
		DialogScript talk = Talker(go);
		talk.BounceTime = 0.3f;
		talk.Dialogs = Lines("Tim: Nice keg.", "Timbolt: Pull the hose!", "Tim: No!").Dialogs;
		var flood = go.AddComponent<FloodManagerScr>();
		flood.StartPref = "BarKegTalk";
		flood.CellarGate = Obj("Cellar Gate", null, new Vector3(8, 1, 0)).AddComponent<TriggerGatesScript>();
		flood.ConvAnchor = Obj("Conversation Anchor", null, new Vector3(4, 1, 0));
		flood.TheTims = Obj("The Tims", null, new Vector3(9, 0.5f, 0));
		Animated(flood.TheTims, Library(new[] { "Tim Tim Idle", "Tim Timbolt Idle" }, tk2dSpriteAnimationClip.WrapMode.Loop));
		flood.TheTims.SetActive(false);
		flood.TimMovingVal = 0.5f;
		flood.TheKeg = Obj("Keg", null, new Vector3(6, 1, 0));
		Animated(flood.TheKeg, Library(new[] { "Broken Keg" }, tk2dSpriteAnimationClip.WrapMode.Once));
		flood.TheHose = Obj("Hose", null, new Vector3(6, 3, 0));
		flood.TheHose.AddComponent<Rigidbody>().useGravity = false;
		Box(flood.TheHose, new Vector3(0.2f, 1, 0.2f), false);
		flood.HoseFallNumb = 1;
		flood.KegShakeCurv = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		flood.TheBeer = Obj("Beer");
		flood.TheBeer.SetActive(false);
		flood.SurfaceSprits = new[] { Blank, Blank, Blank, Blank };
		flood.BeerTile = flood.Filter = Blank;
		flood.Disabers = new[] { Obj("Bar Stools") };
		flood.TossVect = new Vector3(0.5f, 1, 0);
		flood.NextScene = FloodedTree;
		flood.ShakeSource = flood.ExploSource = flood.GushSource = go.GetComponent<AudioSource>();
		flood.ShakeSound = flood.ExploSound = flood.GushSound = Silence;
		GameObject bar = Obj("Bar Music", null, new Vector3(0, 5, 0));
		Box(bar, new Vector3(60, 12, 4), true);
		bar.AddComponent<AudioSource>();
		flood.BarMusic = bar.AddComponent<AreaRelativeSfxVolScr>();
		flood.BarMusic.SourceObjt = bar;
		flood.BarMusic.LerpSpeed = 1;
		flood.BarMusic.TyperOf = AreaRelativeSfxVolScr.Typers.NormalMaker;
		// [0] GUI depth, [1] the beer's left, [5] [6] [7] the surface tiles' offset, step and drop, [8] [9] their size,
		// [10] how many; [11] s a surface frame, [12] px the beer rises a frame, [13] the toss speed, [14] fade alpha a
		// frame; [17] [18] the keg's shake in x and y over [19] s; the Tims stop at x [22] at [23] a second; [24] the
		// keg's offset
		flood.FloatVals = Vals(0, 0, 0, 0, 0, 0, 128, -40, 128, 64, 16, 0.2f, 20, 1, 0.05f, 0, 0, 0.1f, 0.05f, 0.5f, 0, 0, 5, 2, 0);
	}

	/// <summary>
	/// Where the flood leaves the player: TakenByGhost makes the spawner lay the player face down at PlantingSpawn; once
	/// the player is up again (the jump button, four times) the talk runs and clears FloodedTreeTalk.
	/// </summary>
	static void BuildFloodedTree()
	{
		Room(new Vector3(0, 1, 0)).PlantingSpawn = new Vector3(-2, 0.5f, 0);
		var prompt = Obj("Flooded Tree Talk").AddComponent<FloodedTreeTalkPromptScr>();
		prompt.AblingPref = "FloodedTreeTalk";
		prompt.DialogObjt = Bubble("Tree Talk").gameObject;
		prompt.Dialogs.Add(Lines("Masked Kid: Ugh.", "Masked Kid: Where am I?"));
		prompt.ToEnable = new GameObject[0];
	}

	/// <summary>The credit rows that rise from below the screen, fade and go.</summary>
	static CreditsObjtsManagerScr[] CreditRows(GameObject parent, float y, float targetY, float speed)
	{
		string[] lines = { "Design", "Programming", "Art", "Music" };
		return lines.Select((line, i) =>
		{
			var item = Obj("Credits " + line, null, new Vector3(0, y - i, 0), parent).AddComponent<CreditsObjtsManagerScr>();
			item.Texters = new[] { Clear(line + " Text", line, item.gameObject) };
			item.Spritters = new tk2dSprite[0];
			item.Speed = speed;
			item.TargetY = targetY;
			item.AlphaLerpSpeed = 0.2f;
			item.AlphaZeroOffset = 0.05f;
			return item;
		}).ToArray();
	}

	/// <summary>
	/// The epilogue: after a wait the paper slides in and each item's entries are typed on it; each finished item throws
	/// in a picture; the credits rise meanwhile (CreditsSceneScr fades its filter out, sets the music going and waits for
	/// the rows); once the last entry and the credits are done the camera zooms into the last picture, the screen fades
	/// and "Finale" loads. Nothing to press: it plays by itself.
	/// </summary>
	static void BuildEpilogue()
	{
		GameObject cam = MainCamera();
		cam.GetComponent<Camera>().orthographicSize = 5;
		MusicBoxScript music = MusicBox();
		GameObject go = Obj("Epilogue Manager");
		var epilogue = go.AddComponent<EpilogueManagerScr>();
		epilogue.CameraObjt = cam;
		epilogue.MuscBox = music;
		epilogue.EndsAmbience = Silence;
		epilogue.Filter = Blank;
		epilogue.GuiColor = new Color(0, 0, 0, 0);
		// [2] s before the paper, [3] s of zoom to orthographic size [4], [6] above the picture's centre, [7] fade a second
		epilogue.Values = Vals(0, 0, 1, 1, 2, 0, 0.5f, 2);
		epilogue.Sounds = Clips(1);

		var paper = Obj("Paper", null, default, go).AddComponent<EpilogueTextManagerScr>();
		paper.TitleText = Clear("Title", "", paper.gameObject);
		paper.BodyText = Clear("Body", "", paper.gameObject);
		paper.LettersTime = 0.02f;
		paper.HiddenPos = new Vector3(0, -10, 0);
		paper.PaperTime = 0.5f;
		EpilogueTextBuilderInsideScr Entry(params string[] lines) => new EpilogueTextBuilderInsideScr { AfterDialogTime = 0.5f, Liners = lines.ToList(), Doners = lines.Select(_ => false).ToList() };
		paper.TextBuilder.Add(new EpilogueTextBuilderScr { Titler = "The Castle", Liners = { Entry("The castle slept.", "The kid went home."), Entry("Tim fixed the door.") } });
		paper.TextBuilder.Add(new EpilogueTextBuilderScr { Titler = "The Kid", Liners = { Entry("And that was all.") } });
		epilogue.TextManagerScr = paper;

		epilogue.Pictures = new[] { "Picture Castle", "Picture Kid" }.Select((name, i) =>
		{
			GameObject pic = Obj(name, null, default, go);
			pic.AddComponent<tk2dSprite>();
			var thrown = pic.AddComponent<EpiloguePictureScr>();
			thrown.CorePosition = new Vector3(3 * i - 1.5f, 0, 0);
			thrown.OffsetX = thrown.OffsetY = 0.5f;
			thrown.OffScreenOffsetX = 3;
			thrown.OffScreenMinOffsetY = 8;
			thrown.OffScreenMaxOffsetY = 10;
			thrown.MinFinalRot = -10;
			thrown.MaxFinalRot = 10;
			thrown.MinRotOffset = 5;
			thrown.MaxRotOffset = 15;
			thrown.SettingRottFract = 0.5f;
			thrown.AriveTime = 0.5f;
			thrown.SettingTime = 0.3f;
			pic.SetActive(false);
			return pic;
		}).ToArray();

		GameObject credits = Obj("Credits", null, new Vector3(0, -14, 0));
		credits.AddComponent<AudioSource>();
		var riser = credits.AddComponent<CreditsSceneScr>();
		riser.Filter = Blank;
		riser.GuiColorer = Color.black;
		// [0] s before the music goes on, [2] the filter's fade a frame
		riser.FloatVals = Vals(0.5f, 0, 0.05f);
		riser.AuClips = Clips(1);
		riser.OurNames = new TextMesh[0];
		var roll = Obj("Credit Rows", null, new Vector3(0, -14, 0), credits).AddComponent<DemoCreditsManagerScr>();
		roll.ManagertScr = riser;
		roll.Continue = ClearSprite("Continue", credits).GetComponent<tk2dSprite>();
		roll.LerpSpeed = 0.1f;
		roll.ObjtsScr = CreditRows(credits, -14, 3, 3);
		riser.DemoCreditsScr = roll;
		epilogue.CreditsRiserScr = riser;
	}

	/// <summary>
	/// Mr Stitches' speech: it boots as the scene starts (the inspector's Booting), hands its lines to the manager's
	/// dialog, cheers the crowd overlay at line [2], throws confetti at the end of line [1], plays his clip per line, and
	/// at line [3] the screen whites out, he is gone and it clears; when the talk ends the speech switches itself off.
	/// </summary>
	static void BuildSpeech()
	{
		Room(new Vector3(0, 1, 0));
		MusicBox();
		GameObject go = Obj("Speech Manager", null, new Vector3(4, 2, 0));
		go.AddComponent<AudioSource>();
		var manager = go.AddComponent<SpeechManagerScr>();
		manager.Dialogger = Talker(go);
		manager.Dialogger.BounceTime = 0.3f;
		GameObject crowd = Obj("Crowd", null, default, go);
		manager.CrowdScr = crowd.AddComponent<CameraCrowdScr>();
		manager.CrowdScr.Audience = new List<IconAndRectBuild> { new IconAndRectBuild { Recter = new Rect(0, 0, 80, 120), Texturer = Blank } };
		manager.CrowdScr.Curver = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		// pushed [1] px down, rising [2] px a second; hops [3]-[4] px for [5]-[6] s every [7]-[8] s; alpha to [9] at [10] a
		// second; x [11]-[12], count [13]-[14], size jitter [15] [16], y [17]-[18]; excited hops [21]-[22] px for [19]-[20] s
		// after [23]-[24] s, [25]-[26] times
		manager.CrowdScr.Values = Vals(0, -100, 200, 10, 20, 0.2f, 0.3f, 0.5f, 1, 1, 2, 0, 900, 5, 8, 10, 10, 600, 650, 0.2f, 0.3f, 20, 30, 0.1f, 0.2f, 2, 3);
		GameObject talker = Obj("Speech", null, default, go);
		var speech = talker.AddComponent<SpeechTalkingScr>();
		speech.CurrState = SpeechTalkingScr.Staters.Booting;
		speech.MrStitches = Obj("Mr Stitches", null, new Vector3(4, 0.5f, 0));
		Animated(speech.MrStitches, Library(new[] { "Stitches Talk", "Stitches Arms Up", "Stitches Bow" }, tk2dSpriteAnimationClip.WrapMode.Loop));
		speech.Speech = Lines("Mr Stitches: Welcome!", "Mr Stitches: Cheer!", "Mr Stitches: Louder!", "Mr Stitches: Farewell.").Dialogs;
		speech.AnimsMaker = new List<SpeechAnimsBuilder>
		{
			new SpeechAnimsBuilder { DialogNumber = 0, Anim = "Stitches Talk" },
			new SpeechAnimsBuilder { DialogNumber = 1, Anim = "Stitches Arms Up", When = SpeechAnimsBuilder.DialogPoint.AtEnd },
			new SpeechAnimsBuilder { DialogNumber = 2, Anim = "Stitches Bow" },
		};
		speech.ConfettiParticlers = new[] { Obj("Confetti", null, default, talker).AddComponent<ParticleSystem>() };
		speech.ConfettiDialogActivers.Add(new SpeechBoolBuilderScr { NumberHolder = 1, DetectType = DialogScript.SoundDetectTypes.AtEnd });
		speech.CrowdExciterActivers.Add(new SpeechBoolBuilderScr { NumberHolder = 2, DetectType = DialogScript.SoundDetectTypes.AtStart });
		speech.ConfettiSound = speech.FadingSound = speech.UnFadingSound = Silence;
		speech.Disappears = true;
		speech.DisappearsDialog = 3;
		speech.FadeSpeed = 0.05f;
		speech.Filtert = Blank;
		speech.GuiColorer = new Color(1, 1, 1, 0);
	}

	/// <summary>
	/// The Ends hallway (the scene MusicBoxScript names): the glitch camera stands still while the player is set at the
	/// hallway's start; the puzzle man walks off, the player walks in by itself to below the camera, talks, the glitch
	/// wall grows behind, a last talk, and the cutscene is marked seen (pref EndsHallwayIntro); the camera then follows
	/// the player. Mr Handy is kept off throughout. The sign fades in while the player faces the way it shows.
	/// </summary>
	static void BuildEndsHallway()
	{
		Room(new Vector3(-34.8f, 1, 0));
		// the hallway's floor, under the spot the intro sets the player at (y 0.1), left of the room's floor
		Box(Obj("Hallway Floor", null, new Vector3(-40, -0.9f, 0)), new Vector3(20, 1, 4), false);
		MusicBox();
		GameObject handy = Obj("Mr Handy");
		handy.AddComponent<MrHandyCharacterScript>();
		handy.SetActive(false);
		var handyManager = GameObject.Find("Mr Handy Manager").AddComponent<MrHandyManagerScript>();
		handyManager.MrHandy = handy;
		handyManager.AuClips = Clips(2);
		GameObject cam = GameObject.FindWithTag("MainCamera");
		cam.GetComponent<Character_Follow>().enabled = false;
		cam.transform.position = new Vector3(-31, 1, -10);
		var glitchCam = cam.AddComponent<GlitchCutsceneCameraScr>();
		// [0] s to catch up, [1] turning a frame; the player looked at [3] up, from [4] up and [5] behind
		glitchCam.Values = Vals(0.3f, 0.1f, 0, 0.5f, 1, 10, 10, 0.5f, 1);

		GameObject go = Obj("Ends Hallway Intro");
		var intro = go.AddComponent<EndsHallwayIntroManagerScr>();
		intro.CutScenePref = new PrefsBuilderScript("EndsHallwayIntro", 1);
		intro.MainCamer = cam;
		intro.Puzzleman = Obj("Puzzle Man", null, new Vector3(-30, 0.5f, 0));
		var man = intro.Puzzleman.AddComponent<HallwayPuzzleManScr>();
		man.Anims = Names("Puzzle Man Idle", "Puzzle Man Walk");
		man.WalkSpeed = 4;
		Animated(intro.Puzzleman, Library(man.Anims.Select(a => a.Text), tk2dSpriteAnimationClip.WrapMode.Loop));
		intro.CameraAnchorObjt = Obj("Camera Anchor", null, new Vector3(-31, 1, 0));
		intro.DialogObjt = Bubble("Hallway Talk").gameObject;
		intro.ContactWall = Obj("Contact Wall", null, new Vector3(-37, 1, 0));
		Box(intro.ContactWall, new Vector3(1, 4, 4), false);
		intro.ContactWall.SetActive(false);
		intro.GlitchWall = Obj("Glitch Wall", null, new Vector3(-36, 1, 0));
		intro.GlitchWall.transform.localScale = new Vector3(1, 0.1f, 1);
		var wall = intro.GlitchWall.AddComponent<FinalGlitchWallScr>();
		wall.FinalSizer = new Vector3(1, 4, 1);
		wall.WidthLerpSpeed = wall.HeighLerpSpeed = 5;
		wall.DetectOffset = 0.05f;
		intro.GlitchWall.SetActive(false);
		// [3] s before the puzzle man leaves, who walks to x [4]
		intro.Values = Vals(0, 0, 0, 1, -20);
		intro.Dialogs = new List<DialogPrefChooserScript> { Lines("Masked Kid: Who was that?"), Lines("Masked Kid: No way back.") };

		GameObject sign = Obj("Ends Sign", null, new Vector3(-32, 2, 0));
		var decor = sign.AddComponent<EndsHallwayDecorCompositeScr>();
		decor.TextObjt = Clear("Ends Sign Text", "THE ENDS", sign);
		decor.SpritesAnchor = sign;
		ClearSprite("Ends Sign Arrow", sign);
		decor.AppearRott = Explore_Movement.PlayerRotts.Normal0;
		decor.FadeSpeed = 0.2f;
		decor.SolidAlpha = 0.8f;
		decor.MinCurveTime = 1;
		decor.MaxCurveTime = 2;
		decor.FadeCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 0.5f), new Keyframe(1, 1));
	}

	/// <summary>
	/// The volcano's top: while the sequence pref (VolcanoTopSequence) holds its value 0, the usual billboard is gone and
	/// the elevator switch shut; walking left past the manager on the ground starts its talk, after which the special
	/// billboard (the lava ride's start) opens and the camera countdown is reset. With the pref at any other value the
	/// cutscene and its objects are off and the usual billboard stays.
	/// </summary>
	static void BuildVolcanoTop()
	{
		Room(new Vector3(3, 1, 0));
		GameObject go = Obj("Volcano Top Cutscene", null, new Vector3(1, 1, 0));
		go.AddComponent<AudioSource>();
		DialogScript talk = Talker(go);
		talk.BounceTime = 0.3f;
		talk.Dialogs = Lines("Yanijo: Up here!", "Yanijo: Ride the billboard down.").Dialogs;
		var top = go.AddComponent<VolcanoTopCutsceneManager>();
		top.SequencePref = new PrefsBuilderScript("VolcanoTopSequence", 0);
		top.CutsceneObjtsAnchor = Obj("Cutscene Objects");
		Obj("Yanijo", null, new Vector3(-2, 0.5f, 0), top.CutsceneObjtsAnchor);
		top.ActualBillboard = Obj("Billboard", null, new Vector3(-6, 1, 0));
		top.ActualBillboard.AddComponent<tk2dSprite>();
		top.ElevSwitch = Box(Obj("Elevator Switch", null, new Vector3(6, 0.5f, 0)), new Vector3(1, 1, 2), true);
		top.SpecialBillboard = Obj("Special Billboard", null, new Vector3(-6, 1, 0), top.CutsceneObjtsAnchor);
		top.SpecialBillboard.AddComponent<tk2dSprite>();
		Box(top.SpecialBillboard, new Vector3(2, 2, 2), true).enabled = false;
		var ride = top.SpecialBillboard.AddComponent<VolcanoTopBillboardScr>();
		ride.ActionIcon = Obj("Ride Icon", null, new Vector3(-6, 2.5f, 0), top.SpecialBillboard);
		ride.UsedSprite = "Billboard Used";
		ride.FinalBlocker = Obj("Final Blocker", null, new Vector3(-9, 1, 0));
	}
}
