// J25 combat tutorials, a scene each where their code differs: only the objects and inspector values their scripts read.
// No scene of the game's code names them, so they are named after the job. A new game gives each tutorial's pref 1
// (TutorialPrefs); a tutorial that ends or is skipped sets its pref 0 and never runs again.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public const string FirstTutorial = "First Tutorial Fights";

	/// <summary>The prefs that let a tutorial run, 1 from a new game: TutorialScr's own, then each manager's EnablingPref.</summary>
	public static readonly string[] TutorialPrefs = { "CombatTutorial", "FirstTutorial", "ThirdTutorial", "FourthTutorial" };

	static readonly string[] TutorialRooms = { FirstTutorial };

	static void RegisterCombatTutorialScenes()
	{
		Host.RegisterScene(FirstTutorial, BuildFirstTutorial);
		Watches.Add(TutorialWatch);
	}

	/// <summary>
	/// The first, third and fourth tutorials (the third and fourth run the first's code) in a row, each with its own
	/// Aminowana (2 HP, one sword strike) 6 apart from x = 4: the fight starting tells its lines, and the fight goes on.
	/// </summary>
	static void BuildFirstTutorial()
	{
		Room(new Vector3(0, 1, 0));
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
			man.Dialogs.Add(Lines(names[i] + " lesson: strike with the sword.", "Hold the skip button to skip a lesson."));
			SkipPrompt(tut);
		}
	}

	/// <summary>A tutorial's talk: lines said by the tutor, a dialog bubble of its own that the manager turns on.</summary>
	static DialogPrefChooserScript Lines(params string[] lines) =>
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

	/// <summary>Each running tutorial's state, the skip prompts showing and the arrow, while a tutorial room is loaded.</summary>
	static string TutorialWatch()
	{
		if (!TutorialRooms.Contains(Application.loadedLevelName)) return null;
		var tuts = Object.FindObjectsOfType<MonoBehaviour>().Select(m => m switch
		{
			FirstTutorialManagerScr t => t.name.Split(' ')[0] + " " + t.CurrState,
			_ => null,
		}).Where(t => t != null);
		var skips = Object.FindObjectsOfType<TutSkipGuiScr>().Where(s => s.CurrState != TutSkipGuiScr.Staters.Inactive).Select(s => s.name.Split(' ')[0] + " " + s.CurrState);
		var arrow = Object.FindObjectOfType<TutArrowFabScr>();
		return "tutorials: " + string.Join(", ", tuts) + "; skip prompt: " + string.Join(", ", skips) + "; arrow " + arrow?.CurrState;
	}
}
