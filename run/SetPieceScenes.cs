// The start's scenes for J32-J37 The Ends, T-Bur, El Duro, skating, race, arena: only the objects and inspector values their scripts read.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string Arena = "Island Arena Scene", Race = "Graveyard Race", Skating = "Ice Skating";

	static void RegisterSetPieceScenes()
	{
		Host.RegisterScene(Arena, BuildArena);
		Host.RegisterScene(Race, BuildRace);
		Host.RegisterScene(Skating, BuildSkating);
		RegisterEndsScenes();
		RegisterTBurScenes();
		RegisterDuroScenes();
	}

	// ---- helpers of the set pieces ----

	static List<StringsBuilder> Names(string prefix, int count) => Enumerable.Range(0, count).Select(i => new StringsBuilder("Anim " + i, prefix + " " + i)).ToList();

	/// <summary>A talk: one dialog line a speaker says per string.</summary>
	static DialogPrefChooserScript Say(string name, params string[] lines)
	{
		var talk = new DialogPrefChooserScript();
		foreach (string line in lines) talk.Dialogs.Add(new DialogBuilder { Name = name, Line1 = line });
		return talk;
	}

	/// <summary>A point of a course as the inspector gives it (the class has only its copy constructor).</summary>
	static OffsetVectorOnSpriteBuilder Point(Vector3 at)
	{
		var point = (OffsetVectorOnSpriteBuilder)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(OffsetVectorOnSpriteBuilder));
		point.SpriteName = "";
		point.OffsetForSprite = at;
		return point;
	}

	static IconAndRectBuild Icon(float x, float y, float w, float h) => new IconAndRectBuild { Recter = new Rect(x, y, w, h), Texturer = Blank };

	// ---- J35 ice skating ----

	/// <summary>
	/// The skating minigame: the "Ice Manager" 4 above the ice; its prompts fall 1.5 s from x = -3, -1, 1, 3 to the
	/// anchors 2 lower ("Anchor 1" A/left/button 2, "Anchor 2" S/down/button 0, "Anchor 3" W/up/button 3, "Anchor 4"
	/// D/right/button 1). A prompt comes on each beat of the muted copy of the 12 s track (a beat a second); a press of
	/// its key near the anchor scores (Perfect within 0.1, Good 0.25, Normal 0.5), a press too early is Boo or Miss,
	/// a prompt let through misses. 3 hits earn a trick. After the track the three judges give the share of beats hit.
	/// </summary>
	static void BuildSkating()
	{
		Room(new Vector3(0, 1, 0));
		// the rink's surface, up to just under the skater's middle: the end of the song waits for the short look down
		// from there to find it after a jump trick
		Box(Obj("Ice Surface", null, new Vector3(0, 0.225f, 0)), new Vector3(60, 0.45f, 4), true);
		AudioClip track = Host.SilentClip(12);
		GameObject man = Obj("Ice Manager", null, new Vector3(0, 4, 0));
		var ice = man.AddComponent<ButtonsSequenceManager>();
		ice.Track = track;
		ice.AllegroTracks.Add(new SongAllegadores { Track = track, BeatsPerTrick = 3, Bands = 32, BeatDuration = 0.5f });
		ice.CameraBaseTrans = GameObject.FindWithTag("MainCamera").transform;
		ice.StartTimeWaiter = 1;
		ice.CountingTime = 1;
		ice.MuteLerpSpeed = 0.1f;
		ice.AuClips = Clips(8);
		ice.ContinueObjt = Obj("Continue", null, new Vector3(0, 3, 0));
		ice.ContinueObjt.AddComponent<tk2dSprite>();
		ice.KeyboardContinueSprite = "Continue Key";
		ice.ControlContinueSprite = "Continue Button";
		ice.SpawnOffX = 1;
		ice.PreNoteTime = 1.5f;
		string[] keys = { "Left", "Down", "Up", "Right" };
		ice.Anchors = new GameObject[4];
		ice.Promps = new Component[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject anchor = ice.Anchors[i] = Obj("Anchor " + (i + 1), null, new Vector3(2 * i - 3, 2, 0));
			Animated(anchor, Library(new[] { "Press Key " + keys[i], "Press Button " + keys[i], "Anchor Idle " + keys[i] }, tk2dSpriteAnimationClip.WrapMode.Once));
			anchor.AddComponent<AnimDelegatorScript>();
			GameObject fab = Obj("Prompt " + keys[i]);
			var prompt = fab.AddComponent<ButtomPrompScript>();
			prompt.AllocatedKey = (ButtomPrompScript.SensitiveKeys)i;
			prompt.TargetSize = 1;
			prompt.HitOffset = 1;
			prompt.BawOffset = 0.75f;
			prompt.NormalOffset = 0.5f;
			prompt.GoodOffset = 0.25f;
			prompt.PerfectOffset = 0.1f;
			prompt.ButtonSpritte = new[] { "Prompt Key " + keys[i], "Prompt Button " + keys[i] };
			prompt.FailedAnims = new[] { "Prompt Key Failed", "Prompt Button Failed" };
			prompt.HittedAnims = new[] { "Prompt Hit" };
			prompt.PressAnims = new[] { "Press Key " + keys[i], "Press Button " + keys[i] };
			prompt.DelegateAnims = new[] { "Anchor Idle " + keys[i], "Anchor Idle " + keys[i] };
			Animated(fab, Library(prompt.ButtonSpritte.Concat(prompt.FailedAnims).Concat(prompt.HittedAnims), tk2dSpriteAnimationClip.WrapMode.Loop));
			ice.Promps[i] = Host.MakePrefab(fab).transform;
		}
		GameObject text = Obj("Hit Text");
		text.AddComponent<TextMesh>();
		text.AddComponent<tk2dSprite>();
		ice.Textert = Host.MakePrefab(text).transform;
		ice.TextertXs = ice.TextertYs = new[] { 1f };
		ice.TextertColors = Enumerable.Repeat(Color.white, 5).ToArray();
		ice.Spritters = new[] { Obj("Ice Fade").AddComponent<tk2dSprite>() };
		ice.Cards = Enumerable.Range(1, 3).Select(i => Obj("Jury Card " + i).AddComponent<tk2dSprite>()).ToArray();
		for (int i = 0; i < 3; i++)
		{
			GameObject score = Obj("Jury Score " + (i + 1), null, new Vector3(2 * i - 2, 5, 0));
			ice.Scorers.Add(new ScoresBuilder { TextObject = score, Texters = score.AddComponent<TextMesh>() });
		}
		ice.Beater = Animated(Obj("Beater"), Library(new[] { "Beat" }, tk2dSpriteAnimationClip.WrapMode.Once));
		// the player's clips while skating: [0] the bob, [1] skating, [2]-[4] jump tricks, [5]-[7] ground tricks
		ice.PlayerAnims = Enumerable.Range(40, 8).Select(i => "Player Clip " + i).ToArray();
		ice.SkatingSpeed = 1.5f;
		ice.CapsDiff = 0.2f;
		ice.JumpSpeed = 0.01f;
		ice.TrickTimes = new[] { 0.5f, 1f };
		ice.Beeps = new[] { Silence, Silence };
		ice.MusicBoxes = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject box = ice.MusicBoxes[i] = Obj("Ice Music " + (i + 1));
			box.AddComponent<AudioSource>();
			box.AddComponent<SpectrumDetektor>();
		}
		ice.OtherSfxBox = Obj("Skate Sounds");
		ice.OtherSfxBox.AddComponent<AudioSource>();
		ice.DrumsSound = ice.NumberSetSound = ice.ButtonBadPress = ice.ButtonGoodPress = ice.ButtonPerfectPress = ice.JingleSound = Silence;
		ice.JuryObjt = Obj("Jury", null, new Vector3(0, 5, 0));
		Watches.Add(() => ice != null ? "skating " + ice.CurrState + ", hits " + ice.HitAmount + ", beats " + ice.AccumulatedBeats + "/" + ice.SongBeats + ", tricks " + ice.AccumulatedTricks + (ice.CurrState == ButtonsSequenceManager.States.Done ? ", judges " + string.Join(" ", ice.Scorers.Select(j => j.Texters.text)) : "") : null);
		Watches.Add(() => string.Join(" ", Object.FindObjectsOfType<ButtomPrompScript>().Where(p => p.CurrState == ButtomPrompScript.ButtomPrompStates.Going && p.TargetPromp != null && System.Math.Abs(p.transform.position.y - p.TargetPromp.transform.position.y) <= 0.1f).Select(p => "prompt " + p.AllocatedKey + " on its anchor")) is var s && s != "" ? s : null);
	}

	// ---- J36 the graveyard race ----

	/// <summary>
	/// The race against Blowie: the player arrives at x = 12 beside him (x = 10). The first talk sets the raced-once
	/// pref, the second is the challenge: a 4 s count, then Blowie runs 7 legs of 1.5 s through the course to the goal
	/// at x = -20 (the legs go on for [10] + [11] more seconds after he is there); the player wins by reaching it first.
	/// A fade brings both back beside the last point, and the result talk follows (a win gives the reward and sets the
	/// won pref). After a loss, the second talk after it offers the rematch: a fade and the scene again.
	/// </summary>
	static void BuildRace()
	{
		// entries from the playable scene and from the race itself (the rematch), facing Blowie
		ScenePlayerSpawner spawner = Room(new Vector3(12, 1, 0));
		spawner.Scene1Alternative = Play;
		spawner.Scene2Alternative = Race;
		spawner.SpawnPosition1 = spawner.SpawnPosition2 = new Vector3(12, 1, 0);
		MusicBox();
		// the racer holds the race and its talk trigger, which goes along with him
		GameObject blowie = Obj("Racer Blowie", null, new Vector3(10, 0.5f, 0));
		Box(blowie, new Vector3(6, 2, 2), true);
		blowie.AddComponent<tk2dSprite>();
		var race = blowie.AddComponent<GraveyardRaceManagerScr>();
		race.RacedOncePref = new PrefsBuilderScript("RacedBlowieOnce", 1);
		race.RaceWonPref = new PrefsBuilderScript("WonBlowieRace", 1);
		race.RacerBlowie = blowie;
		race.TalkIcon = Obj("Talk Icon", null, new Vector3(10, 2, 0));
		race.TransTalkObjt = Obj("Far Talk Icon", null, new Vector3(10, 2, 0));
		race.DiagAnchorObjt = Obj("Dialog Anchor");
		race.DialogObjt = Obj("Race Dialog");
		Talker(race.DialogObjt);
		race.CurversX = race.CurversY = Enumerable.Range(0, 7).Select(_ => new AnimationCurve()).ToArray();
		race.OffsetsX = race.OffsetsY = Enumerable.Repeat(1f, 7).ToList();
		GameObject sliders = Obj("Race Sliders");
		var drawer = race.SlidersScr = sliders.AddComponent<RaceSlidersDrawerScr>();
		drawer.enabled = false;
		drawer.StartX = 10;
		drawer.GoalX = -20;
		drawer.FadeSpeed = 2;
		drawer.Bar = Icon(312, 40, 400, 16);
		drawer.PlayerMarker = Icon(0, 30, 24, 24);
		drawer.RacerMarker = Icon(0, 50, 24, 24);
		race.GoalObjt = Obj("Goal", null, new Vector3(-20, 1, 0));
		race.GoalObjt.SetActive(false);
		race.Filter = Blank;
		race.GuiColort = new Color(0, 0, 0, 0);
		race.RaceSong = Silence;
		race.RewardFab = Fab("Race Reward");
		string[] talks =
		{
			"Race me to the graves' end some day.", "Ready? Run to the left!", "Too slow!", "You won! Take this.",
			"Better luck next time.", "You are the fastest.", "Again? Let's go back to the start.",
		};
		foreach (string line in talks) race.Dialogs.Add(Say("Blowie", line));
		// the start, the goal, then the points of the legs between them
		float[] xs = { 10, -20, 6, 1, -4, -9, -14, -17 };
		race.Positions = xs.Select(x => Point(new Vector3(x, 0.5f, 0))).ToList();
		// [0]-[2] timing the script keeps, [3]-[9] the legs, [10] the fade speed, [11] [12] the player beside the
		// racer after the fade, [13] the hold in black
		race.Values = Vals(0, 0, 0, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1, 1, 0, 0.5f);
		race.AuClips = Clips(5);
		race.SceneToLoadOnReset = Race;
		Watches.Add(() => race != null ? "race " + race.CurrState + ", sliders " + (drawer.enabled ? drawer.CurrState.ToString() : "off") : null);
	}

	// ---- J37 the arena ----

	/// <summary>
	/// The island arena: the player arrives at x = -8 inside the cage's trigger (its first talk, then the player lies
	/// face down until the jump button is pressed enough); stepping into the arena (x = 0) starts round 1: a talk, the
	/// platform at x = 3 sinks to y = -3, brings an Aminowana up and the fight is on. Once it is beaten and the player
	/// has walked more than 4 from the centre, round 2 comes the same way. After the last round the final talk, the
	/// arena's pref and the exit open; the cage, seeing the last round gone, counts 3 s, announces and raises its gate
	/// at x = 10.
	/// </summary>
	static void BuildArena()
	{
		// the entry from the playable scene, facing the arena
		ScenePlayerSpawner spawner = Room(new Vector3(-8, 1, 0));
		SilentBeat();
		spawner.Scene1Alternative = Play;
		spawner.SpawnPosition1 = new Vector3(-8, 1, 0);
		spawner.SpawnPoint1Right = true;
		// the rounds wait under the floor, their healths and colliders off until the platform has brought them up

		GameObject arena = Obj("Arena", null, new Vector3(0, 1, 0));
		Box(arena, new Vector3(2, 2, 2), true);
		Talker(arena);
		var first = arena.AddComponent<ArenaFirstScript>();
		first.Platform = Obj("Arena Platform", null, new Vector3(3, 0, 0));
		first.PlatAuSource = first.Platform.AddComponent<AudioSource>();
		first.TransObjects = new[] { Obj("Arena Exit") };
		first.FinalDialogCameraMover = Obj("Final Dialog Camera");
		first.FinalDialogCameraMover.SetActive(false);
		first.YanoPapiTalker = Obj("Yano Papi");
		first.LeavingCastle = Obj("Leaving Castle", null, new Vector3(14, 1, 0));
		first.LeavingCastle.AddComponent<tk2dSprite>();
		first.ClosedSprite = "Arena Castle Closed";
		first.OpenedSprite = "Arena Castle Open";
		first.Prefers.Add(new PrefsBuilderScript("IslandArenaCleared", 1));
		first.AuClips = Clips(4);
		// top and bottom of the platform, its speed, how far from the centre the player goes between rounds; [4] the
		// round's y at the bottom and [6] the platform's x, both kept by the script
		first.Values = Vals(0, -3, 3, 4, 0, 0, 0);
		first.Enemies = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject round = Obj("Round " + (i + 1), null, new Vector3(3, -2.5f, 0));
			var rounder = round.AddComponent<ArenaRoundScript>();
			rounder.ArenaScr = first;
			rounder.ExtraFoes = new GameObject[0];
			Foe("Arena Aminowana " + (i + 1), EnemyHealthPointsScript.TypesOfEnemies.Aminowanas, new Vector3(3, -2.5f, 0), 3 + 2 * i, round).GetComponent<Rigidbody>().useGravity = false;
			first.Enemies[i] = round;
		}
		first.Dialogs.Add(Say("Announcer", "Round one!"));
		first.Dialogs.Add(Say("Announcer", "Round two!"));
		first.Dialogs.Add(Say("Announcer", "The champion of the arena!"));

		GameObject cage = Obj("Arena Cage", null, new Vector3(-8, 1, 0));
		Box(cage, new Vector3(3, 2, 2), true);
		Talker(cage);
		var caged = cage.AddComponent<ArenaCageManager>();
		caged.Gate = Obj("Cage Gate", null, new Vector3(10, 2, 0));
		Box(caged.Gate, new Vector3(1, 4, 2), false);
		caged.GateSource = caged.Gate.AddComponent<AudioSource>();
		caged.AuClips = Clips(2);
		// [0] the deadline it keeps, [1] the count, [2] the gate's top, [3] its speed
		caged.Values = Vals(0, 3, 5, 3);
		caged.OtherToCheck = first.Enemies[1];
		caged.Dialogs.Add(Say("Guard", "In you go. Fight!"));
		caged.Dialogs.Add(Say("Guard", "The gate is open."));

		Watches.Add(() => first != null ? "arena " + first.CurrState + " round " + first.RoundCounter + ", platform y " + Mathf.RoundToInt(first.Platform.transform.position.y) + ", cage " + caged.CurrState + ", gate y " + Mathf.RoundToInt(caged.Gate.transform.position.y) : null);
	}
}
