// The start's scenes for J23 enemies act, the Monitor and the Masked Kid: each as its code reads it, with blank art and silent clips.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>J23: named after the job, as the other enemies rooms.</summary>
	public const string EnemiesRoom6 = "Enemies Room 6", EnemiesRoom7 = "Enemies Room 7";

	/// <summary>The pref the Monitor's ItormonHelperScr sets when it is beaten, the one the game's achievement check reads.</summary>
	public const string ItormonPref = "DefeatedSideItormon1";

	/// <summary>The Monitor's answer icons (SelectionSprites[0] of each choice), in the order of ItormonIconsManagerScr.SelectionsEnums but Error last: a question's base is never the last choice.</summary>
	public static readonly (ItormonIconsManagerScr.SelectionsEnums Choice, string Icon)[] MonitorChoices =
	{
		(ItormonIconsManagerScr.SelectionsEnums.Sword, "Sword Icon"), (ItormonIconsManagerScr.SelectionsEnums.Hammer, "Hammer Icon"),
		(ItormonIconsManagerScr.SelectionsEnums.Slingshot, "Sling Icon"), (ItormonIconsManagerScr.SelectionsEnums.Jump, "Jump Icon"),
		(ItormonIconsManagerScr.SelectionsEnums.Crouch, "Duck Icon"), (ItormonIconsManagerScr.SelectionsEnums.Shield, "Shield Icon"),
		(ItormonIconsManagerScr.SelectionsEnums.Error, "Error Icon"),
	};

	static void RegisterEnemy3Scenes()
	{
		Host.RegisterScene(EnemiesRoom6, BuildEnemiesRoom6);
		Host.RegisterScene(EnemiesRoom7, BuildEnemiesRoom7);
		MonitorWatch();
		KidWatch();
	}

	/// <summary>
	/// J23, from the arrival at x = 0: a Monitor robot (ItormonHelperScr as Itormon) floating about y = 0.9 and patrolling
	/// 1 to 1.5 either side of x = 4. In a fight it waits 2 to 3 s, shows two answer pairs for its 2 s hint ("asked the
	/// right one, answer the left one"), then asks one of them: the player answers with the move (sword, hammer, sling,
	/// jump, duck, shield) or, for the error icon, by doing nothing, within 2 to 3 s. A right answer costs it the strike
	/// and gives the player stamina; a wrong one or none hurts the player 2. Its ask clip (4 s) outlasts the answer time.
	/// Beaten, it breaks, drops to the factory floor, sets its pref, and lies broken on the next arrival.
	/// </summary>
	static void BuildEnemiesRoom6()
	{
		RoomWithBeat(new Vector3(0, 1, 0));
		// the floor tagged as a factory floor, which the broken robot's fall stops on
		GameObject.Find("Floor").tag = "Floor";
		GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().ExplosionsDoerFab = Puff("Explosions");
		EnemyHealthPointsScript monitor = Loops(Foe("Monitor", EnemyHealthPointsScript.TypesOfEnemies.Monitor, new Vector3(4, 0.9f, 0), 6));
		GameObject go = monitor.gameObject;
		monitor.AttackTimes = new[] { 2f, 3f };
		// its sounds [6] [7] count down, [8] asks
		monitor.Sounds.AddRange(Clips(9).Skip(7));
		string[] ask = { "Monitor Pairs Left", "Monitor Pairs Right", "Monitor Ask Left", "Monitor Ask Right" };
		EnemyAttacksBuilder question = monitor.Attacks[0];
		question.AttackName = "Question";
		question.PreAttackAnimLeft = ask[0];
		question.PreAttackAnimRight = ask[1];
		question.AttackAnimLeft = ask[2];
		question.AttackAnimRight = ask[3];
		tk2dSpriteAnimation clips = go.GetComponent<tk2dSpriteAnimator>().Library;
		clips.clips = clips.clips.Concat(Library(ask.Take(2), tk2dSpriteAnimationClip.WrapMode.Once, 20).clips)
			.Concat(Library(ask.Skip(2), tk2dSpriteAnimationClip.WrapMode.Once, 40).clips)
			.Concat(Library(new[] { "Monitor Broken Left", "Monitor Broken Right", "Monitor Drowned" }, tk2dSpriteAnimationClip.WrapMode.Loop).clips).ToArray();
		go.GetComponent<DialogScript>().Dialogs.Add(new DialogBuilder { Name = "Monitor", Line1 = "Bzzt... wrong answer... mine." });

		var robot = go.AddComponent<ItormonHelperScr>();
		robot.EnemType = ItormonHelperScr.FactoryEnemies.Itormon;
		robot.DefeatedPref = ItormonPref;
		robot.DefeatedAnim = "Monitor Broken Left";
		robot.DefeatedAnim2 = "Monitor Broken Right";
		robot.DrownedAnim = "Monitor Drowned";
		robot.Hands = new ItormonHandScr[0];
		// float: 1 to 2 s a bob of 0.05 to 0.1 up; patrol 1 to 1.5 either side at 0.5 to 1
		robot.Values = Vals(0, 0, 0, 1, 2, 0, 0, 0.05f, 0.1f, 0, 0, 0, 1, 1.5f, 0.8f, 0.5f, 1);
		robot.FloatCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		robot.FinalColl = Obj("Final Collider", null, default, go);
		robot.FinalColl.transform.localPosition = Vector3.zero;
		Box(robot.FinalColl, new Vector3(0.6f, 0.6f, 0.6f), false);
		robot.BoxerColl = go.GetComponent<BoxCollider>();
		robot.TalkIcon = Obj("Talk Icon", null, new Vector3(0, 1, 0), go);
		robot.ToDisable = new GameObject[0];
		robot.RayMask = ~0;
		robot.LineDist = 0.6f;
		robot.Sounds = Clips(2);
		go.GetComponent<DeadEnemyScript>().GivenEXP = 20;

		// its screen: black, flickering while it is hurt
		GameObject screenObj = Obj("Monitor Screen", null, default, go);
		screenObj.transform.localPosition = new Vector3(0, 0.1f, 0.01f);
		screenObj.AddComponent<tk2dSprite>();
		var screen = screenObj.AddComponent<ItormonScreenBackScr>();
		screen.EnemSpritter = go.GetComponent<tk2dSprite>();
		screen.EnemScr = monitor;
		screen.HelperScr = robot;
		screen.BlinkColors = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) };
		screen.Filter = Blank;
		screen.ScreenOppacity = 0.3f;
		screen.Values = Vals(0, 0, 0, 0.05f, 0.2f);

		// the icons on its screen
		GameObject iconsObj = Obj("Monitor Icons", null, default, go);
		iconsObj.transform.localPosition = new Vector3(0.1f, 0.1f, 0);
		var icons = iconsObj.AddComponent<ItormonIconsManagerScr>();
		icons.EnemScr = monitor;
		icons.Helper = robot;
		GameObject Icon(string name)
		{
			GameObject icon = Obj(name, null, default, iconsObj);
			icon.AddComponent<tk2dSprite>();
			return icon;
		}
		icons.TopLeftObjt = Icon("Top Left Icon");
		icons.TopRightObjt = Icon("Top Right Icon");
		icons.MidLeftObjt = Icon("Mid Left Icon");
		icons.MidRightObjt = Icon("Mid Right Icon");
		icons.BottomLeftObjt = Icon("Bottom Left Icon");
		icons.BottomRightObjt = Icon("Bottom Right Icon");
		icons.CenterObjts = new[] { Icon("Top Arrow"), Icon("Mid Arrow") };
		icons.BigIconObjt = Icon("Big Icon");
		icons.LeftSelectObjt = Icon("Left Select Icon");
		icons.CenterSelectObjt = Icon("Center Select Arrow");
		icons.RightSelectObjt = Icon("Right Select Icon");
		// idle eyes 2 s, blink 0.2 s
		icons.Values = Vals(0, 0, 0, 2, 0.2f, 0.2f);
		string[] sprites = { "Blank", "One", "Two", "Three", "Question", "Correct", "Wrong", "Attack", "Blank", "Idle Eyes", "Idle Blink", "Flash 1", "Flash 2" };
		icons.SpritesList = sprites.Select((s, i) => new StringsBuilder("Sprite " + i, s)).ToList();
		icons.Selections = MonitorChoices.Select(c => new ItormonSelectionsBuilder
		{
			SelectionName = c.Choice.ToString(),
			Selection = c.Choice,
			SelectionSprites = new[] { c.Icon },
		}).ToList();
		// the rows as the inspector leaves them until a question fills them (Unity gives a serialized class field an empty value)
		icons.TopBaseSelect = new ItormonSelectionsBuilder { SelectionSprites = new string[0] };
		icons.TopCorrectSelect = new ItormonSelectionsBuilder { SelectionSprites = new string[0] };
		icons.MidBaseSelect = new ItormonSelectionsBuilder { SelectionSprites = new string[0] };
		icons.MidCorrectSelect = new ItormonSelectionsBuilder { SelectionSprites = new string[0] };
		icons.BottomBaseSelect = new ItormonSelectionsBuilder { SelectionSprites = new string[0] };
		icons.BottomCorrectSelect = new ItormonSelectionsBuilder { SelectionSprites = new string[0] };
	}

	/// <summary>
	/// J23, from the arrival at x = 0: a Masked Kid standing at x = 4 turned to the player (it neither chases nor patrols:
	/// the walk of one that does freezes its height, which its jump does not undo), on a floor tagged "Floor" (its ground
	/// check). It never strikes first: each time the player readies the sword or hammer it may parry (while its shield,
	/// spawned at the fight's start, holds), block with the shield, punch at once or (sword only) jump over the strike;
	/// against the sling it punches or ducks. Once it has answered or been hurt it punches (2) every 1.5 to 2.5 s; a punch
	/// costs 1 of its 3 stamina, which comes back 0.25 a second, and below 1 it is tired. The scene's beat track (tag
	/// "BeatBox") is what the player's strike reads against it.
	/// </summary>
	static void BuildEnemiesRoom7()
	{
		Room(new Vector3(0, 1, 0));
		GameObject.Find("Floor").tag = "Floor";
		GameObject beat = Obj("Beat", "BeatBox");
		beat.AddComponent<AudioSource>();
		beat.AddComponent<SpectrumDetektor>();
		NumberersSpawnerScr words = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		words.WhiteFlashFab = Puff("White Flash");

		EnemyHealthPointsScript kid = Foe("Masked Kid", EnemyHealthPointsScript.TypesOfEnemies.MaskedKid, new Vector3(4, 0.5f, 0), 10);
		GameObject go = kid.gameObject;
		// its first collider is the body its ducking compares a sling stone with: the capsule, before the box a fight switches off
		Object.DestroyImmediate(go.GetComponent<BoxCollider>());
		Box(go, new Vector3(0.8f, 1, 0.8f), false);
		// its ground check reaches the floor from its middle
		kid.CollsDiffer = 0.6f;
		kid.MaxStamina = 3;
		kid.AttackTimes = new[] { 1.5f, 2.5f };
		kid.StunTimes = new[] { 2f, 3f };
		kid.Attacks[0].AttackName = "Punch";
		// reactions: block [4] [5], parry [6] [7], punch at once [8] [9], dodge [17] [18] (weights); stamina back [11] a
		// frame, tired below [19], a parry gives [20]; jump [13] at gravity times [14], falling at most [15]; parry light [21]
		float[] values = { 0, 0, 0, 0, 4, 6, 4, 6, 4, 6, 0, 0.005f, 0, 5, 1, 6, 0, 4, 6, 1, 1, 2, 0 };
		for (int i = 0; i < values.Length; i++) kid.Values[i].ParamValue = values[i];
		// the idles, walks, jumps, ducks, stuns and tired poses loop; its hurt clips [12] [13] play once, their end sends it on
		tk2dSpriteAnimation clips = go.GetComponent<tk2dSpriteAnimator>().Library;
		foreach (int i in new[] { 0, 1, 4, 5, 6, 7, 8, 9, 10, 11, 16, 17, 18, 19 }) clips.clips[i].wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		// the shield it always gets at a fight's start (ShieldChance 100), found by its clone's name
		kid.ShieldChance = 100;
		GameObject shield = Obj("Kid Shield", "Shield");
		shield.AddComponent<MeshRenderer>();
		Box(shield, new Vector3(0.8f, 1, 0.8f), true);
		shield.AddComponent<ShieldScript>().Hp = 4;
		kid.ShieldPrefab = Host.MakePrefab(shield).transform;
		kid.BlowParticles = Effects("Parry Sparks", go);
		var dust = Obj("Kid Dust", null, default, go).AddComponent<EnemMkDusterScr>();
		dust.EnemScr = kid;
		dust.LeftDuster = Puff("Kid Dust Left");
		dust.RightDuster = Puff("Kid Dust Right");
		dust.Values = Vals(0, 0, 0.3f);
		dust.Offset = new Vector3(0.3f, -0.5f, 0);
	}

	/// <summary>The Monitor's screen: its icons' state, the pairs it shows (asked -> answer) and the question.</summary>
	static void MonitorWatch()
	{
		Watches.Add(() =>
		{
			if (Application.loadedLevelName != EnemiesRoom6) return null;
			var icons = Object.FindObjectOfType<ItormonIconsManagerScr>();
			if (icons == null) return null;
			string Shown(GameObject icon) => icon.activeSelf ? icon.GetComponent<tk2dSprite>().CurrentSprite.name : null;
			switch (icons.CurrState)
			{
				case ItormonIconsManagerScr.Staters.ShowingAllSelections:
					return "Monitor screen pairs: " + Shown(icons.TopRightObjt) + " -> " + Shown(icons.TopLeftObjt) + ", " + Shown(icons.MidRightObjt) + " -> " + Shown(icons.MidLeftObjt);
				case ItormonIconsManagerScr.Staters.AwaitingResponse:
					return "Monitor screen asks: " + Shown(icons.RightSelectObjt) + " -> ?";
				case ItormonIconsManagerScr.Staters.IdleActive:
					return "Monitor screen idle";
				default:
					return "Monitor screen " + icons.CurrState + (icons.BigIconObjt.activeSelf ? ": " + Shown(icons.BigIconObjt) : "");
			}
		});
	}

	/// <summary>The Masked Kid's answer to the player's move (its hide state) while it answers, and its shield's HP.</summary>
	static void KidWatch()
	{
		Watches.Add(() =>
		{
			if (Application.loadedLevelName != EnemiesRoom7) return null;
			var kid = Object.FindObjectOfType<EnemyHealthPointsScript>();
			if (kid == null || !kid.InCombat) return null;
			var shield = GameObject.Find("Kid Shield(Clone)");
			string answer = kid.CurrCombatState == EnemyHealthPointsScript.CombatStates.Responding || kid.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondResponding || kid.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondMoveIn
				? kid.CurrHideState + " (" + new[] { "parry", "block", "punch", "dodge" }[(int)kid.CurrHideState] + ")" : "-";
			return "Masked Kid answers " + answer + (shield != null ? ", shield HP " + shield.GetComponent<ShieldScript>().Hp + (shield.GetComponent<ShieldScript>().HideState == ShieldScript.HideStaters.Showed ? " up" : " hidden") : ", no shield");
		});
	}
}
