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

	static void RegisterCombatScenes()
	{
		Host.RegisterScene(FightRoom, BuildFightRoom);
	}

	/// <summary>
	/// J22: the shield stand (a PrefOnEnable, as the game's scenes write prefs, handing over shield 1 whole), potions on
	/// the way in (the fourth, past MaxPotions 3 at full health, turns into money for a bribe), a small Aminowana whose
	/// defeat fills the burst meter, and a big one further right that talks and takes bribes.
	/// </summary>
	static void BuildFightRoom()
	{
		Room(new Vector3(0, 1, 0));
		var stand = Obj("Shield Stand").AddComponent<PrefOnEnable>();
		foreach (var (pref, value) in new[] { ("CanUseShield1", "1"), ("UnbrokenShield", "1"), ("TempShieldDurability", "10") })
			stand.ListOfPref.Add(new PrefTestSetterBuilder { Pref = pref, Value = value, Typer = PrefTestSetterBuilder.Typers.Int });
		for (int i = 0; i < 4; i++) Box(Obj("Potion " + i, "Potion", new Vector3(1 + 0.6f * i, 0.25f, 0)), new Vector3(0.3f, 0.5f, 1), false);
		Foe("Small Aminowana", EnemyHealthPointsScript.TypesOfEnemies.Aminowanas, new Vector3(6, 0.5f, 0), 4);
		EnemyHealthPointsScript foe = Foe("Aminowana", EnemyHealthPointsScript.TypesOfEnemies.Aminowanas, new Vector3(10, 0.5f, 0), 30);
		foe.CanTalk = true;
		foe.gameObject.AddComponent<EnemyBribeScr>();
		DialogScript talk = foe.GetComponent<DialogScript>();
		talk.CombatDialog = true;
		talk.Dialogs.Add(new DialogBuilder { Name = "Aminowana", Line1 = "Grr... a coin, maybe?" });
		FightWatches();
	}

	/// <summary>What a fight shows: the player's fight and battle states, stamina, burst, money and potions, the foe's HP and state.</summary>
	static void FightWatches()
	{
		Watches.Add(() =>
		{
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
			var foes = Object.FindObjectsOfType<EnemyHealthPointsScript>();
			return foes.Length == 0 ? null : string.Join(" | ", foes.Select(f => f.name + " HP " + f.HP + " " + f.CurrCombatState + (f.InCombat ? " in combat" : "")));
		});
	}

	/// <summary>
	/// An enemy as the playable scene's Aminowana: a box that starts the fight, a capsule body, the clips its code
	/// plays by index ([0] [1] idles loop), one bite attack (hint, then the strike landing on frame 2 on a player
	/// standing or airborne), a dialog bubble, and its DeadEnemyScript off until the fight that beats it.
	/// </summary>
	static EnemyHealthPointsScript Foe(string name, EnemyHealthPointsScript.TypesOfEnemies type, Vector3 at, int hp)
	{
		GameObject enemy = Obj(name, "Enemy", at);
		enemy.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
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
}
