// The start's scenes for J32 The Ends puzzle boss and the dialog platforms: only the objects and inspector values their scripts read.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string TheEnds = "The Ends Fight", FinalTalk = "The Final Talk Scene";

	/// <summary>The arena's middle on its floor: away from the room's floor, whose top is at 0, as the platforms are
	/// picked up only by a player whose centre is below 0 (a switched-off box reports empty bounds at the origin).</summary>
	static readonly Vector3 Ends = new Vector3(50, -0.6f, 0);

	static Vector3 At(float x, float y) => Ends + new Vector3(x, y, 0);

	static void RegisterEndsScenes()
	{
		Host.RegisterScene(TheEnds, BuildTheEnds);
		// where the won fight's white hold loads (PuzzleFightManagerScr.FinalFadeHoldingM)
		Host.RegisterScene(FinalTalk, () => Room(new Vector3(0, 1, 0)));
	}

	/// <summary>
	/// The Ends man's arena at x = 42 to 58 (its middle x = 50), the player kept on its middle line
	/// (PlayerTriPosHandler, Limited). The man's head floats at the back (x = 50, its bottom 0.9 up, so it is fought only
	/// from a dialog platform; after his shockwave it may move to a side, x = 43.5 or 56.5), the hat and the hands on
	/// it. The first visit is the mock fight: after 1 s each of the seven attacks is shown once, then the talk that
	/// sets "TheEndsRealFight" and loads the scene again. The real fight chooses its attacks by the head's HP (5); each
	/// costs the man memory (10, back 0.1 a second); out of memory he glitches for 8 s, and the head can be fought then
	/// (2 a swing). The first combat cannot kill it; a later one at 0 HP brings the scream, the last talk, the sphere
	/// and the white fade that loads "The Final Talk Scene". A rocket or a smash that catches the player takes 1 HP.
	/// The platforms: the initial one at x = 45, then one spawned at x = 54 (and 56); joystick button 2 beside one
	/// stores it, with none beside the player places a stored one 1 ahead (its top 0.5 up: jump from under it).
	/// </summary>
	static void BuildTheEnds()
	{
		Room(At(-6, 1));
		MusicBox();
		Box(Obj("Ends Floor", null, At(0, -0.5f)), new Vector3(20, 1, 4), false);
		GameObject arena = Obj("Battle Arena", null, At(0, 2));
		Box(arena, new Vector3(16, 4, 3), true);
		GameObject posObjt = Obj("Player Pos Handler");
		var pos = posObjt.AddComponent<PlayerTriPosHandler>();
		pos.BattleArena = arena;
		pos.BorderOffset = 0.5f;
		pos.ShiftTime = 0.5f;
		pos.ChargeSpeed = 0.01f;
		pos.TurningSounds = Silence;
		pos.Mode = PlayerTriPosHandler.Modes.Limited;

		// ---- the man ----
		GameObject man = Obj("Puzzle Fight Manager");
		var fight = man.AddComponent<PuzzleFightManagerScr>();
		var ends = man.AddComponent<TheEndsFightManagerScr>();
		ends.FightScr = fight;
		fight.SceneManager = ends;
		fight.RealFightPref = new PrefsBuilderScript("TheEndsRealFight", 1);
		fight.PosHandler = pos;
		fight.DialogObjt = Obj("Ends Dialog");
		Talker(fight.DialogObjt);
		fight.MaxMemory = 10;
		fight.NormalRegenSpeed = 0.002f;
		fight.GlitchRegenSpeed = 0.025f;
		ends.Dialogs.Add(Say("Ends Man", "So that is all I can do.", "Now I will do it for real."));
		fight.Dialogs.Add(Say("Ends Man", "..."));
		fight.Dialogs.Add(Say("Ends Man", "..."));
		fight.Dialogs.Add(Say("Ends Man", "I was only ever the end of the story."));
		// [0] the deadline it keeps, [1] a move's start, [2] the head's offset front on (back to the player's line),
		// [3] side on, [4] a move's time, [5] [8] the beam and glitch offsets side on, [6] the wait before the first
		// attack, [7] between attacks, [9] [10] the scream's white fade in and the talk's fade out, [13] the last fade,
		// [14] the white hold
		fight.Values = Vals(0, 0, -1, -1, 1, 0.3f, 1, 1, 0.3f, 1, 1, 0, 0, 50, 1);
		fight.HeadHeights = Vals(1.5f, 1.5f);
		fight.AttackBoolers = Enumerable.Range(0, 7).Select(_ => new BoolsBuilder()).ToList();
		fight.EyesAnims = Names("Ends Eyes", 7);
		fight.FrontLeftEyes = fight.FrontRightEyes = fight.SideLeftEyes = fight.SideRightEyes = new tk2dSpriteAnimator[0];
		fight.Sounds = Clips(1);
		fight.WhiteFilter = Blank;
		fight.BigCrashFab = Puff("Big Crash");
		fight.ScreenGlitchFab = Puff("Screen Glitch");
		fight.FinalBoomer = Obj("Final Sphere", null, At(0, 2));
		fight.FinalBoomer.AddComponent<AudioSource>();
		fight.FinalBoomer.AddComponent<MeshRenderer>();
		var sphere = fight.FinalBoomer.AddComponent<FinalPuzzleSphereScr>();
		sphere.FastGrowSpeed = 4;
		sphere.FastBoomSize = 4;
		sphere.SlowGrowSpeed = 0.5f;
		sphere.SphereColors = new[] { Color.white, Color.black };
		fight.FinalBoomer.SetActive(false);

		// the head, the part fought: its box 1.2 high and 1.5 wide
		fight.HeadObj = Obj("Ends Man Head", "Enemy", new Vector3(Ends.x, 1.5f, 0));
		Box(fight.HeadObj, new Vector3(1.5f, 1.2f, 1), false);
		var headScr = fight.HeadObj.AddComponent<PuzzleHeadFightScr>();
		headScr.Manager = fight;
		headScr.MemoryCost = 3;
		// the shockwave rises 1 in 0.5 s and falls in 0.3 s; hurt 0.5 s; the end 1 s
		headScr.Values = Vals(0.5f, 1, 0.3f, 0.5f, 1, Ends.y);
		headScr.Anims = Names("Ends Head", 6);
		headScr.Sounds = Clips(1);
		Animated(fight.HeadObj, Library(headScr.Anims.Select(a => a.Text), tk2dSpriteAnimationClip.WrapMode.Loop));
		var head = fight.HeadObj.AddComponent<BossHealthPointsScript>();
		head.Boss = BossHealthPointsScript.TypesOfBosses.TheEndsMan;
		head.MaxHp = 5;
		head.XpAmount = 50;
		fight.HeadHealthScr = head;

		fight.HatObjt = Obj("Ends Man Hat", null, new Vector3(Ends.x, 2.5f, 0), fight.HeadObj);
		var hat = fight.HatObjt.AddComponent<PuzzleHatFightScr>();
		hat.Manager = fight;
		hat.MemoryCost = 3;
		hat.DieFab = Puff("Ends Die");
		hat.BombFab = Puff("Ends Bomb");
		// follows 2 s at 4 a second, 2 above the player, a bomb each 0.5 s, home at 6 a second
		hat.Values = Vals(2, 4, 2, 0.5f, 6);
		hat.Anims = Names("Ends Hat", 5);
		Animated(fight.HatObjt, Library(hat.Anims.Select(a => a.Text), tk2dSpriteAnimationClip.WrapMode.Loop));

		fight.LeftHandObjt = Hand("Ends Man Left Hand", -2, fight);
		fight.RightHandObjt = Hand("Ends Man Right Hand", 2, fight);
		// the beam sphere sits on the left hand, between both
		GameObject beam = Obj("Beam Sphere", null, default, fight.LeftHandObjt);
		beam.SetActive(false);
		beam.AddComponent<AudioSource>();
		Animated(beam, Library(new[] { "Beam Sphere Spin" }, tk2dSpriteAnimationClip.WrapMode.Loop));
		var beamer = beam.AddComponent<BeamSpherePosHandler>();
		beamer.Beam = Obj("Beam", null, default, beam);
		beamer.LeftHand = fight.LeftHandObjt.transform;
		beamer.RightHand = fight.RightHandObjt.transform;
		Orb(beamer);
		fight.LeftHandObjt.GetComponent<PuzzleHandFightScr>().BeamSphere = beam;

		// ---- the dialog platforms ----
		GameObject plats = Obj("Dialog Plats Spawner");
		var spawner = plats.AddComponent<DialogPlatsSpawnerScr>();
		var manager = plats.AddComponent<DialogPlatsManagerScr>();
		fight.PlatsSpawnerScr = spawner;
		spawner.PlatsManager = manager;
		spawner.PosHandler = pos;
		manager.Spawner = spawner;
		manager.OverManager = ends;
		spawner.MaxPlats = 2;
		spawner.WaitTime = 2;
		spawner.FirstSpawnPos = new Vector3(Ends.x + 4, 0.35f, 0);
		spawner.SecondSpawnPos = new Vector3(Ends.x + 6, 0.35f, 0);
		spawner.Mode = DialogPlatsSpawnerScr.Modes.Limited;
		spawner.OtherSpriteNames = Names("Dialog Box", 2);
		spawner.PerSPriteText.AddRange(new[] { "Once upon a time", "The end" });
		spawner.Sounds = Clips(1);
		var hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		typeof(DialogPlatsSpawnerScr).GetField("PlatFab", hidden).SetValue(spawner, Host.MakePrefab(Platform("Dialog Plat", default)).transform);
		typeof(DialogPlatsSpawnerScr).GetField("PlayerOffsetX", hidden).SetValue(spawner, 1f);
		typeof(DialogPlatsSpawnerScr).GetField("PlayerOffsetY", hidden).SetValue(spawner, 0.45f);
		manager.Shadows = Enumerable.Range(1, 3).Select(i => Obj("Plat Shadow " + i, null, At(0, 0.01f))).ToArray();
		foreach (GameObject shadow in manager.Shadows) shadow.AddComponent<Player3DShadowScr>();
		ends.InitialPlat = Platform("Initial Dialog Plat", new Vector3(Ends.x - 5, 0.35f, 0));
		ends.InitialPlat.GetComponent<DialogPlatformScr>().PlatformSide = Explore_Movement.PlayerRotts.Normal0;
		var count = plats.AddComponent<DialogPlatsVisualGuiScr>();
		count.BaseText = "Platforms: ";
		count.FadeSpeed = 0.2f;
		count.SolidAlpha = 1;
		count.OverColor = Color.white;
		count.DrawRect = new Rect(80, 80, 200, 40);
		count.LettersStyle = new GUIStyle();
		count.DrawBG = Icon(60, 70, 240, 60);

		Watches.Add(() => fight != null ? "ends " + fight.CurrState + ", memory " + fight.CurrMemory.ToString("0.0") + "/" + fight.MaxMemory + ", head " + headScr.CurrState + " HP " + head.CurrentHp + "/" + head.MaxHp + " at x " + fight.HeadObj.transform.position.x.ToString("0") + (fight.LeftFirstCombat ? " (left a combat)" : "") : null);
		Watches.Add(() => fight != null && fight.CurrState == PuzzleFightManagerScr.Staters.Attacking ? "attack: left hand " + fight.LeftHandObjt.GetComponent<PuzzleHandFightScr>().CurrState + ", right hand " + fight.RightHandObjt.GetComponent<PuzzleHandFightScr>().CurrState + ", hat " + hat.CurrState + ", head " + headScr.CurrState : null);
		Watches.Add(() => spawner != null ? "platforms at x " + string.Join(" ", GameObject.FindGameObjectsWithTag("Platform").Select(p => p.transform.position.x.ToString("0.0"))) + ", stored " + spawner.StoredPlats + ", counter " + count.CurrState : null);
	}

	/// <summary>
	/// A hand of the Ends man, 1 to the side of the head's centre and 0.5 lower: rocket aimed 1 s, flying at 8 for
	/// at most 2 s; smash 2 above the player, followed 1.5 s at 4, down at 8 to the floor, up 0.5 s; three shots 0.4 s
	/// apart; beam 1.5 s. Its shooting orb is a child.
	/// </summary>
	static GameObject Hand(string name, float x, PuzzleFightManagerScr fight)
	{
		GameObject go = Obj(name, null, new Vector3(Ends.x + x, 1.1f, 0), fight.HeadObj);
		Box(go, new Vector3(0.6f, 0.6f, 0.6f), true);
		var hand = go.AddComponent<PuzzleHandFightScr>();
		hand.Manager = fight;
		hand.ShotFab = Puff("Ends Shot");
		hand.MemoryCost = 2;
		hand.Damage = 1;
		hand.PushForce = 3;
		hand.BeamOffset = new Vector3(-x / 2, 0, 0);
		hand.Values = Vals(1, 8, 2, 2, 1.5f, 4, Ends.y + 0.3f, 0.5f, 3, 0.4f, 4, 1.5f, 6);
		hand.Anims = Names(name, 14);
		Animated(go, Library(hand.Anims.Select(a => a.Text), tk2dSpriteAnimationClip.WrapMode.Loop));
		GameObject orb = Obj(name + " Orb", null, new Vector3(Ends.x + x, 1.1f, -0.3f), go);
		orb.SetActive(false);
		orb.AddComponent<AudioSource>();
		Animated(orb, Library(new[] { "Shooting Orb Spin" }, tk2dSpriteAnimationClip.WrapMode.Loop));
		var shooter = orb.AddComponent<ShootingPointSphere>();
		Orb(shooter);
		hand.ShootSphere = orb;
		return go;
	}

	/// <summary>The orbs' tuning (ShootingPointSphere, BeamSpherePosHandler): grown to 1 (0.8 side on) by a fifth a frame, pulsing 0.1 over 1 s.</summary>
	static void Orb(dynamic orb)
	{
		orb.FrontSizer = Vector3.one;
		orb.SideSizer = Vector3.one * 0.8f;
		orb.GrowSpeed = orb.ShrinkSpeed = 0.2f;
		orb.RottingSpeed = 90f;
		orb.IdleResizer = 0.1f;
		orb.CurveTime = 1f;
		orb.IdleWoomCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		orb.IdleSound = Silence;
	}

	/// <summary>
	/// A dialog platform (tag "Platform"): its solid box 2 wide and 0.5 high (the first collider, the one it measures
	/// the player against), a trigger around it where it can be picked up, the action icon, the bubble and box sprites
	/// (the second of each makes it the new kind, with the core and outer boxes and the texts), the white overlay.
	/// </summary>
	static GameObject Platform(string name, Vector3 at)
	{
		GameObject go = Obj(name, "Platform", at);
		var plat = go.AddComponent<DialogPlatformScr>();
		plat.Boxer = Box(go, new Vector3(2, 0.3f, 1), false);
		plat.Triggert = Box(go, new Vector3(3, 1.5f, 2), true);
		plat.ActionIcon = Obj(name + " Icon", null, at + new Vector3(0, 1, 0), go);
		GameObject Sprite(string part)
		{
			GameObject child = Obj(name + " " + part, null, at, go);
			child.AddComponent<tk2dSprite>();
			return child;
		}
		plat.DialogObjt = Sprite("Bubble");
		plat.DialogObjt2 = Sprite("Bubble 2");
		plat.WhiterObjt = Sprite("White");
		foreach (string part in new[] { "Box", "Box 2" })
		{
			GameObject box = Sprite(part);
			box.AddComponent<tk2dSpriteAnimator>().Library = Library(Enumerable.Range(0, 2).Select(i => "Dialog Box " + i), tk2dSpriteAnimationClip.WrapMode.Once);
			box.AddComponent<PlayAnimOnEnableScr>();
			if (part == "Box") plat.DialogBoxObjt = box; else plat.DialogBoxObjt2 = box;
		}
		plat.CoreBox = Obj(name + " Core", null, at, go);
		plat.CoreRend = plat.CoreBox.AddComponent<MeshRenderer>();
		plat.CoreRend.material = Resources.Load<Material>("Materials/End Mats/Plats Mats/Dialog Plat Core Mat 1");
		plat.OutterBox = Obj(name + " Outer", null, at, go);
		plat.OutterRend = plat.OutterBox.AddComponent<MeshRenderer>();
		plat.OutterRend.material = Resources.Load<Material>("Materials/End Mats/Plats Mats/Dialog Plat Exo Mat 1");
		plat.TextObjts = new[] { Obj(name + " Text", null, at, go).AddComponent<UnityEngine.UI.Text>() };
		plat.PlayerYOffset = 0.75f;
		plat.PlatformSide = Explore_Movement.PlayerRotts.Right270;
		// [0] how near an alpha counts as there, [1] the white's fade and [3] the bubble's, [2] the see-through alpha
		plat.Values = Vals(0.02f, 5, 0.5f, 5);
		return go;
	}
}
