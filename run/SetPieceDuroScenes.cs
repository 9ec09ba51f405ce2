// The start's scenes for J34 El Duro and Volcarilla: only the objects and inspector values their scripts read.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>No scene of the game's code names these fights, so they are named after the job.</summary>
	public const string ElDuroFight = "El Duro Fight", VolcarillaFight = "Volcarilla Fight";

	/// <summary>El Duro's layer and its walls' layers (held and breakable, pushed at the player, pushed past him).</summary>
	const int EnemyLayer = 8, DamageableLayer = 9, PlayerDamagingLayer = 10, EnemyDamagingLayer = 11;

	static void RegisterDuroScenes()
	{
		Host.RegisterScene(ElDuroFight, BuildElDuroFight);
		Host.RegisterScene(VolcarillaFight, BuildVolcarillaFight);
		Watches.Add(() =>
		{
			GameObject duro = Application.loadedLevelName == ElDuroFight ? GameObject.Find("El Duro") : null;
			if (duro == null) return null;
			var foe = duro.GetComponent<EnemyHealthPointsScript>();
			var walls = Object.FindObjectsOfType<DuroWallScr>().Where(w => w.gameObject.activeInHierarchy).OrderBy(w => w.Side).Select(w => w.Side + " " + w.CurrState + (w.OverShot ? " past" : ""));
			return "El Duro " + foe.CurrCombatState + " HP " + foe.HP + (foe.Charging ? " charging" : "") + ", walls: " + (walls.Any() ? string.Join(", ", walls) : "none")
				+ ", eye " + Shown(GameObject.Find("El Duro Eye"));
		});
		Watches.Add(() =>
		{
			GameObject volca = Application.loadedLevelName == VolcarillaFight ? GameObject.Find("Volcarilla") : null;
			if (volca == null) return null;
			var foe = volca.GetComponent<EnemyHealthPointsScript>();
			var rage = volca.GetComponent<VolcarillaRageHelperScr>();
			return "Volcarilla " + foe.CurrCombatState + " HP " + foe.HP + ", rage " + Mathf.RoundToInt(foe.Values[rage.CurrStaminaIndex].ParamValue) + "/" + foe.Values[rage.MaxStaminaIndex].ParamValue
				+ " " + rage.BorderScr.CurrState + (rage.AnchorBar.activeSelf ? "" : " (bar gone)") + ", rear " + Shown(GameObject.Find("Volcarilla Rear"));
		});
		Watches.Add(() =>
		{
			if (Application.loadedLevelName != ElDuroFight && Application.loadedLevelName != VolcarillaFight) return null;
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			return player == null ? null : "player " + player.GetComponent<Explore_Movement>().Over_State + " health " + player.GetComponent<PlayerHeatlhScript>().CurrentHealth;
		});
	}

	/// <summary>A weak point: open while its collider is on, gone once it switched itself off.</summary>
	static string Shown(GameObject point) => point == null ? "gone" : point.GetComponent<Collider>().enabled ? "open" : "shut";

	/// <summary>
	/// El Duro at x = 6 with 7 HP, its box 2.4 wide so that the fight keeps the player 1.45 to its left. Every 1 to 2 s it hints,
	/// then calls its walls (2 stamina: twice, then tired for 2 to 3 s, lying where sword and hammer hurt it fully):
	/// from under the floor 0.6 either side of the player (or only on its own side) they rise at 2 to stand 0.1 to 0.5
	/// high, breakable with 2 (one sword hit). The charge lasts 3 s, then the walls wait 0.5 s and are pushed at 5 at
	/// the player (3 damage each). A wall the player jumps over goes on into El Duro and takes 3 off it. Its eye, before
	/// it at the height the sling's stone flies, over the walls, is open while it charges: a stone in it fells El Duro.
	/// </summary>
	static void BuildElDuroFight()
	{
		Room(new Vector3(0, 1, 0));
		Host.IgnoreLayerCollision(EnemyLayer, PlayerDamagingLayer);
		// the beat a strike on El Duro is measured against
		MusicBox();
		GameObject duro = Foe("El Duro", EnemyHealthPointsScript.TypesOfEnemies.ElDuro, new Vector3(6, 0.5f, 0), 7).gameObject;
		duro.layer = EnemyLayer;
		duro.GetComponent<BoxCollider>().size = new Vector3(2.4f, 1, 0.8f);
		duro.GetComponent<CapsuleCollider>().radius = 0.5f;
		duro.AddComponent<NpcConversationScript>().enabled = false;
		var foe = duro.GetComponent<EnemyHealthPointsScript>();
		foe.MaxStamina = 2;
		foe.ChargeTime = 3;
		foe.StunTimes = new[] { 2f, 3f };

		GameObject manager = Obj("El Duro Walls");
		var walls = manager.AddComponent<ElDuroWallsManagerFabScr>();
		// [3] beside the player, [4] under him where they start
		walls.Values = Vals(0, 0, 0, 0.6f, 1);
		walls.Sounds = Clips(2);
		walls.LeftWall = Wall("Left Wall", manager, DuroWallScr.WallSides.LeftSide);
		walls.RightWall = Wall("Right Wall", manager, DuroWallScr.WallSides.RightSide);
		foe.ProjectilePrefab = Host.MakePrefab(manager).transform;

		GameObject eye = Obj("El Duro Eye", null, new Vector3(5.4f, 0.7f, 0));
		var ball = eye.AddComponent<SphereCollider>();
		ball.radius = 0.15f;
		ball.isTrigger = true;
		ball.enabled = false;
		var looker = eye.AddComponent<ElDuroEyeBallScr>();
		Inspect(looker, "EnemScr", foe);
		looker.Offset = new Vector3(-0.6f, 0.2f, 0);
	}

	/// <summary>One of El Duro's walls, off in the manager until it raises it.</summary>
	static GameObject Wall(string name, GameObject manager, DuroWallScr.WallSides side)
	{
		GameObject go = Obj(name, "Enemy", default, manager);
		go.AddComponent<Rigidbody>().useGravity = false;
		Box(go, new Vector3(0.3f, 0.4f, 0.8f), false);
		go.AddComponent<AudioSource>();
		var wall = go.AddComponent<DuroWallScr>();
		// rising, standing, hit, cracked, nearly broken
		wall.Anims = Names(name + " Clip", 5);
		tk2dSpriteAnimation clips = Library(wall.Anims.Select(a => a.Text), tk2dSpriteAnimationClip.WrapMode.Loop);
		clips.clips[2].wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
		Animated(go, clips);
		// [3] rising speed, [4] standing height over El Duro's middle, [5] push speed, [6] wait before the push, [7] how
		// far past the player it goes on; [0]-[2] the clock the script keeps
		wall.Values = Vals(0, 0, 0, 2, -0.2f, 5, 0.5f, 1);
		wall.DamageableLayer = DamageableLayer;
		wall.PlayerDamagingLayer = PlayerDamagingLayer;
		wall.EnemyDamagingLayer = EnemyDamagingLayer;
		wall.Damage = 3;
		wall.StaminaOnMiss = 2;
		wall.MinHealth = 2;
		wall.MaxHealth = 3;
		wall.Side = side;
		wall.RockFabs1 = Puff("Wall Rock 1");
		wall.RockFabs2 = Puff("Wall Rock 2");
		wall.RockFabs3 = Puff("Wall Rock 3");
		wall.SoundFab = Puff("Wall Crumble");
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Volcarilla at x = 6 with 10 HP, biting for 2 every 1 to 2 s. Its rage bar hangs over it: each hit it takes sends
	/// a piece of that much rage flying up into the bar, each bite it lands one of laughter that drains it, 0.2 a frame;
	/// full at 6. Its box keeps the player 1.05 to its left. Its rear, turned to the player at the height the sling's stone
	/// flies, is open while it prepares, hints or is tired: a stone in it turns it round, hurt.
	/// </summary>
	static void BuildVolcarillaFight()
	{
		Room(new Vector3(0, 1, 0));
		SilentBeat();
		GameObject volca = Foe("Volcarilla", EnemyHealthPointsScript.TypesOfEnemies.Volcarilla, new Vector3(6, 0.5f, 0), 10).gameObject;
		volca.GetComponent<BoxCollider>().size = new Vector3(1.6f, 1, 0.8f);
		volca.AddComponent<NpcConversationScript>().enabled = false;
		var foe = volca.GetComponent<EnemyHealthPointsScript>();
		// [11] [12] the bar's border lighting up and going out
		foe.Sounds = Clips(13);
		// the rage now [20] and full [21]
		foe.Values[21].ParamValue = 6;

		var rage = volca.AddComponent<VolcarillaRageHelperScr>();
		rage.EnemScr = foe;
		rage.CurrStaminaIndex = 20;
		rage.MaxStaminaIndex = 21;
		rage.AnchorBar = Obj("Rage Bar Anchor", null, new Vector3(6, 2, 0));
		rage.StaminaBarObjt = Obj("Rage Bar", null, new Vector3(6, 2, 0), rage.AnchorBar);
		rage.AngryBallonObjt = Obj("Angry Balloon", null, new Vector3(6.5f, 1.5f, 0));
		// [4] rage moved a frame, [5] how fast the bar takes the rage or laughter colour
		rage.Values = Vals(0, 0, 0, 0, 0.2f, 0.2f);
		rage.RageColor = new Color(1, 0, 0);
		rage.LaughColor = new Color(1, 1, 0);
		GameObject border = Obj("Rage Border", null, new Vector3(6, 2, 0), rage.StaminaBarObjt);
		Animated(border, Library(new[] { "Rage Border Off", "Rage Border On", "Rage Border Filled" }, tk2dSpriteAnimationClip.WrapMode.Loop));
		rage.BorderScr = border.AddComponent<VolcarillaRageBorderScr>();
		rage.BorderScr.OffAnim = "Rage Border Off";
		rage.BorderScr.OnAnim = "Rage Border On";
		rage.BorderScr.FilledAnim = "Rage Border Filled";
		GameObject filler = Obj("Rage Filler", null, new Vector3(6, 2, 0), rage.StaminaBarObjt);
		filler.AddComponent<tk2dSprite>();
		rage.FillerScr = filler.AddComponent<StaminaBarSizer>();
		rage.FillerScr.EnemScr = foe;
		rage.FillerScr.CurrStaminaIndex = 20;
		rage.FillerScr.MaxStaminaIndex = 21;
		GameObject piece = Obj("Rage Piece");
		piece.AddComponent<tk2dSprite>();
		var flying = piece.AddComponent<VolcarillaRagePieceScr>();
		flying.MinSizer = 0.2f;
		flying.MaxSizer = 0.3f;
		// [0] the share of the way it flies a frame, [1] how near counts as there, [2] growing, [3] shrinking; [4] its rage
		flying.Values = Vals(0.2f, 0.1f, 0.3f, 0.3f, 0);
		rage.StaminaPieceScr = Host.MakePrefab(piece).transform;
		rage.RageUpFab = Puff("Rage Up");
		rage.RageDownFab = Puff("Laugh");
		rage.RageFabOffset = new Vector3(0.5f, 1, 0);

		GameObject rear = Obj("Volcarilla Rear", null, new Vector3(5.5f, 0.75f, 0));
		Box(rear, new Vector3(0.3f, 0.4f, 0.8f), true).enabled = false;
		var trigger = rear.AddComponent<VolcarillaAssTriggerScr>();
		Inspect(trigger, "EnemScr", foe);
		trigger.Offset = new Vector3(-0.5f, 0.25f, 0);
	}
}
