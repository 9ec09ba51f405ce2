// The start's scenes for J23 enemies act: the enemy types the first enemies room leaves out, each as its code reads it.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>J23: named after the job, as the first enemies room.</summary>
	public const string EnemiesRoom2 = "Enemies Room 2", EnemiesRoom3 = "Enemies Room 3";

	/// <summary>The types of the second room that run the shared roam, chase and attack cycle, left to right.</summary>
	public static readonly EnemyHealthPointsScript.TypesOfEnemies[] Roster2 =
	{
		EnemyHealthPointsScript.TypesOfEnemies.Monkan, EnemyHealthPointsScript.TypesOfEnemies.BeeBoop,
		EnemyHealthPointsScript.TypesOfEnemies.PartyGhost, EnemyHealthPointsScript.TypesOfEnemies.Volcanoid,
	};

	static void RegisterCombatEnemyScenes()
	{
		Host.RegisterScene(EnemiesRoom2, BuildEnemiesRoom2);
		Host.RegisterScene(EnemiesRoom3, BuildEnemiesRoom3);
	}

	/// <summary>
	/// A chaser as the first room's, in reach 3 either side of where it stands (1 up or down), that looks ahead only 0.3
	/// (less than its half width), so it comes on until it bumps into the player.
	/// </summary>
	static EnemyHealthPointsScript Chaser(EnemyHealthPointsScript.TypesOfEnemies type, string name, float x)
	{
		EnemyHealthPointsScript foe = Loops(Foe(name, type, new Vector3(x, 0.5f, 0), 4));
		foe.CanChase = true;
		foe.DistanceDiff = 3;
		foe.HeighDiff = 1;
		foe.ChaseSpeed = 1.5f;
		foe.RowDistance = 0.3f;
		return foe;
	}

	/// <summary>The stunned ([10] [11]) and tired ([12] [13]) poses loop until the enemy's code plays another clip.</summary>
	static EnemyHealthPointsScript Loops(EnemyHealthPointsScript foe)
	{
		tk2dSpriteAnimation clips = foe.GetComponent<tk2dSpriteAnimator>().Library;
		for (int i = 10; i < 14; i++) clips.clips[i].wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		return foe;
	}

	/// <summary>
	/// J23, walking right from x = -28 (the floor's left end is -30): a Monkan, a BeeBoop, a Party Ghost and a
	/// Volcanoid 7 apart, chasing as the first room's; the Volcanoid runs out of stamina after one attack and lies
	/// worn out (SecondaryIdle), the one state in which strikes reach it. The scene's beat track (tag "BeatBox") is what
	/// the player's strike reads against it.
	/// </summary>
	static void BuildEnemiesRoom2()
	{
		Room(new Vector3(-28, 1, 0));
		GameObject beat = Obj("Beat", "BeatBox");
		beat.AddComponent<AudioSource>();
		beat.AddComponent<SpectrumDetektor>();
		for (int i = 0; i < Roster2.Length; i++) Chaser(Roster2[i], Roster2[i].ToString(), -22 + 7 * i);
		GameObject.Find("Volcanoid").GetComponent<EnemyHealthPointsScript>().MaxStamina = 1;
	}

	/// <summary>
	/// J23: to the right of the arrival an Itzy spider hanging on its thread, climbing and dropping 0.5 about y = 1; to
	/// the left two Aminowanas standing 1 apart, both in reach of a player come 2 left.
	/// </summary>
	static void BuildEnemiesRoom3()
	{
		Room(new Vector3(0, 1, 0));
		EnemyHealthPointsScript itzy = Loops(Foe("ItzySpider", EnemyHealthPointsScript.TypesOfEnemies.ItzySpider, new Vector3(4, 1, 0), 4));
		itzy.GetComponent<Rigidbody>().useGravity = false;
		itzy.HeighDiff = 0.5f;
		itzy.ChaseSpeed = 0.5f;

		Chaser(EnemyHealthPointsScript.TypesOfEnemies.Aminowanas, "Front Aminowana", -4);
		Chaser(EnemyHealthPointsScript.TypesOfEnemies.Aminowanas, "Back Aminowana", -5);
	}
}
