// J25 combat tutorials, a scene each where their code differs: only the objects and inspector values their scripts read.
// No scene of the game's code names them, so they are named after the job. A new game gives each tutorial's pref 1
// (TutorialPrefs); a tutorial that ends or is skipped sets its pref 0 and never runs again.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string FirstTutorial = "First Tutorial Fights", HammerTutorial = "Hammer Tutorial Fight",
		TalkTutorial = "Talk Potion Bribe Tutorial Fight", BurstTutorial = "Burst Tutorial Fight",
		CombatTutorial = "Combat Tutorial";

	/// <summary>
	/// The prefs a new game sets 1 for the tutorials: TutorialScr's own, each manager's EnablingPref, and the sword
	/// button's AblingPref (the sword is there from the start; the other buttons' prefs are 0 until their lesson shows them).
	/// </summary>
	public static readonly string[] TutorialPrefs = { "CombatTutorial", "FirstTutorial", "ThirdTutorial", "FourthTutorial", "SecondTutorial", "FifthTutorial", "SixthTutorial", "SwordButtonShown" };

	static readonly string[] TutorialRooms = { FirstTutorial, HammerTutorial, TalkTutorial, BurstTutorial, CombatTutorial };

	static void RegisterCombatTutorialScenes()
	{
		Host.RegisterScene(FirstTutorial, BuildFirstTutorial);
		Host.RegisterScene(HammerTutorial, BuildHammerTutorial);
		Host.RegisterScene(TalkTutorial, BuildTalkTutorial);
		Host.RegisterScene(BurstTutorial, BuildBurstTutorial);
		Host.RegisterScene(CombatTutorial, BuildCombatTutorial);
		Watches.Add(TutorialWatch);
	}

	/// <summary>
	/// The first, third and fourth tutorials (the third and fourth run the first's code) in a row, each with its own
	/// Aminowana (2 HP, one sword strike) 6 apart from x = 4: the fight starting tells its lines, and the fight goes on.
	/// </summary>
	static void BuildFirstTutorial()
	{
		Room(new Vector3(0, 1, 0));
		SilentBeat();
		TutorialArrow();
		string[] names = { "First", "Third", "Fourth" };
		for (int i = 0; i < names.Length; i++)
		{
			EnemyHealthPointsScript foe = Foe(names[i] + " Tutorial Aminowana", EnemyHealthPointsScript.TypesOfEnemies.Aminowanas, new Vector3(4 + 6 * i, 0.5f, 0), 2);
			GameObject tut = Obj(names[i] + " Tutorial Manager");
			FirstTutorialManagerScr man = i == 0 ? tut.AddComponent<FirstTutorialManagerScr>() : i == 1 ? tut.AddComponent<ThirdTutorialManagerScr>() : tut.AddComponent<FourthTutorialManagerScr>();
			man.EnablingPref = names[i] + "Tutorial";
			man.TutorialEnemy = foe.gameObject;
			man.DialogObjt = TutorialDialog(names[i] + " Tutorial Dialog");
			man.Dialogs.Add(TutorLines(names[i] + " lesson: strike with the sword.", "Hold the skip button to skip a lesson."));
			SkipPrompt(tut);
		}
	}

	/// <summary>
	/// The fifth tutorial, the hammer: an Aminowana (4 HP) to the left of the arrival; once the fight starts the hammer
	/// button is shown, the arrow points at it, `joystick button 1` held and let go swings it (2 damage), and the fight
	/// goes on after the last lines.
	/// </summary>
	static void BuildHammerTutorial()
	{
		Room(new Vector3(0, 1, 0));
		SilentBeat();
		TutorialArrow();
		EnemyHealthPointsScript foe = Foe("Hammer Tutorial Aminowana", EnemyHealthPointsScript.TypesOfEnemies.Aminowanas, new Vector3(-4, 0.5f, 0), 4);
		GameObject tut = Obj("Fifth Tutorial Manager");
		var man = tut.AddComponent<FifthTutorialManagerScr>();
		man.EnablingPref = "FifthTutorial";
		man.TutorialEnemy = foe.gameObject;
		man.AnchorObjt = Obj("Tutorial Anchor");
		man.DialogObjt = TutorialDialog("Fifth Tutorial Dialog");
		man.LimitersManager = Limiters("Hammer Button");
		man.Dialogs.Add(TutorLines("Time for a heavier blow."));
		man.Dialogs.Add(TutorLines("Hold the hammer button, then let go."));
		man.Dialogs.Add(TutorLines("That one hurt!"));
		// [2] [3] [4] the hurt pause's start, end and now; [5] its length
		man.Values = Enumerable.Range(0, 6).Select(i => new FloatsBuilder("Value " + i, i == 5 ? 1 : 0)).ToList();
		man.ArrowPosOffset = new Vector2(0, 0.5f);
		SkipPrompt(tut);
	}

	/// <summary>
	/// The second tutorial: talk, potion and bribe. Four potions on the way in (the fourth, past MaxPotions at full
	/// health, turns into 5 coins) and a coin for the bribe, then an Aminowana (6 HP) that takes bribes. The player's
	/// first strike starts the lessons: `axis 1 Combat X` talks, the enemy bites, `axis -1 Combat X` drinks, `joystick
	/// button 6` bribes.
	/// </summary>
	static void BuildTalkTutorial()
	{
		Room(new Vector3(0, 1, 0));
		SilentBeat();
		TutorialArrow();
		for (int i = 0; i < 4; i++) Box(Obj("Potion " + i, "Potion", new Vector3(1 + 0.6f * i, 0.25f, 0)), new Vector3(0.3f, 0.5f, 1), false);
		// the bribe lesson's coin, for a player who comes in hurt (the fourth potion is then drunk, not sold)
		GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().SpawnCoinDropM(new Vector3(3.4f, 0.25f, 0), 1);
		EnemyHealthPointsScript foe = Foe("Talk Tutorial Aminowana", EnemyHealthPointsScript.TypesOfEnemies.Aminowanas, new Vector3(6, 0.5f, 0), 6);
		foe.gameObject.AddComponent<EnemyBribeScr>();
		foe.GetComponent<DialogScript>().Dialogs.Add(new DialogBuilder { Name = "Aminowana", Line1 = "You talk to me? I bite!" });
		GameObject tut = Obj("Second Tutorial Manager");
		var man = tut.AddComponent<SecondTutorialManagerScr>();
		man.EnablingPref = "SecondTutorial";
		man.TutorialEnemy = foe.gameObject;
		man.AnchorObjt = Obj("Tutorial Anchor");
		man.DialogObjt = TutorialDialog("Second Tutorial Dialog");
		man.LimitersManager = Limiters("Potion Button", "Talk Button");
		man.PointAtBribeObjt = Obj("Bribe Pointer", null, new Vector3(5, 2, 0));
		man.ArrowPosOffsets = new[] { new Vector2(0, 0.5f), new Vector2(0, 0.5f) };
		man.BribePointOffset = new Vector2(0, 0.5f);
		string[][] lines =
		{
			new[] { "Hold on! Some enemies can be talked to." },
			new[] { "Push right to talk." },
			new[] { "It is about to bite. Watch out!" },
			new[] { "Hurt? Push left to drink a potion." },
			new[] { "It took the coin. Now finish the fight!" },
			new[] { "Not much of a talker. Here, take a potion." },
			new[] { "Some enemies like coins." },
			new[] { "Press the bribe button to give one." },
		};
		man.Dialogs = lines.Select(l => TutorLines(l)).ToList();
		// [2] [3] [4] the hurt pause's start, end and now; [5] its length
		man.Values = Enumerable.Range(0, 6).Select(i => new FloatsBuilder("Value " + i, i == 5 ? 1 : 0)).ToList();
		SkipPrompt(tut);
	}

	/// <summary>
	/// The sixth tutorial, burst: a Pvt Salty (10 HP) to the right, and the music's beat track (silent, so no strike is
	/// on the beat). The burst prompt slides in, the arrow shows it and the meter (filled by the lesson), `joystick
	/// button 4` and `5` together enter burst, and two `joystick button 2` strikes hit in it.
	/// </summary>
	static void BuildBurstTutorial()
	{
		Room(new Vector3(0, 1, 0));
		TutorialArrow();
		GameObject beat = Obj("BeatSoul", "BeatBox");
		beat.AddComponent<AudioSource>();
		beat.AddComponent<SpectrumDetektor>();
		EnemyHealthPointsScript foe = Foe("Burst Tutorial Pvt Salty", EnemyHealthPointsScript.TypesOfEnemies.PvtSalty, new Vector3(4, 0.5f, 0), 10);
		foe.ChargeTime = 1;
		GameObject tut = Obj("Sixth Tutorial Manager");
		var man = tut.AddComponent<SixthTutorialManagerScr>();
		man.EnablingPref = "SixthTutorial";
		man.TutorialEnemy = foe.gameObject;
		man.AnchorObjt = Obj("Tutorial Anchor");
		man.DialogObjt = TutorialDialog("Sixth Tutorial Dialog");
		man.LimitersManager = Limiters("Sword Button");
		man.ArrowPosOffsets = new[] { new Vector2(0, 0.5f), new Vector2(0, 0.5f), new Vector2(0, 0.5f) };
		string[] lines =
		{
			"Feel the music? Time to burst.", "This is your burst prompt.", "Your meter is full.",
			"Burst! Now strike with the sword.", "Well done.", "Back to the fight!",
		};
		man.Dialogs = lines.Select(l => TutorLines(l)).ToList();
		// [3] how near the prompt must slide, [4] the wait before the meter, [7] how long a shoulder press waits for the
		// other, [9] the strikes in burst after the first, [10] the wait before the last lines; the rest are times kept
		float[] values = { 0, 0, 0, 0.05f, 0.5f, 0, 0, 0.3f, 0, 1, 0.5f };
		man.Values = values.Select((v, i) => new FloatsBuilder("Value " + i, v)).ToList();
		SkipPrompt(tut);
	}

	/// <summary>
	/// TutorialScr, the combat tutorial the "CombatTutorial" pref runs: a shield stand, an Aminowana (20 HP) to the
	/// right, the camera's music box with its beat track. Once the fight starts on the ground the tutorial talks through 17 lines, the
	/// page on show (DialogActions[i] is page i) driving the HUD, the sword, hammer and sling strikes, the shield's
	/// block, the enemy's strike into it, the counter and the strike on the beat; after the last line the fight is
	/// the player's.
	/// </summary>
	static void BuildCombatTutorial()
	{
		Room(new Vector3(0, 1, 0));
		GameObject music = Obj("Music Box", "MusicBox", default, GameObject.FindWithTag("MainCamera"));
		music.AddComponent<AudioSource>();
		var box = music.AddComponent<MusicBoxScript>();
		box.BattleSoul = music.AddComponent<AudioSource>();
		GameObject beat = Obj("Beat", "BeatBox", default, music);
		box.BeatSoul = beat.AddComponent<AudioSource>();
		beat.AddComponent<SpectrumDetektor>();
		box.DualSoul = music.AddComponent<AudioSource>();
		box.DualBattleSoul = music.AddComponent<AudioSource>();
		// the shield the lesson raises, from a stand as in the fight room
		var stand = Obj("Shield Stand").AddComponent<PrefOnEnable>();
		foreach (var (pref, value) in new[] { ("CanUseShield1", "1"), ("UnbrokenShield", "1"), ("TempShieldDurability", "10") })
			stand.ListOfPref.Add(new PrefTestSetterBuilder { Pref = pref, Value = value, Typer = PrefTestSetterBuilder.Typers.Int });
		Foe("Tutorial Aminowana", EnemyHealthPointsScript.TypesOfEnemies.Aminowanas, new Vector3(4, 0.5f, 0), 20);
		GameObject go = Obj("Combat Tutorial");
		go.AddComponent<AudioSource>();
		DialogScript talk = Talker(go);
		talk.BounceTime = 0.2f;
		string[] lines =
		{
			"A fight! Let me show you.", "Left is a potion.", "That one is running away.", "Up is attacking.",
			"These are your weapons.", "The sword strikes at once.", "The hammer is slower...", "...and hits hard.",
			"The slingshot shoots from afar.", "Like so.", "Hold up the shield...", "...and it takes the blow.",
			"Let go of it.", "Raise it just as the blow lands...", "...and you counter: it is stunned.",
			"Strike on the beat for more.", "Now it is your fight.",
		};
		talk.Dialogs = lines.Select(l => new DialogBuilder { Name = "Tutor", Line1 = l }).ToList();
		var tut = go.AddComponent<TutorialScr>();
		tut.OtherTut = Obj("Tutorial Camera Spot");
		tut.DialogActions = Enumerable.Range(0, 17).Select(i => new FloatsBuilder("Page " + i, i)).ToList();
		tut.ActionBoolers = Enumerable.Range(0, 9).Select(_ => new BoolsBuilder()).ToList();
	}

	/// <summary>
	/// The prompts that show the buttons of the player's HUD (found by name) one at a time for the tutorials: each fades
	/// in over its button in 0.4 s, flashes 0.3 s and fades out in 0.4 s, and sets its pref. A room holds the prompts of
	/// the buttons its lesson shows: a prompt hides its button until then, and the buttons go with the player, so one
	/// hidden in a room whose lesson never shows it would stay hidden, not to be found by the next room's prompt.
	/// </summary>
	static CombatLimitersManagerScr Limiters(params string[] lessonButtons)
	{
		var man = Obj("Combat Limiters").AddComponent<CombatLimitersManagerScr>();
		man.CurrState = CombatLimitersManagerScr.Staters.FullyColapsed;
		man.Particlers = new[] { Obj("Stars 0", null, default, man.gameObject), Obj("Stars 1", null, default, man.gameObject) }.Select(o => o.AddComponent<ParticleSystem>()).ToArray();
		CombatObjtAblerScr Abler(string button, string pref)
		{
			if (!lessonButtons.Contains(button)) return null;
			GameObject go = Obj(button + " Prompt", null, default, man.gameObject);
			go.AddComponent<tk2dSprite>();
			var abler = go.AddComponent<CombatObjtAblerScr>();
			abler.TargetObjName = button;
			abler.AblingPref = pref;
			abler.KeyboardSprite = abler.ControllerSprite = button;
			abler.Values = new[] { 0, 0, 0, 0.05f, 0.3f, 0.05f }.Select((v, i) => new FloatsBuilder("Value " + i, v)).ToList();
			abler.WhiteFilter = Blank;
			abler.Manager = man;
			abler.StarsColor = Color.white;
			return abler;
		}
		man.HammerAbler = Abler("Hammer Button", "HammerButtonShown");
		man.PotionAbler = Abler("Potion Button", "PotionButtonShown");
		man.TalkAbler = Abler("Talk Button", "TalkButtonShown");
		man.SwordAbler = Abler("Sword Button", "SwordButtonShown");
		return man;
	}

	/// <summary>A tutorial's talk: lines said by the tutor, a dialog bubble of its own that the manager turns on.</summary>
	static DialogPrefChooserScript TutorLines(params string[] lines) =>
		new DialogPrefChooserScript { Dialogs = lines.Select(l => new DialogBuilder { Name = "Tutor", Line1 = l }).ToList() };

	static GameObject TutorialDialog(string name)
	{
		GameObject go = Obj(name);
		go.AddComponent<AudioSource>();
		Talker(go).BounceTime = 0.2f;
		return go;
	}

	/// <summary>The arrow the tutorials point with, found by its name; its renderer shows it.</summary>
	static void TutorialArrow()
	{
		GameObject arrow = Obj("Tutorial Arrow Fab");
		arrow.AddComponent<MeshRenderer>().enabled = false;
		arrow.AddComponent<TutArrowFabScr>();
	}

	/// <summary>The skip prompt of one tutorial: fades in once its fight has begun, fades out when the tutorial ends.</summary>
	static void SkipPrompt(GameObject tutorial)
	{
		var skip = Obj(tutorial.name + " Skip Prompt").AddComponent<TutSkipGuiScr>();
		skip.TutObjt = tutorial;
		skip.KeyboardIcon = skip.ControllerIcon = Blank;
		skip.DrawRect = new Rect(1900, 1400, 128, 64);
		skip.Colort = skip.UnpressedColor = skip.PressedColor = Color.white;
		skip.UnpressedAlpha = 0.6f;
		skip.PressedAlpha = 1;
		skip.FadeSpeed = 2;
		skip.CurrState = TutSkipGuiScr.Staters.Inactive;
	}

	/// <summary>
	/// While a tutorial room is loaded: each running tutorial's state, the skip prompts showing, the arrow, and the enemy
	/// in the fight with its HP.
	/// </summary>
	static string TutorialWatch()
	{
		if (!TutorialRooms.Contains(Application.loadedLevelName)) return null;
		var tuts = Object.FindObjectsOfType<MonoBehaviour>().Select(m => m switch
		{
			FirstTutorialManagerScr t => t.name.Split(' ')[0] + " " + t.CurrState,
			SecondTutorialManagerScr t => "Second " + t.CurrState,
			FifthTutorialManagerScr t => "Fifth " + t.CurrState,
			SixthTutorialManagerScr t => "Sixth " + t.CurrState,
			TutorialScr t => "combat " + t.CurrState + (t.CurrState == TutorialScr.States.Talking ? " page " + t.GetComponent<DialogScript>().CurrentDialog : ""),
			_ => null,
		}).Where(t => t != null);
		var skips = Object.FindObjectsOfType<TutSkipGuiScr>().Where(s => s.CurrState != TutSkipGuiScr.Staters.Inactive).Select(s => "skip prompt " + s.CurrState);
		var arrow = Object.FindObjectsOfType<TutArrowFabScr>().Select(a => "arrow " + a.CurrState);
		var foes = Object.FindObjectsOfType<EnemyHealthPointsScript>().Where(f => f.InCombat).Select(f => f.name + " HP " + f.HP);
		return "tutorials: " + string.Join("; ", (tuts.Any() ? tuts : new[] { "none running" }).Concat(skips).Concat(arrow).Concat(foes));
	}
}
