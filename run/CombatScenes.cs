// The start's scenes for J22-J26 fight, enemies, defeat, tutorials, hazards: only the objects and inspector values their scripts read.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The fight room is named as ScenePlayerSpawner names the room where every combat ability is handed back
	/// (PlayerActivateAllFailsafeM): whoever arrives there can use sword, hammer, sling, shield, duck, jump, potion,
	/// talk, bribe and burst.
	/// </summary>
	public const string FightRoom = "Forest Scene Throne Room";

	/// <summary>J26: no scene of the game's code names one, so it is named after the job.</summary>
	public const string HazardsRoom = "Hazards Room";

	/// <summary>J23: named after the job.</summary>
	public const string EnemiesRoom = "Enemies Room";

	static void RegisterCombatScenes()
	{
		Host.RegisterScene(FightRoom, BuildFightRoom);
		Host.RegisterScene(HazardsRoom, BuildHazardsRoom);
		Host.RegisterScene(EnemiesRoom, BuildEnemiesRoom);
		RegisterCombatEnemyScenes();
		RegisterEnemy2Scenes();
		RegisterEnemy3Scenes();
		FightWatches();
		HazardWatch();
		RegisterCombatTutorialScenes();
	}

	/// <summary>
	/// J22: the shield stand (a PrefOnEnable, as the game's scenes write prefs, handing over shield 1 whole), potions on
	/// the way in (the fourth, past MaxPotions 3 at full health, turns into money for a bribe), a small Aminowana whose
	/// defeat fills the burst meter, and a big one further right that talks and takes bribes.
	/// </summary>
	static void BuildFightRoom()
	{
		RoomWithBeat(new Vector3(0, 1, 0));
		var stand = Obj("Shield Stand").AddComponent<PrefOnEnable>();
		foreach (var (pref, value) in new[] { ("CanUseShield1", "1"), ("UnbrokenShield", "1"), ("TempShieldDurability", "10") })
			stand.ListOfPref.Add(new PrefTestSetterBuilder { Pref = pref, Value = value, Typer = PrefTestSetterBuilder.Typers.Int });
		for (int i = 0; i < 4; i++) Box(Obj("Potion " + i, "Potion", new Vector3(1 + 0.6f * i, 0.25f, 0)), new Vector3(0.3f, 0.5f, 1), false);
		// J24: the small one is world enemy 1, gone on arrival once that pref says beaten (0); it drops 3 coins
		EnemyHealthPointsScript small = Foe("Small Aminowana", EnemyHealthPointsScript.TypesOfEnemies.Aminowanas, new Vector3(6, 0.5f, 0), 4);
		var kept = small.gameObject.AddComponent<PrefEnabler>();
		kept.PrefToCheck = "WorldEnemy1";
		kept.CheckForActive = true;
		var drops = small.GetComponent<DeadEnemyScript>();
		drops.CoinMoneyYield = 3;
		drops.MoneyChance = 100;
		EnemyHealthPointsScript foe = Foe("Aminowana", EnemyHealthPointsScript.TypesOfEnemies.Aminowanas, new Vector3(10, 0.5f, 0), 30);
		foe.CanTalk = true;
		foe.gameObject.AddComponent<EnemyBribeScr>();
		DialogScript talk = foe.GetComponent<DialogScript>();
		talk.CombatDialog = true;
		talk.Dialogs.Add(new DialogBuilder { Name = "Aminowana", Line1 = "Grr... a coin, maybe?" });
	}

	/// <summary>
	/// A fight room with the fights' music: the music box plays its silent track and, in time with it, the beat track
	/// (tag "BeatBox"), a beat about every 0.4 s lasting 0.2 s, in which a strike is on the beat.
	/// </summary>
	static void RoomWithBeat(Vector3 arrival)
	{
		Room(arrival);
		MusicBox().BeatSoul.clip = Silence;
	}

	/// <summary>
	/// The music's beat track (tag "BeatBox") in a fight scene whose music plays no beat: the player's strikes read it and
	/// are never on the beat.
	/// </summary>
	static void SilentBeat()
	{
		GameObject beat = Obj("Beat", "BeatBox");
		beat.AddComponent<AudioSource>();
		beat.AddComponent<SpectrumDetektor>();
	}

	/// <summary>
	/// What the fight and enemies rooms show: the player's fight and battle states, stamina, burst, money and potions,
	/// each foe's HP and state.
	/// </summary>
	static void FightWatches()
	{
		System.Func<bool> here = () => Application.loadedLevelName == FightRoom || Application.loadedLevelName.StartsWith(EnemiesRoom);
		Watches.Add(() =>
		{
			if (!here()) return null;
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if (player == null) return null;
			var moves = player.GetComponent<Explore_Movement>();
			if (moves.Over_State == Explore_Movement.Player_States.Exploring) return null;
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2}{8} health {3} stamina {4:0} burst {5:0} money {6} potions {7}",
				moves.Over_State, moves.Fight_States, moves.CurrBattleState, moves.Lifer.CurrentHealth, moves.CurrStamina, moves.CurrBurstEnergy,
				player.GetComponent<PlayerPurseScript>().PlayerMoney, moves.PInventory.CheckHowManyOfId(0),
				moves.Countering ? " countering" : moves.Defending ? " defending" : "");
		});
		Watches.Add(() =>
		{
			if (!here()) return null;
			var foes = Object.FindObjectsOfType<EnemyHealthPointsScript>();
			return foes.Length == 0 ? null : string.Join(" | ", foes.Select(f => f.name + " HP " + f.HP + " " + f.CurrCombatState + (f.InCombat ? " in combat" : " at " + f.transform.position.x.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture))));
		});
	}

	/// <summary>
	/// An enemy as the playable scene's Aminowana: a box that starts the fight, a capsule body, the clips its code
	/// plays by index ([0] [1] idles loop), one bite attack (hint, then the strike landing on frame 2 on a player
	/// standing or airborne), a dialog bubble, and its DeadEnemyScript off until the fight that beats it.
	/// </summary>
	static EnemyHealthPointsScript Foe(string name, EnemyHealthPointsScript.TypesOfEnemies type, Vector3 at, int hp, GameObject parent = null)
	{
		GameObject enemy = Obj(name, "Enemy", at, parent);
		enemy.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		// the box is the contact that starts a fight, and the fight switches it off; the capsule is the body the
		// floor holds and the sword's ray hits
		Box(enemy, new Vector3(0.8f, 1, 0.8f), false);
		var body = enemy.AddComponent<CapsuleCollider>();
		body.radius = 0.3f;
		body.height = 1;
		enemy.AddComponent<AudioSource>();
		Talker(enemy);
		var foe = enemy.AddComponent<EnemyHealthPointsScript>();
		foe.TypeOfEnemy = type;
		foe.HP = hp;
		foe.MaxStamina = 5;
		for (int i = 0; i < 20; i++) foe.Anims.Add(new StringsBuilder("Anim " + i, name + " Clip " + i));
		for (int i = 0; i < 26; i++) foe.Values.Add(new FloatsBuilder("Value " + i, 0));
		for (int i = 0; i < 7; i++) foe.Sounds.Add(new AudioClipsBuilder { ClipName = "Sound " + i, Clip = Silence });
		string[] bite = { name + " Bite Hint Left", name + " Bite Hint Right", name + " Bite Left", name + " Bite Right" };
		tk2dSpriteAnimation clips = Library(foe.Anims.Select(a => a.Text).Concat(bite).Append("Death Boom"), tk2dSpriteAnimationClip.WrapMode.Once);
		clips.clips[0].wrapMode = clips.clips[1].wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop;
		Animated(enemy, clips);
		foe.ShieldPrefab = Fab("Enemy Shield");
		foe.AttackTimes = new[] { 1f, 2f };
		foe.StunTimes = new[] { 1f, 2f };
		foe.Attacks.Add(new EnemyAttacksBuilder
		{
			AttackName = "Bite",
			PreAttackAnimLeft = bite[0], PreAttackAnimRight = bite[1],
			AttackAnimLeft = bite[2], AttackAnimRight = bite[3],
			HintSound = Silence, AttackSound = Silence,
			AnimDamageFrame = 2,
			Damage = 2,
			StaminaConsume = 1,
			StaminaRegenOnMiss = 1,
			AttackType = PlayerHeatlhScript.Statuses.Normal,
			AreasOfHit = new[] { Explore_Movement.PlayerBattleStates.Grounded, Explore_Movement.PlayerBattleStates.Airborne },
			CancellingAttacks = new Explore_Movement.Attack_HUD_Objects[0],
			NegatingAttacks = new Explore_Movement.Attack_HUD_Objects[0],
		});
		Host.RegisterResource("Sounds/Enemy Sounds/Otros/BOOM Dead", Silence);
		var dead = enemy.AddComponent<DeadEnemyScript>();
		dead.enabled = false;
		dead.GivenEXP = 10;
		return foe;
	}

	/// <summary>
	/// J26, walking right from x = 0: spikes that prick every half second while stood in, a pit that costs
	/// MaxHealth / 11 and puts the player back at x = 4.5, a falling hazard that tosses once, a piston at x = 13 that
	/// comes down every 3 s and crushes whoever stands under it (MaxHealth / 14, back at x = 11.5), a hot plate at
	/// x = 17 that hurts and tosses back whoever touches it, and last a spawner dropping meatballs from above at x = 21.
	/// </summary>
	static void BuildHazardsRoom()
	{
		Room(new Vector3(0, 1, 0));
		// the floor the piston and the meatballs land on
		GameObject.Find("Floor").tag = "Floor";
		GameObject spikes = Obj("Spikes", null, new Vector3(3, 0.25f, 0));
		Box(spikes, new Vector3(1, 0.5f, 1), true);
		var prick = spikes.AddComponent<SpikeTimedHazard>();
		prick.Damage = 1;
		prick.Timer = 0.5f;

		GameObject block = Obj("Hot Plate", null, new Vector3(17, 0.05f, 0));
		Box(block, new Vector3(1, 0.1f, 1), false);
		var hot = block.AddComponent<ContinousDamageHazard>();
		hot.Damage = 1;
		hot.WaitTime = 1;
		hot.Pushes = true;
		hot.PushVect = new Vector2(1, 2);
		hot.PushForce = 4;

		GameObject pit = Obj("Pit", null, new Vector3(6, 0.25f, 0));
		Box(pit, new Vector3(1, 0.5f, 1), true);
		var fall = pit.AddComponent<PitfallScript>();
		fall.Type = PitfallScript.TypesOfPitfalls.OneSided;
		fall.LastPos = new Vector3(4.5f, 1, 0);

		GameObject falling = Obj("Falling Hazard", null, new Vector3(10, 0.5f, 0));
		Box(falling, new Vector3(0.5f, 1, 1), true);
		var thorn = falling.AddComponent<FallingSceneHazardsScript>();
		thorn.TypeOfSpike = FallingSceneHazardsScript.HazardTypes.Static;
		thorn.Damage = 1;
		thorn.SingleUse = true;
		thorn.PushForceX = thorn.PushForceY = 4;

		GameObject piston = Obj("Piston", null, new Vector3(13, 2.6f, 0));
		piston.AddComponent<Rigidbody>().useGravity = false;
		Box(piston, new Vector3(1, 1, 2), false);
		piston.AddComponent<AudioSource>();
		var crush = piston.AddComponent<PitfallScript>();
		crush.Type = PitfallScript.TypesOfPitfalls.OneSided;
		crush.LastPos = new Vector3(11.5f, 1, 0);
		var press = piston.AddComponent<MachacabolaScr>();
		press.RightDust = press.LeftDust = Puff("Piston Dust");
		press.StartTime = press.GroundTime = 1;
		press.FallingSpeed = press.RisingSpeed = 4;
		press.GroundHittingSound = Silence;

		GameObject ball = Obj("Pica Meat Ball");
		ball.AddComponent<Rigidbody>();
		var round = ball.AddComponent<SphereCollider>();
		round.radius = 0.2f;
		// the body that bounces (BallColl), inside the trigger that hurts
		var reach = ball.AddComponent<SphereCollider>();
		reach.radius = 0.3f;
		reach.isTrigger = true;
		ball.AddComponent<AudioSource>();
		ball.AddComponent<ParticleSystem>();
		Animated(ball, Library(new[] { "Meat Ball", "Meat Ball Burning", "Meat Ball Boom" }, tk2dSpriteAnimationClip.WrapMode.Once));
		var meat = ball.AddComponent<PicaMeatBallScr>();
		meat.NormalAnim = "Meat Ball";
		meat.BurningAnim = "Meat Ball Burning";
		meat.ExplosionAnim = "Meat Ball Boom";
		meat.NormalDamage = meat.BurningDamage = 1;
		meat.PushForce = 3;
		meat.MinBounces = 1;
		meat.MaxBounces = 3;
		meat.StuckTime = 1;
		meat.MoveType = PicaMeatBallScr.MoveTyper.RigidbodyAndBounce;
		meat.Particler = ball.GetComponent<ParticleSystem>();
		meat.BounceSound = meat.ExplosionSound = Silence;
		typeof(PicaMeatBallScr).GetField("BallColl", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(meat, round);
		var drops = Obj("Meat Balls Spawner", null, new Vector3(21, 4, 0)).AddComponent<MeatBallsSpawner>();
		drops.MeatBaulls = Host.MakePrefab(ball).transform;
		drops.MinWaitTime = drops.MaxWaitTime = 1.5f;
		drops.SpecialZ = 0.001f;
	}

	/// <summary>What the hazards room shows: the player's state, health and place.</summary>
	static void HazardWatch()
	{
		Watches.Add(() =>
		{
			if (Application.loadedLevelName != HazardsRoom) return null;
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if (player == null) return null;
			Vector3 p = player.transform.position;
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} health {1} at ({2:0}, {3:0})",
				player.GetComponent<Explore_Movement>().Over_State, player.GetComponent<PlayerHeatlhScript>().CurrentHealth, p.x, p.y);
		});
	}

	/// <summary>The enemy types whose code runs the shared roam, chase and attack cycle with what Foe gives them.</summary>
	public static readonly EnemyHealthPointsScript.TypesOfEnemies[] Roster =
	{
		EnemyHealthPointsScript.TypesOfEnemies.Aminowanas, EnemyHealthPointsScript.TypesOfEnemies.Mothys,
		EnemyHealthPointsScript.TypesOfEnemies.AntRovers, EnemyHealthPointsScript.TypesOfEnemies.Larvies,
		EnemyHealthPointsScript.TypesOfEnemies.PvtSalty,
	};

	/// <summary>
	/// J23: one enemy of each roster type, 6 apart to the right of the arrival, each chasing a player who comes within
	/// 3 either side of where it stands (and 1 up or down), then fighting on contact; the AntRover throws rocks.
	/// </summary>
	static void BuildEnemiesRoom()
	{
		RoomWithBeat(new Vector3(0, 1, 0));
		for (int i = 0; i < Roster.Length; i++)
		{
			EnemyHealthPointsScript foe = Foe(Roster[i].ToString(), Roster[i], new Vector3(6 + 6 * i, 0.5f, 0), 4);
			foe.CanChase = true;
			foe.DistanceDiff = 3;
			foe.HeighDiff = 1;
			foe.ChaseSpeed = 1.5f;
			foe.RowDistance = 2;
		}
		Throws(GameObject.Find("AntRovers").GetComponent<EnemyHealthPointsScript>(), Rock(), FrontThrow);
	}
}
