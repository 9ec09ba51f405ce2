// The start's scenes for J23 enemies act, the last types: each as its code reads it, with blank art and silent clips.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>J23: named after the job, as the other enemies rooms.</summary>
	public const string EnemiesRoom4 = "Enemies Room 4";

	static void RegisterEnemy2Scenes()
	{
		Host.RegisterScene(EnemiesRoom4, BuildEnemiesRoom4);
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
		Room(new Vector3(0, 1, 0));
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

	/// <summary>What a Zompo and a Batty show besides the fight: the Zompo's hide state, the Batty's tackle state.</summary>
	static void HideWatch()
	{
		Watches.Add(() =>
		{
			if (Application.loadedLevelName != EnemiesRoom4) return null;
			var shown = Object.FindObjectsOfType<EnemyHealthPointsScript>().Where(f => !f.InCombat).Select(f =>
				f.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos ? f.name + " " + f.CurrHideState
				: f.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Battys ? f.name + " " + f.CurrTackle + (f.CurrTackle == EnemyHealthPointsScript.TacklingStates.Tackling || f.CurrTackle == EnemyHealthPointsScript.TacklingStates.Returning ? "" : string.Format(System.Globalization.CultureInfo.InvariantCulture, " at ({0:0.0}, {1:0.0})", f.transform.position.x, f.transform.position.y)) : null).Where(s => s != null).ToArray();
			return shown.Length == 0 ? null : string.Join(" | ", shown);
		});
	}
}
