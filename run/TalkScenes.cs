// The start's scenes for J18-J21 Mr Handy, talk, camera, music: only the objects and inspector values their scripts read.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string HandyRoom = "Mr Handy Room", CameraRoom = "Camera Room", MusicRoom = "Music Room", JukeboxRoom = "Jukebox Room",
		TalkRoom = "Talk Room", Shrine = "Bella's Shrine";

	static void RegisterTalkScenes()
	{
		Host.RegisterScene(HandyRoom, BuildHandyRoom);
		Host.RegisterScene(CameraRoom, BuildCameraRoom);
		Host.RegisterScene(MusicRoom, BuildMusicRoom);
		Host.RegisterScene(JukeboxRoom, BuildJukeboxRoom);
		Host.RegisterScene(TalkRoom, BuildTalkRoom);
		Host.RegisterScene(Shrine, BuildShrine);
		Watches.Add(() =>
		{
			GameObject man = GameObject.Find("Mr Handy Manager");
			MrHandyManagerScript handy = man != null ? man.GetComponent<MrHandyManagerScript>() : null;
			if (handy == null || handy.HandyManScript == null) return null;
			MrHandyCharacterScript hand = handy.HandyManScript;
			GuiDraw gauge = Host.Drawn.FirstOrDefault(d => d.Kind == "Texture" && d.Position.height == 20);
			return "Mr Handy " + (handy.MrHandy.activeSelf ? "on, " + hand.CurrHandyState + (hand.Consuming ? " in the dark" : "") : "off")
				+ ", candle " + hand.CandleLifeTime + "/" + hand.MaxCandleLife
				+ (gauge != null && gauge.Color.a > 0 ? ", gauge " + gauge.Position.width.ToString("0") + "/200" : "");
		});
		Watches.Add(() =>
		{
			GameObject chased = GameObject.Find("Chase Mr Handy");
			if (chased == null) return null;
			var hand = chased.GetComponent<MrHandyCharacterScript>();
			return "chased Mr Handy at x " + Mathf.Round(chased.transform.position.x) + (hand.RunningAway ? ", fleeing to x " + Mathf.Round(hand.LittinVector.x) : ", waiting");
		});
		Watches.Add(CameraWatch);
		Watches.Add(MusicWatch);
		Watches.Add(() =>
		{
			GameObject reminder = GameObject.Find("Elizabeth Reminder");
			return reminder == null ? null : "Elizabeth's reminder " + reminder.GetComponent<ElizabethReminderScr>().CurrState;
		});
		Watches.Add(() =>
		{
			DialogScript talking = Object.FindObjectsOfType<DialogScript>().FirstOrDefault(d => d.enabled);
			return talking == null ? null : talking.name + " talks, a letter every " + talking.LettersTime + " s";
		});
	}

	static Vector3 CameraLast;
	static string CameraSettled;

	/// <summary>
	/// The follow camera: its mode, zoom, height and limits as they change, and where it comes to rest (in tenths),
	/// with the sky that follows it; not each frame of its easing.
	/// </summary>
	static string CameraWatch()
	{
		GameObject cam = GameObject.FindWithTag("MainCamera");
		var follow = cam != null ? cam.GetComponent<Character_Follow>() : null;
		if (follow == null || Application.loadedLevelName != CameraRoom) return CameraSettled = null;
		Vector3 p = cam.transform.position;
		if ((p - CameraLast).sqrMagnitude < 1e-6f)
		{
			GameObject sky = GameObject.Find("Sky");
			CameraSettled = string.Format(System.Globalization.CultureInfo.InvariantCulture, "camera rests at ({0:0.0}, {1:0.0}) size {2:0.0}, sky at x {3:0.0}",
				p.x, p.y, cam.GetComponent<Camera>().orthographicSize, sky.transform.position.x);
		}
		CameraLast = p;
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "camera {0}{1}, zoom {2}, height {3:0}, limits x {4}..{5} y {6}..{7}{8}; {9}",
			follow.CurrentStates, follow.CurrentStates == Character_Follow.CameraStates.FollowingOther && follow.OtherToFollow != null ? " " + follow.OtherToFollow.name : "",
			follow.Explore_Distance, (int)Mathf.Round(follow.Heigh_for_Explore), follow.MinX, follow.MaxX, follow.MinY, follow.MaxY, Time.time < follow.MaxTime ? ", shaking" : "", CameraSettled ?? "moving");
	}

	static string MusicHeard, MusicLast;

	/// <summary>
	/// The music box: its scene type, what it plays and at what volume and pitch (main and battle track), printed once
	/// the volumes have eased to where they go; the album's page and selection while it is open.
	/// </summary>
	static string MusicWatch()
	{
		GameObject go = GameObject.FindWithTag("MusicBox");
		var box = go != null ? go.GetComponent<MusicBoxScript>() : null;
		if (box == null) return MusicHeard = MusicLast = null;
		AudioSource main = go.GetComponent<AudioSource>();
		string now = string.Format(System.Globalization.CultureInfo.InvariantCulture, "music {0} {1}: {2} {3} at volume {4:0.00} pitch {5:0.0}, battle track at {6:0.00}",
			box.SceneType, box.CurrState, main.clip != null ? main.clip.name : "no clip", main.isPlaying ? "playing" : "paused", main.volume, main.pitch, box.BattleSoul.volume);
		if (now == MusicLast) MusicHeard = now;
		MusicLast = now;
		var album = Object.FindObjectOfType<SaveAlbumManagerSCr>();
		var page = Object.FindObjectOfType<AlbumPageSelectorScr>();
		return MusicHeard == null ? null : MusicHeard + (album != null && page != null ? "; album page " + (album.CurrPage + 1) + ", tape " + page.Selections[page.CurrentSelection].SelectionObjt.name
			+ " " + page.Selections[page.CurrentSelection].SelectionObjt.GetComponent<SaveAlbumPerTapeManagerScr>().CasetteMode : "");
	}

	// ---- J19 talk ----

	/// <summary>
	/// The talk room: the keeper, whose first talk sets BellaShrineDialog so that his second one plays after it; an
	/// extra who says something by himself every two seconds (AutoDialogScript); Elizabeth's lines for the player's
	/// "joystick button 3" in this room (PlayerDialogSwitcher) and her reminder; the door to Bella's shrine; and to the
	/// far left the ghost's hands, which leave the player face down at the next arrival.
	/// </summary>
	static void BuildTalkRoom()
	{
		Room(new Vector3(0, 1, 0));
		Reminder();
		Voice(Obj("Elizabeth's Room Lines", null, new Vector3(0, 2, 0)), new Vector3(40, 6, 4), "Elizabeth", "Bella's shrine is through the door.");

		GameObject keeper = Obj("Keeper", null, new Vector3(4, 0.5f, 0));
		Box(keeper, new Vector3(2, 1, 2), true);
		keeper.AddComponent<AudioSource>();
		Talker(keeper).BounceTime = 0.3f;
		var talk = keeper.AddComponent<NpcConversationScript>();
		talk.TalkIcon = Obj("Keeper Icon", null, new Vector3(4, 1.5f, 0), keeper);
		talk.DialogsArray.Add(new DialogPrefChooserScript { Dialog = "KeeperDialog1", SetsPref = true, PrefToSet = "BellaShrineDialog", PrefValue = 1 });
		talk.DialogsArray[0].Dialogs.Add(new DialogBuilder { Name = "Keeper", Line1 = "Bella waits at her shrine.", Line2 = "Take the door to the right." });
		talk.DialogsArray.Add(new DialogPrefChooserScript { Dialog = "BellaShrineDialog" });
		talk.DialogsArray[1].Dialogs.Add(new DialogBuilder { Name = "Keeper", Line1 = "Have you been to the shrine?" });

		GameObject extra = Obj("Chatty Extra", null, new Vector3(-4, 0.5f, 0));
		extra.AddComponent<AudioSource>();
		Talker(extra);
		var auto = extra.AddComponent<AutoDialogScript>();
		auto.enabled = false;
		for (int i = 0; i < 7; i++) auto.Offsets.Add(new GuiXYoffsets());
		auto.MinBaseOffsetX = auto.MaxBaseOffsetX = 300;
		auto.MinBaseOffsetY = auto.MaxBaseOffsetY = 100;
		auto.OffScreenOffset = 100;
		auto.DialogWaitTime = 0.5f;
		auto.LettersStyle = auto.NameStyle = new GUIStyle();
		var chatter = extra.AddComponent<ElTerrybleSalseroScr>();
		chatter.DiagObjt = extra;
		chatter.Anchors = new[] { extra };
		foreach (float v in new[] { 2f, 2f, 0f }) chatter.Vals.Add(new FloatsBuilder("Wait", v));
		chatter.Dialogs.Add(new DialogPrefChooserScript());
		chatter.Dialogs[0].Dialogs.Add(new DialogBuilder { Name = "Extra", Line1 = "Lovely weather." });
		var curves = GameObject.FindWithTag("Item Database").AddComponent<DialogCurveHolder>();
		curves.BounceTime = 0.3f;
		curves.BounceCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));

		GameObject door = Obj("Shrine Door", null, new Vector3(10, 1, 0));
		Box(door, new Vector3(2, 2, 2), true);
		door.AddComponent<AudioSource>();
		Talker(door);
		var enter = door.AddComponent<EnterableDoorScript>();
		enter.TypeOfDoor = EnterableDoorScript.DoorTypes.PressAndEnter;
		enter.LoadScene = Shrine;
		enter.PrefOnUse = new PrefsBuilderScript("", 0);
		enter.ActionIcon = Obj("Door Icon", null, new Vector3(10, 2, 0), door);
		enter.HandledDoor = Obj("Door Sprite", null, default, door);
		enter.HandledDoor.AddComponent<tk2dSprite>();
		enter.DoorSprites = new[] { "Door Open", "Door Locked" };
		enter.TransistingObjects = new GameObject[0];
		enter.Filter = Blank;

		GameObject hands = Obj("Ghost Hands", null, new Vector3(-12, 1, 0));
		Box(hands, new Vector3(1, 2, 2), true);
		hands.AddComponent<AppearOnFloorTrigger>();
	}

	/// <summary>
	/// Bella's shrine, behind the talk room's door (the player arrives at its left, or face down at x = 2 when the
	/// ghost took it): Elizabeth asks whether it is alright once it is up again (FloodedTreeTalkPromptScr); by the
	/// altar, once the keeper has sent the player, her reminder shows and "joystick button 3" plays the story, after
	/// which Bella joins (CanUseMrHandy, BellaJoined) and leaves the altar, and Elizabeth's lines change with it.
	/// </summary>
	static void BuildShrine()
	{
		ScenePlayerSpawner spawner = Room(new Vector3(0, 1, 0));
		spawner.Scene1Alternative = TalkRoom;
		spawner.SpawnPosition1 = new Vector3(-2, 1, 0);
		spawner.SpawnPoint1Right = true;
		spawner.PlantingSpawn = new Vector3(2, 1, 0);
		Reminder();
		GameObject bella = Obj("Bella on the Altar", null, new Vector3(8, 1.5f, 0));
		var gone = bella.AddComponent<PrefEnabler>();
		gone.PrefToCheck = "BellaJoined";
		gone.CheckForInactive = true;
		var swap = Obj("Elizabeth's Shrine Lines").AddComponent<ElizabethHandyDialogSwitcher>();
		swap.HandyNpc = bella;
		swap.PreHandyObjt = Voice(Obj("Before Bella", null, new Vector3(0, 2, 0)), new Vector3(40, 6, 4), "Elizabeth", "A candle on the altar...");
		swap.PostHandyObjt = Voice(Obj("After Bella", null, new Vector3(0, 2, 0)), new Vector3(40, 6, 4), "Elizabeth", "Bella's light will guide us.");

		GameObject altar = Obj("Altar Prompt", null, new Vector3(7, 1, 0));
		Box(altar, new Vector3(3, 2, 2), true);
		altar.AddComponent<AudioSource>();
		Talker(altar).BounceTime = 0.3f;
		altar.GetComponent<DialogScript>().Dialogs.AddRange(new[]
		{
			new DialogBuilder { Name = "Elizabeth", Line1 = "Is that... a hand holding a candle?" },
			new DialogBuilder { Name = "Bella", Line1 = "I will light your way.", Line2 = "Call me with button 4." },
		});
		var story = altar.AddComponent<StoryDialogPromptScript>();
		story.PrompType = StoryDialogPromptScript.Typerst.OptionalTrigger;
		story.DialogPref = "BellaShrineDialog";
		story.DialogEnderPref = new PrefsBuilderScript("BellaJoined", 1);
		story.Values.Add(new FloatsBuilder("Other Distance", 0));
		story.Values.Add(new FloatsBuilder("Other Height", 0));
		story.SetsPref = true;
		story.Preffers.Add(new PrefTestSetterBuilder { Pref = "CanUseMrHandy", Value = "1", Typer = PrefTestSetterBuilder.Typers.Int });
		story.Preffers.Add(new PrefTestSetterBuilder { Pref = "BellaJoined", Value = "1", Typer = PrefTestSetterBuilder.Typers.Int });
		story.Disables = true;
		story.DisableObjects = new[] { bella };
		story.EnableAtStartObjects = story.EnableObjects = new GameObject[0];

		GameObject voice = Obj("Elizabeth Asks");
		voice.AddComponent<AudioSource>();
		Talker(voice).BounceTime = 0.3f;
		var fallen = Obj("Fallen Prompt").AddComponent<FloodedTreeTalkPromptScr>();
		fallen.AblingPref = "ShrineFallTalk";
		fallen.DialogObjt = voice;
		fallen.ToEnable = new GameObject[0];
		fallen.Dialogs.Add(new DialogPrefChooserScript());
		fallen.Dialogs[0].Dialogs.Add(new DialogBuilder { Name = "Elizabeth", Line1 = "Are you alright?", Line2 = "That ghost dropped you here." });
	}

	/// <summary>"Elizabeth Reminder": the button to talk to her, fading in while a story prompt waits for it.</summary>
	static void Reminder()
	{
		var reminder = Obj("Elizabeth Reminder").AddComponent<ElizabethReminderScr>();
		reminder.IconRect = new Rect(512, 600, 64, 64);
		reminder.ControllerTextures = reminder.KeyboardTextures = new[] { Blank, Blank };
		reminder.FadeSpeed = 4;
		reminder.PerIconTime = 0.5f;
		reminder.StartingSound = Silence;
	}

	/// <summary>A zone where Elizabeth's lines for the player's talk button are these (an entry each).</summary>
	static GameObject Voice(GameObject go, Vector3 size, string name, params string[] lines)
	{
		Box(go, size, true);
		var zone = go.AddComponent<PlayerDialogSwitcher>();
		zone.Progresst = DialogScript.DialogProgressTypes.NormalPress;
		zone.DialoggersPref.Add(new StringsBuilder("Elizabeth", go.name + "Dialog"));
		zone.Dialoggers.Add(new DialogPrefChooserScript());
		foreach (string line in lines) zone.Dialoggers[0].Dialogs.Add(new DialogBuilder { Name = name, Line1 = line });
		return go;
	}

	// ---- J21 music ----

	/// <summary>
	/// The scene's music box (tag MusicBox): the main track, the battle track it fades to in a fight and the beat track
	/// (tag BeatBox) a burst brings in, clips "Music/(song) - main" and so on; it fades in with the arrival's fade.
	/// </summary>
	static MusicBoxScript MusicBox(string song, MusicBoxScript.SceneTypes type)
	{
		GameObject go = Obj("Music Box", "MusicBox");
		go.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Music/" + song + " - main");
		var box = go.AddComponent<MusicBoxScript>();
		box.SceneType = type;
		box.PitchLerper = 0.1f;
		box.BattleSoul = Obj("Battle Track", null, default, go).AddComponent<AudioSource>();
		box.BattleSoul.clip = Resources.Load<AudioClip>("Music/" + song + " - battle");
		GameObject beat = Obj("Beat Track", "BeatBox", default, go);
		box.BeatSoul = beat.AddComponent<AudioSource>();
		box.BeatSoul.clip = Resources.Load<AudioClip>("Music/" + song + " - beat");
		beat.AddComponent<SpectrumDetektor>();
		return box;
	}

	/// <summary>
	/// The playable room with its music: the castle theme (lower when the player comes from the camera's room), the
	/// battle track in the fight with the enemy to the left, a fountain whose sound fades in to the SFX volume, wind at
	/// the music volume, and past the save station a stretch where the music is pitched up
	/// until its end.
	/// </summary>
	static void BuildMusicRoom()
	{
		BuildPlay();
		MusicBoxScript box = MusicBox("Castle Theme", MusicBoxScript.SceneTypes.Normal);
		box.gameObject.AddComponent<MusicSceneStterOnPast>().Setters.Add(new PastSceneMusicTypesBuilder { PastSceneOption = CameraRoom, Typer = MusicBoxScript.SceneTypes.LowerNormal });
		GameObject fountain = Obj("Fountain", null, new Vector3(11, 0.5f, 0));
		fountain.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sounds/Fountain");
		fountain.AddComponent<SfxVolumeSetter>();
		GameObject wind = Obj("Wind", null, new Vector3(0, 4, 0));
		wind.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Music/Wind");
		wind.AddComponent<MusicVolumeSetter>();

		// the stretch's two triggers report to its body: the first pitches the music up, the second back down
		GameObject stretch = Obj("Pitch Stretch", null, new Vector3(17, 1, 0));
		stretch.AddComponent<Rigidbody>().isKinematic = true;
		var pitch = stretch.AddComponent<ScenePitchIncreaser>();
		pitch.StartTrigger = Obj("Pitch Start", null, new Vector3(15, 1, 0), stretch);
		Box(pitch.StartTrigger, new Vector3(1, 3, 2), true);
		pitch.EndTrigger = Obj("Pitch End", null, new Vector3(20, 1, 0), stretch);
		Box(pitch.EndTrigger, new Vector3(1, 3, 2), true);
		pitch.Sources = new[] { wind.GetComponent<AudioSource>() };
		pitch.TargetPitch = 1.5f;
		pitch.LerpSpeed = 0.1f;
		pitch.DetectOffset = 0.01f;
	}

	/// <summary>
	/// The save room's jukebox ("Save Scene Jukebox") and its album of tapes: page 1 holds the castle tape (owned from
	/// the start) and the forest tape (owned once the Moth Queen is beaten), page 2 the lava tape. A tape's song is
	/// "Music/Juke Box Songs/(n)- (name)", chosen by the pref SaveRoomTape = n + 1.
	/// </summary>
	static void BuildJukeboxRoom()
	{
		Room(new Vector3(0, 1, 0));
		MusicBox("Save Room Theme", MusicBoxScript.SceneTypes.Normal);
		GameObject juke = Obj("Save Scene Jukebox", null, new Vector3(4, 1, 0));
		Box(juke, new Vector3(2, 2, 2), true);
		Animated(juke, Library(new[] { "Jukebox On", "Jukebox Off" }, tk2dSpriteAnimationClip.WrapMode.Loop));
		var changer = juke.AddComponent<SaveSceneMusicChangerScr>();
		changer.OnAnim = "Jukebox On";
		changer.OffAnim = "Jukebox Off";
		changer.InteractIcon = Obj("Jukebox Icon", null, new Vector3(4, 2.5f, 0), juke);
		changer.Noters = new[] { Obj("Notes", null, new Vector3(4, 2, 0), juke).AddComponent<ParticleSystem>() };

		GameObject albumGo = Obj("Save Album");
		var album = albumGo.AddComponent<SaveAlbumManagerSCr>();
		changer.SelectingObjt = albumGo;
		album.Manager = changer;
		album.BgObjt = Obj("Album Bg", null, default, albumGo);
		album.BgSprite = album.BgObjt.AddComponent<tk2dSprite>();
		album.ControllerSprite = "Album Buttons";
		album.KeyboardSprite = "Album Keys";
		album.CanvasObjt = Obj("Album Canvas", null, default, albumGo);
		album.HighLightObjt = Obj("Highlight", null, default, albumGo);
		album.HighLightObjt.AddComponent<tk2dSprite>();
		album.PlaySprite = "Highlight Play";
		album.PauseSprite = "Highlight Pause";
		album.CameraOffset = new Vector3(0, 0, 10);
		album.DoneTextAlpha = 0.5f;
		album.ActiveMusicPref = new PrefsBuilderScript("SaveRoomMusicOn", 1);
		album.DefaultMusicPref = new PrefsBuilderScript("SaveRoomDefaultMusic", 1);
		album.CustomMusicPref = new PrefsBuilderScript("SaveRoomTape", 0);
		string[] sounds = { "Page", "Move", "Play", "Locked", "Pause", "Open", "Close" };
		foreach (string sound in sounds) album.Sounds.Add(new AudioClipsBuilder { ClipName = sound, Clip = Silence });
		string[] songs = { "0- Castle Lullaby", "1- Forest Groove", "2- Lava Mambo" };
		album.SongNamesArray.AddRange(songs);
		GameObject page1 = Obj("Page 1", null, default, albumGo), page2 = Obj("Page 2", null, default, albumGo);
		album.Pages = new[] { page1, page2 };
		var first = page1.AddComponent<AlbumPageSelectorScr>();
		first.Selections.Add(Tape(page1, songs[0], new PrefsBuilderScript("PlayerLevel", 1), -2));
		first.Selections.Add(Tape(page1, songs[1], new PrefsBuilderScript("DefeatedMothQueen", 1), 2));
		first.Selections[0].RightSwitch = 1;
		first.Selections[1].LeftSwitch = 0;
		first.Selections[1].UpSwitch = first.Selections[1].DownSwitch = 1;
		first.Selections[1].SwitchAtRight = true;
		var second = page2.AddComponent<AlbumPageSelectorScr>();
		second.Selections.Add(Tape(page2, songs[2], new PrefsBuilderScript("CheckpointMade", 0), 0));
		second.Selections[0].SwitchAtLeft = true;
		albumGo.SetActive(false);
	}

	/// <summary>An album tape: owned while its pref holds, its cassette art, labels, new icon and decor; its song and pref.</summary>
	static MusicAlbumSelectionsBuilder Tape(GameObject page, string song, PrefsBuilderScript owned, float x)
	{
		GameObject go = Obj("Tape " + song, null, new Vector3(x, 0, 0), page);
		var tape = go.AddComponent<SaveAlbumPerTapeManagerScr>();
		tape.ActivePrefs.Add(owned);
		tape.NewIconPref = new PrefsBuilderScript("Heard Tape " + song, 1);
		tape.TextObjt = Obj("Label", null, default, go);
		tape.TextObjt.AddComponent<UnityEngine.UI.Text>().text = song.Substring(3);
		tape.MisteryTextObjt = Obj("Mystery Label", null, default, go);
		tape.MisteryTextObjt.AddComponent<UnityEngine.UI.Text>().text = "???";
		tape.CasetteObjt = Obj("Cassette", null, default, go);
		tape.CasetteObjt.AddComponent<tk2dSprite>();
		tape.ActiveSpriteName = "Cassette";
		tape.InactiveSpriteName = "Cassette Locked";
		tape.NewIconObjt = Obj("New", null, default, go);
		tape.SpriteObjtsAnchor = Obj("Decor", null, default, go);
		Obj("Sticker", null, default, tape.SpriteObjtsAnchor).AddComponent<tk2dSprite>();
		int number = int.Parse(song.Substring(0, 1));
		return new MusicAlbumSelectionsBuilder
		{
			SelectionObjt = go,
			HiglightOffset = new Vector3(0, 1, 0),
			LeftSwitch = 0, RightSwitch = 0, UpSwitch = 0, DownSwitch = 0,
			CasettePref = new PrefsBuilderScript("SaveRoomTape", number + 1),
			CasetteSong = Resources.Load<AudioClip>("Music/Juke Box Songs/" + song),
		};
	}

	// ---- J20 the camera ----

	/// <summary>
	/// The camera's room: a west room whose limiter clamps and zooms the camera, the hall's limiter that gives the
	/// zoom back, a low ceiling that zooms in and lowers the view while the player is under it, a lever that shakes
	/// the camera, a sky and far hills that follow the camera, and a lookout whose lines move the camera to the
	/// watchtower and back to the player.
	/// </summary>
	static void BuildCameraRoom()
	{
		Room(new Vector3(0, 1, 0));
		Limiter("West Room Limits", new Vector3(-15, 3, 0), new Vector3(20, 10, 4), -18, -12, 2, 4, CameraRoomLimiterScript.SizerModes.ForcedSpecific).ForcedSize = 4;
		Limiter("Hall Limits", new Vector3(10, 3, 0), new Vector3(30, 10, 4), -5, 25, 0, 6, CameraRoomLimiterScript.SizerModes.WorksWithHold);

		GameObject ceiling = Obj("Low Ceiling", null, new Vector3(6, 1, 0));
		Box(ceiling, new Vector3(4, 4, 4), true);
		var low = ceiling.AddComponent<AreaCameraModderScr>();
		low.ExpSize = 3;
		low.ExpHeigh = -1;

		GameObject levers = Obj("Levers");
		GameObject lever = Obj("Gate Lever", null, new Vector3(9.5f, 1, 0), levers);
		Box(lever, new Vector3(2, 2, 2), true);
		lever.AddComponent<AudioSource>();
		lever.AddComponent<tk2dSprite>();
		var pull = lever.AddComponent<BandY_LeversScr>();
		pull.GatesParent = Obj("Gates");
		pull.Icon = Obj("Lever Icon", null, new Vector3(9.5f, 2.5f, 0), lever);
		pull.YellowSprite = "Lever Yellow";
		pull.BlueSprite = "Lever Blue";
		pull.ShakeOffset = 0.5f;
		pull.ShakeTime = 1;
		pull.ShakeCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		pull.UsingSound = pull.UnUsingSound = pull.ShakingSound = pull.GatesMovingSound = pull.GatesStoppingSound = Silence;

		var sky = Obj("Sky", null, new Vector3(0, 0, 20)).AddComponent<CameraFollowScr>();
		sky.Type = CameraFollowScr.FolowTypes.Instant;
		sky.Follow = CameraFollowScr.FollowTyper.Both;
		sky.Addit = CameraFollowScr.Addits.Offset;
		sky.Offset = new Vector3(0, 2, 0);
		Obj("Far Hills", null, new Vector3(0, 4, 15)).AddComponent<CameraXFollowScript>();

		GameObject lookout = Obj("Lookout", null, new Vector3(15, 0.5f, 0));
		Box(lookout, new Vector3(2, 1, 2), true);
		lookout.AddComponent<AudioSource>();
		DialogScript dialog = Talker(lookout);
		dialog.BounceTime = 0.3f;
		var talk = lookout.AddComponent<NpcConversationScript>();
		talk.TalkIcon = Obj("Lookout Icon", null, new Vector3(15, 1.5f, 0), lookout);
		talk.DialogsArray.Add(new DialogPrefChooserScript { Dialog = "LookoutDialog1" });
		talk.DialogsArray[0].Dialogs.Add(new DialogBuilder { Name = "Lookout", Line1 = "See the tower up there?" });
		talk.DialogsArray[0].Dialogs.Add(new DialogBuilder { Name = "Masked Kid", Line1 = "..." });
		var mover = lookout.AddComponent<DialogCameraMoverScr>();
		mover.Dialogger = dialog;
		mover.SwitchType = DialogCameraMoverScr.SwitcherTyper.NameBased;
		mover.UseType = DialogCameraMoverScr.Typers.MultiUse;
		mover.Characters.Add(new DialogCameraNamesBldr { Name = "Lookout", MovesTo = true, SwitchObjt = Obj("Watchtower", null, new Vector3(17, 6, 0)) });
		mover.Characters.Add(new DialogCameraNamesBldr { Name = "Masked Kid", MovesTo = true });
	}

	/// <summary>A room's camera limits: while the player is inside the box they hold, with its way of setting the zoom.</summary>
	static CameraRoomLimiterScript Limiter(string name, Vector3 at, Vector3 size, float minX, float maxX, float minY, float maxY, CameraRoomLimiterScript.SizerModes mode)
	{
		GameObject go = Obj(name, null, at);
		Box(go, size, true);
		var limits = go.AddComponent<CameraRoomLimiterScript>();
		limits.CameraMinX = minX;
		limits.CameraMaxX = maxX;
		limits.CameraMinY = minY;
		limits.CameraMaxY = maxY;
		limits.SizerMode = mode;
		return limits;
	}

	// ---- J18 Mr Handy ----

	/// <summary>
	/// Mr Handy's room: where the player arrives Bella's candle is given (CanUseMrHandy); a lit lamp to the left
	/// relights a burnt-out candle, the dark to the right burns it down, a drip beyond puts it out, and further on the
	/// chased hand flees from the player to a trigger that sends it back to the far left.
	/// </summary>
	static void BuildHandyRoom()
	{
		Room(new Vector3(0, 1, 0));
		GameObject gift = Obj("Bella's Candle", null, new Vector3(0, 1, 0));
		Box(gift, new Vector3(1, 2, 2), true);
		gift.AddComponent<PrefOnTriggerCollisionSetter>().ListOfPref.Add(new PrefsBuilderScript("CanUseMrHandy", 1));

		GameObject man = GameObject.Find("Mr Handy Manager");
		var manager = man.AddComponent<MrHandyManagerScript>();
		for (int i = 0; i < 2; i++) manager.AuClips.Add(new AudioClipsBuilder { ClipName = i == 0 ? "Handy On" : "Handy Off", Clip = Silence });
		manager.MrHandy = HandyHand("Mr Handy", new Vector3(0, 1.2f, 0), man).gameObject;
		var gauge = manager.MrHandy.AddComponent<MrHandyGuiScript>();
		gauge.Guage = gauge.GuageBorder = Blank;
		gauge.GuageRect = new Rect(40, 40, 200, 20);
		gauge.GuageBorderRect = new Rect(36, 36, 208, 28);
		gauge.GuageMinX = -60;
		gauge.GuageMaxX = 40;
		gauge.GuiColor = new Color(1, 1, 1, 0);
		gauge.ReAlphaColor = 0.05f;
		gauge.ShakeTime = 0.2f;
		gauge.ShakeOffset = 2;
		gauge.CurveX = gauge.CurveY = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));

		Lamp("Ghost Lamp", new Vector3(-5, 1, 0), GhostLampScript.LampStates.On, null);

		GameObject dark = Obj("Deeper Dark", null, new Vector3(9, 1, 0));
		Box(dark, new Vector3(8, 4, 2), true);
		dark.AddComponent<DeeperKindOfDark>().ConsumeRate = 10;
		GameObject drip = Obj("Drip", null, new Vector3(16, 1, 0));
		Box(drip, new Vector3(1, 4, 2), true);
		drip.AddComponent<MrHandyKillerTrigger>();

		// the chase: the hand runs from the player toward x = 27, where the trigger sends it to x = -20 and on to x = -14
		MrHandyCharacterScript chased = HandyHand("Chase Mr Handy", new Vector3(22, 1.2f, 0), null);
		chased.gameObject.AddComponent<MrHandyChaseScript>();
		chased.CurrHandyState = MrHandyCharacterScript.MrHandyStates.Chase;
		chased.CandleLifeTime = chased.MaxCandleLife;
		chased.LittinVector = new Vector3(28, 1.2f, 0);
		chased.MoveSpeed = 8;
		GameObject door = Obj("Chase Room Switcher", null, new Vector3(27, 1, 0));
		Box(door, new Vector3(1, 4, 2), true);
		door.AddComponent<AudioSource>();
		var switcher = door.AddComponent<MrHandyChaseTriggersScript>();
		switcher.Type = MrHandyChaseTriggersScript.TypeOfTrigger.RoomSwitcher;
		switcher.TransportSound = Silence;
		switcher.TransportVector = Obj("Chase Arrival", null, new Vector3(-20, 1.2f, 0));
		switcher.Enables = Obj("Chase Next Goal", null, new Vector3(-14, 1.2f, 0));
		switcher.Enables.SetActive(false);
		var puffs = Obj("Chase Puffs").AddComponent<HandyChasePartsHolder>();
		puffs.Parts = new[] { puffs.gameObject.AddComponent<ParticleSystem>() };
		switcher.ParticlerScr = puffs;
	}

	/// <summary>
	/// Mr Handy (or the chased hand): the hand and Bella's candle with its flame, blowout puff and two lights that
	/// flicker by Values (ends [0] [1], now [2], duration [3]-[4], progress [5], amplitudes [6] [9] from [7]-[8] and
	/// [10]-[11]); a candle of 100 that burns ConsumeRate every 0.5 s in the dark.
	/// </summary>
	static MrHandyCharacterScript HandyHand(string name, Vector3 at, GameObject parent)
	{
		GameObject go = Obj(name, null, at, parent);
		var body = go.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		var touch = go.AddComponent<SphereCollider>();
		touch.radius = 0.3f;
		touch.isTrigger = true;
		go.AddComponent<AudioSource>();
		Animated(go, Library(new[] { "Mr Handy L", "Mr Handy R" }, tk2dSpriteAnimationClip.WrapMode.Loop));
		var hand = go.AddComponent<MrHandyCharacterScript>();
		hand.HandSprite = go.GetComponent<tk2dSprite>();
		hand.Bella = Obj("Bella", null, at, go);
		hand.CandleSprite = Obj("Candle", null, at, go).AddComponent<tk2dSprite>();
		hand.ParticleSystemObject = Obj("Candle Fire", null, at, go);
		hand.ParticleSystemObject.AddComponent<ParticleSystem>();
		hand.BlowoutParticles = Obj("Blowout", null, at, go).AddComponent<ParticleSystem>();
		hand.PrimaryLightObject = Obj("Candle Light", null, at, go);
		hand.PrimaryLightObject.AddComponent<Light>().intensity = 2;
		hand.SecondaryLightObject = Obj("Back Light", null, at + Vector3.forward, go);
		hand.SecondaryLightObject.AddComponent<Light>().intensity = 1;
		hand.LightMinFraction = 4;
		hand.MinDampeningValue = 10;
		hand.WaneCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		float[] flicker = { 0, 0, 0, 0.2f, 0.5f, 0, 0, 0.1f, 0.3f, 0, 0.05f, 0.15f };
		foreach (float v in flicker) hand.Values.Add(new FloatsBuilder("Flicker", v));
		hand.MaxCandleLife = 100;
		hand.TimeDiff = 0.5f;
		hand.ConsumeRate = 10;
		hand.MoveSpeed = 0.15f;
		hand.ChaseSpeed = 0.3f;
		hand.PlayerOffsetX = 0.6f;
		hand.PlayerOffsetY = 0.6f;
		hand.FloaterSpeed = 0.005f;
		hand.FloatDiff = 0.1f;
		hand.ParticlesYOffset = 0.3f;
		hand.ParticlesXOffset = 0.1f;
		hand.BackgroundOffsetZ = 0.1f;
		hand.LittingSound = hand.BlowingSound = hand.ConsumingSound = Silence;
		return hand;
	}
}
