// The start's scenes for J10-J13 explore, swim, climb, lava boarding: only the objects and inspector values their scripts read.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>J10: the scene whose name keeps platforms wider than 1.7 from being dropped through.</summary>
	public const string Forest9 = "Forest Scene 9", Swim = "Swim And Water Jets", Vines = "Climb Vines", Lava = "Lava Boarding";

	/// <summary>What the player's clips (Anims index) show, for the watch.</summary>
	static readonly Dictionary<int, string> ClipNames = new Dictionary<int, string>
	{
		{ 0, "idle L" }, { 1, "idle R" }, { 136, "sitting idle L" }, { 137, "sitting idle R" },
		{ 12, "look up L" }, { 13, "look up R" }, { 14, "look down L" }, { 15, "look down R" },
		{ 18, "run L" }, { 19, "run R" }, { 106, "walk L" }, { 107, "walk R" },
		{ 24, "jump L" }, { 25, "jump R" }, { 26, "fall L" }, { 27, "fall R" },
		{ 86, "chute L" }, { 87, "chute R" }, { 88, "chute close L" }, { 89, "chute close R" },
		{ 20, "swim stroke L" }, { 21, "swim stroke R" }, { 22, "swim sink L" }, { 23, "swim sink R" },
		{ 124, "jet L" }, { 125, "jet R" },
		{ 28, "climb up L" }, { 29, "climb up R" }, { 30, "vine idle L" }, { 31, "vine idle R" },
		{ 32, "climb down L" }, { 33, "climb down R" }, { 34, "vine switch to R" }, { 35, "vine switch to L" },
		{ 40, "board L" }, { 41, "board R" }, { 42, "board air L" }, { 43, "board air R" },
		{ 122, "board hurt L" }, { 123, "board hurt R" }, { 11, "dead" },
	};

	/// <summary>Unity's layers for volumes the player's ground ray passes through.</summary>
	const int IgnoreRaycast = 2, WaterLayer = 4;

	static void RegisterPlayerScenes()
	{
		Host.RegisterScene(Forest9, BuildForest9);
		Host.RegisterScene(Swim, BuildSwim);
		Host.RegisterScene(Vines, BuildVines);
		Host.RegisterScene(Lava, BuildLava);
		Watches.Add(PlayerWatch);
	}

	/// <summary>In these scenes: the player's states, the clip playing, and what the job adds (water, vine, health).</summary>
	static string PlayerWatch()
	{
		string scene = Application.loadedLevelName;
		if (scene != Forest9 && scene != Swim && scene != Vines && scene != Lava) return null;
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player == null) return null;
		var moves = player.GetComponent<Explore_Movement>();
		tk2dSpriteAnimationClip clip = moves.Animatrix != null ? moves.Animatrix.CurrentClip : null;
		int index = clip == null ? -1 : moves.Anims.FindIndex(a => a.Text == clip.name);
		string shown = ClipNames.TryGetValue(index, out string name) ? name : index >= 0 ? "clip " + index : "none";
		string extra = scene == Swim ? (moves.InWater ? " in water" : "") + (moves.InRapidWater ? " jet" : "")
			: scene == Vines ? (moves.Over_State == Explore_Movement.Player_States.Climbing ? " " + moves.ClimbState : "")
			: scene == Lava ? " health " + player.GetComponent<PlayerHeatlhScript>().CurrentHealth : "";
		return moves.Over_State + " " + moves.Exp_State + extra + ", " + shown;
	}

	// ---- J10 explore ----

	/// <summary>A narrow platform (dropped through) and a wide one (solid in this scene) above the floor; J6's tree elevator at its top.</summary>
	static void BuildForest9()
	{
		TreeElevator(Room(new Vector3(0, 1, 0)), Forest9);
		Platform("Narrow Platform", new Vector3(6, 1.3f, 0), 1.5f);
		Platform("Wide Platform", new Vector3(12, 1.3f, 0), 3f);
	}

	/// <summary>
	/// A one-way platform 0.4 thick (more than a grounded player's fall in a step, 0.2), its top 0.2 above its middle; it
	/// turns solid for a player falling from 0.45 above the middle: the ground ray (0.6) grounds a player hovering up to
	/// 0.1 over the top, so the platform, not yet touched, turns off under it; a step's fall (0.2) later the feet are
	/// less than 0.25 into it, and it turns back on and holds them.
	/// </summary>
	static PlatformScript Platform(string name, Vector3 at, float width)
	{
		GameObject go = Obj(name, null, at);
		Box(go, new Vector3(width, 0.4f, 4), false);
		var plat = go.AddComponent<PlatformScript>();
		plat.PlatformOffset = 0.45f;
		return plat;
	}

	// ---- J11 swim and water jets ----

	/// <summary>
	/// A pool between two banks 2.8 high: water 2.5 deep from x -2 to 12, the splash that follows the player along
	/// its surface, and a jet in the water at x 8.
	/// </summary>
	static void BuildSwim()
	{
		Room(new Vector3(-4, 3.5f, 0));
		GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().WaterSplashFab = Puff("Water Splash Puff");
		Box(Obj("Left Bank", null, new Vector3(-16, 1.4f, 0)), new Vector3(28, 2.8f, 4), false);
		Box(Obj("Right Bank", null, new Vector3(21, 1.4f, 0)), new Vector3(18, 2.8f, 4), false);
		Box(Obj("Water", "Water", new Vector3(5, 1.25f, 0)), new Vector3(14, 2.5f, 4), true).gameObject.layer = WaterLayer;

		GameObject splash = Obj("Water Splash", null, new Vector3(5, 2.5f, 0));
		Box(splash, new Vector3(1, 0.2f, 4), true);
		splash.layer = WaterLayer;
		splash.AddComponent<AudioSource>();
		Animated(splash, Library(new[] { "Water Splash Enter" }, tk2dSpriteAnimationClip.WrapMode.Once));
		var splasher = splash.AddComponent<WaterSplashScript>();
		splasher.MinHorizontalClamp = -2;
		splasher.MaxHorizontalClamp = 12;
		splasher.SplashSound = Silence;

		GameObject jet = Obj("Water Jet", null, new Vector3(8, 1, 0));
		Box(jet, new Vector3(1.5f, 1.5f, 4), true);
		jet.layer = WaterLayer;
		jet.AddComponent<AudioSource>();
		jet.AddComponent<tk2dSprite>();
		var whirl = jet.AddComponent<WaterJetScr>();
		whirl.WhirlType = WaterJetScr.Typers.Solid;
		whirl.UseSound = whirl.IdleSound = Silence;
		whirl.MaxPitchIncreaseTimes = 3;
		whirl.PitchIncreaseAmount = 0.1f;
		// push speed, fade rate, fade snap margin, direction steps
		foreach (float v in new[] { 8f, 2f, 0.05f, 4f }) whirl.Values.Add(new FloatsBuilder("Jet", v));
	}

	// ---- J12 climb vines ----

	/// <summary>A vine 7 high at x 4 and a ledge to its right, its top at 6.</summary>
	static void BuildVines()
	{
		Room(new Vector3(0, 1, 0));
		GameObject vine = Obj("Vine", null, new Vector3(4, 3.5f, 0));
		Box(vine, new Vector3(0.6f, 7, 4), true);
		vine.layer = IgnoreRaycast;
		var climb = vine.AddComponent<VineToClimbScript>();
		climb.ClimbSound = Silence;
		// side offset, end margin, then the sides, ends and creep it works out itself
		for (int i = 0; i < 9; i++) climb.Values.Add(new FloatsBuilder("Vine " + i, i == 0 ? 0.35f : i == 1 ? 0.5f : 0));
		Box(Obj("Ledge", null, new Vector3(9, 5.5f, 0)), new Vector3(6, 1, 4), false);
	}

	// ---- J13 lava boarding ----

	/// <summary>
	/// Ground 1 high with a lava pit in it (x -16 to -13). The billboard at x 24 starts the ride to the left and opens
	/// the blocker at x 22; the mover at x 18 puts Salserissimo, who waits sliding against a wall far to the right,
	/// on the path behind the player, and he slides after the board faster than it rides.
	/// </summary>
	static void BuildLava()
	{
		Room(new Vector3(26, 1.5f, 0));
		GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().SalsaSplashFab = Puff("Salsa Splash Puff");
		Box(Obj("Ground Right", null, new Vector3(8.5f, 0.5f, 0)), new Vector3(43, 1, 4), false);
		Box(Obj("Ground Left", null, new Vector3(-23, 0.5f, 0)), new Vector3(14, 1, 4), false);
		GameObject pit = Obj("Lava Pit", null, new Vector3(-14.5f, 0.4f, 0));
		Box(pit, new Vector3(3, 0.8f, 4), true);
		pit.layer = WaterLayer;
		pit.AddComponent<LavaboardingPitfallScr>().DamageTime = 0.5f;

		GameObject board = Obj("Top Billboard", null, new Vector3(24, 2, 0));
		Box(board, new Vector3(2, 2, 4), true);
		board.layer = IgnoreRaycast;
		board.AddComponent<tk2dSprite>();
		var billboard = board.AddComponent<VolcanoTopBillboardScr>();
		billboard.ActionIcon = Obj("Billboard Icon", null, new Vector3(24, 3.5f, 0), board);
		billboard.UsedSprite = "Billboard Picked";
		billboard.FinalBlocker = Obj("Final Blocker", null, new Vector3(22, 2.5f, 0));
		Box(billboard.FinalBlocker, new Vector3(0.5f, 3, 4), false);

		Box(Obj("Salsero Stand", null, new Vector3(60, 0.5f, 0)), new Vector3(20, 1, 4), false);
		Box(Obj("Salsero Wall", null, new Vector3(50.25f, 2.5f, 0)), new Vector3(0.5f, 3, 4), false);
		GameObject salsero = Obj("Sliding Salserissimo", null, new Vector3(60, 1.6f, 0));
		salsero.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		Box(salsero, new Vector3(1, 1.2f, 1), false);
		var reach = salsero.AddComponent<CapsuleCollider>();
		reach.isTrigger = true;
		reach.radius = 0.7f;
		reach.height = 1.4f;
		var slide = salsero.AddComponent<SlideSalserissimoScr>();
		slide.TossVect = new Vector3(-1, 1, 0);
		// frozen for [0] s (until [1]), speed [2], toss [3], hurt time [4], damage [5], brake [6] (left: [7]) eased off at [8] a second
		foreach (float v in new[] { 1f, 0, 7, 4, 0.6f, 2, 6, 0, 2 }) slide.Values.Add(new FloatsBuilder("Slide", v));

		GameObject mover = Obj("Salsero Mover", null, new Vector3(18, 3, 0));
		Box(mover, new Vector3(1, 6, 4), true);
		mover.layer = IgnoreRaycast;
		var put = mover.AddComponent<SlideSalseroMoverScr>();
		put.Salsero = salsero;
		put.Pooser = new Vector2(27, 2);
		put.HoldTime = 0.3f;
	}
}
