// The start's scenes for J23 enemies act, the last types: each as its code reads it, with blank art and silent clips.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>J23: named after the job, as the other enemies rooms.</summary>
	public const string EnemiesRoom4 = "Enemies Room 4", EnemiesRoom5 = "Enemies Room 5";

	static void RegisterEnemy2Scenes()
	{
		Host.RegisterScene(EnemiesRoom4, BuildEnemiesRoom4);
		Host.RegisterScene(EnemiesRoom5, BuildEnemiesRoom5);
		HideWatch();
	}

	/// <summary>
	/// J23, from the arrival at x = 0: to the left a Zompo at x = -4 hidden underground until the player comes within 1.5 (then
	/// Outside, where only the hammer reaches it; its grave, the BlowieNpcObject, stays where it stood); to the right a Batty
	/// perched at (10, 2.5) facing left: a player within 3 to its left and below the perch makes it dive through
	/// where the player stood, wait 1.5 s 1 past it (solid then, its body stretched down toward a player below it, so a player touching it fights it) and fly up to
	/// its other perch at (6, 2.5), from where it watches to the right.
	/// </summary>
	static void BuildEnemiesRoom4()
	{
		RoomWithBeat(new Vector3(0, 1, 0));
		EnemyHealthPointsScript zompo = Loops(Foe("Zompo", EnemyHealthPointsScript.TypesOfEnemies.Zompos, new Vector3(-4, 0.5f, 0), 4));
		zompo.InitialOffset = 1.5f;
		zompo.HeighDiff = 1;
		zompo.AttackTimes = new[] { 2.5f, 3f };
		zompo.BlowieNpcObject = Obj("Zompo Grave", null, default, zompo.gameObject);
		zompo.BlowieNpcObject.transform.localPosition = Vector3.zero;

		EnemyHealthPointsScript batty = Loops(Foe("Batty", EnemyHealthPointsScript.TypesOfEnemies.Battys, new Vector3(10, 2.5f, 0), 4));
		batty.GetComponent<Rigidbody>().useGravity = false;
		var dive = batty.gameObject.AddComponent<SphereCollider>();
		dive.radius = 0.3f;
		batty.InitialPos = batty.transform.position;
		batty.SecondaryPos = new Vector3(6, 2.5f, 0);
		batty.InitialOffset = 3;
		batty.DetectFrac = batty.DetectMult = 1;
		batty.HeighDiff = 3;
		batty.ChargeTime = 1.5f;
		batty.ChaseSpeed = 3;
		batty.TackleOffset = -1;
		batty.BattiesSafeOffset = 0.2f;
		batty.CollsDiffer = 1;
	}

	/// <summary>
	/// J23, from the arrival at x = 0: to the right a beatable Blowie ghost patrolling 4 to 8, which stops and blows
	/// (an exclamation, its blow clip, its blow particles on) while the player is within 1.5 of it; to the left, at
	/// x = -8, the trigger (OnTriggerEnabler, used once) that switches on the moth waiting
	/// above at (-9, 3): it comes down onto the player, grabs the player and carries the player up for 6 s, then lets go and is gone.
	/// </summary>
	static void BuildEnemiesRoom5()
	{
		RoomWithBeat(new Vector3(0, 1, 0));
		GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().ExclamationFab = Puff("Exclamation");
		EnemyHealthPointsScript blowie = Ghost("Blowie", 6);
		blowie.BeatableGhost = true;
		blowie.Patrols = true;
		blowie.DistanceDiff = 2;
		blowie.ChaseSpeed = 1;
		blowie.ExclamationOffset = new Vector3(0, 1, 0);
		// a counter stuns it 3 to 4 s, time for a strike
		blowie.StunTimes = new[] { 3f, 4f };

		EnemyHealthPointsScript moth = Loops(Foe("Moth", EnemyHealthPointsScript.TypesOfEnemies.Interacting, new Vector3(-9, 3, 0), 4));
		moth.InteractionType = EnemyHealthPointsScript.TypeOfEnemyInteraction.Moth;
		moth.GetComponent<Rigidbody>().useGravity = false;
		moth.ChaseSpeed = 0.3f;
		// the deadline (game time) after which a moth that has not reached the player gives up: none here
		moth.Values[0].ParamValue = float.MaxValue;
		moth.gameObject.SetActive(false);
		Moth = moth.gameObject;
		GameObject trigger = Obj("Moth Trigger", null, new Vector3(-8, 0.5f, 0));
		Box(trigger, new Vector3(0.5f, 1, 1), true);
		var enabler = trigger.AddComponent<OnTriggerEnabler>();
		enabler.ToEnable = new[] { moth.gameObject };
		enabler.Use = OnTriggerEnabler.UseType.SingleUse;
	}

	/// <summary>The moth of the scene last built (kept here, as an inactive object is not found by name).</summary>
	static GameObject Moth;

	/// <summary>A Blowie ghost standing at x, noticing a player within 1.5 across and 1 up or down, with its two lights and its blow particles.</summary>
	static EnemyHealthPointsScript Ghost(string name, float x)
	{
		EnemyHealthPointsScript ghost = Loops(Foe(name, EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie, new Vector3(x, 0.5f, 0), 4));
		ghost.InitialOffset = 1.5f;
		ghost.HeighDiff = 1;
		ghost.Values[6].ParamValue = 0.1f;
		ghost.EnemLights = new[] { Effects("Light 0", ghost.gameObject), Effects("Light 1", ghost.gameObject) }.Select(l => l.GetComponent<Light>()).ToArray();
		ghost.EnemLights[0].intensity = 2;
		ghost.BlowParticles = Effects("Blow Particles", ghost.gameObject);
		tk2dSpriteAnimation clips = ghost.GetComponent<tk2dSpriteAnimator>().Library;
		clips.clips = clips.clips.Concat(Library(new[] { "Blowie R Blow", "Blowie L Blow" }, tk2dSpriteAnimationClip.WrapMode.Once, 10).clips).ToArray();
		return ghost;
	}

	/// <summary>What a Zompo and a Batty show besides the fight: the Zompo's hide state, the Batty's tackle state.</summary>
	static void HideWatch()
	{
		Watches.Add(() =>
		{
			if (Application.loadedLevelName != EnemiesRoom4) return null;
			var shown = Object.FindObjectsOfType<EnemyHealthPointsScript>().Where(f => !f.InCombat && f.HP > 0).Select(f =>
				f.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos ? f.name + " " + f.CurrHideState
				: f.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Battys ? f.name + " " + f.CurrTackle + (f.CurrTackle == EnemyHealthPointsScript.TacklingStates.Tackling || f.CurrTackle == EnemyHealthPointsScript.TacklingStates.Returning ? "" : string.Format(System.Globalization.CultureInfo.InvariantCulture, " at ({0:0.0}, {1:0.0})", f.transform.position.x, f.transform.position.y)) : null).Where(s => s != null).ToArray();
			return shown.Length == 0 ? null : string.Join(" | ", shown);
		});
		Watches.Add(() =>
		{
			if (Application.loadedLevelName != EnemiesRoom5) return null;
			var shown = Object.FindObjectsOfType<EnemyHealthPointsScript>().Where(f => f.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie && !f.InCombat)
				.Select(f => f.name + (f.BlowParticles.activeSelf ? " blowing" : " patrolling")).ToList();
			if (Moth != null) shown.Add("Moth " + (!Moth.activeSelf ? "off" : Moth.GetComponent<EnemyHealthPointsScript>().BeatableGhost ? "carrying" : "coming"));
			return string.Join(" | ", shown);
		});
	}
}
