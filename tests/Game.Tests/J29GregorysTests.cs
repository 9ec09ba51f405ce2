/*
 * Drives three Gregory boss scenes by simulated input: the Baron, the Grand Greg knight made of
 * pieces, and the ghost. Each test loads its scene as if arriving from the castle and then steers
 * the player frame by frame from the bosses' live positions and states. Fight walks toward the
 * boss and swings while a fight is on. FightGhost adds handling for the candle and the lamps.
 * State reads a piece's state by reflection, because each piece has its own script type. Some
 * tests set health directly to reach later stages without fighting through the earlier ones.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Baron = ZombGregFightScript.ZombieGregStates;
using Piece = GrandGregFightScript.PieceStates;

public class J29GregorysTests : EngineTest
{
	/// <summary>Enters the scene from the castle and waits for the fade-in.</summary>
	static Explore_Movement Arrive(string scene)
	{
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(scene);
		Host.StepSeconds(1.5f);
		return GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	/// <summary>Walks into the boss whenever not fighting him and swings the sword while fighting.</summary>
	static void Fight(Explore_Movement player, GameObject boss, System.Func<bool> done, float seconds, bool swing = true)
	{
		// The loop runs one engine frame per pass, for seconds / FrameDelta frames. It stops early
		// when done() holds or the player is dead, so a lost fight ends the loop instead of
		// running out the time.
		for (int frame = 0; frame < seconds / Host.FrameDelta && !done() && player.Over_State != Explore_Movement.Player_States.Dead; frame++)
		{
			if (player.Over_State == Explore_Movement.Player_States.Fighting)
			{
				Host.SetAxis("X axis", 0);
				// The swing button is pressed every 10th frame while fighting. Between presses the
				// player stands still so he stays in the fight.
				if (swing && frame % 10 == 0) Host.Press("joystick button 2");
			}
			else Host.SetAxis("X axis", boss.transform.position.x > player.transform.position.x ? 1 : -1);
			Host.Step();
		}
		Host.SetAxis("X axis", 0);
	}

	[Fact]
	public void TheBaronGuardsSlashesAndWalksOnThePlayerUntilBeatenTired()
	{
		Explore_Movement player = Arrive(Scenes.VaronGregory);
		var baron = GameObject.Find("Varon Von Gregory").GetComponent<ZombGregFightScript>();
		var hp = baron.GetComponent<BossHealthPointsScript>();
		var life = player.GetComponent<PlayerHeatlhScript>();
		// Health is raised to 99 so the player outlasts the Baron's slashes while beating him
		// down. The test still expects some of it to be lost.
		life.MaxHealth = life.CurrentHealth = 99;
		Assert.Equal(Baron.Waiting, baron.CurrGregState);

		Fight(player, baron.gameObject, () => baron.CurrGregState == Baron.Tired, 120);

		Assert.Equal(Baron.Tired, baron.CurrGregState);
		// The Baron tires only after his HP has gone below zero, not just to zero.
		Assert.True(hp.CurrentHp < 0);
		Assert.True(life.CurrentHealth < 99);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheBeatenBaronHandsOnToHisKnightOfPiecesWhoseEndFreesThePlayerWithTheirXp()
	{
		Explore_Movement player = Arrive(Scenes.VaronGregory);
		var baron = GameObject.Find("Varon Von Gregory").GetComponent<ZombGregFightScript>();
		// The knight's manager does not exist until the Baron is beaten.
		Assert.Null(GameObject.Find("Super Gregory Manager"));

		// the sword's last hit takes him below 0
		baron.GetComponent<BossHealthPointsScript>().CurrentHp = -1;
		Host.Step(2);
		Assert.Equal(Baron.Tired, baron.CurrGregState);
		var greg = GameObject.Find("Super Gregory Manager").GetComponent<GrandGregFightScript>();
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		// the knight's pieces beaten
		foreach (GameObject piece in Pieces(greg)) piece.GetComponent<BossHealthPointsScript>().CurrentHp = 0;
		Host.StepSeconds(2);

		Assert.Equal(GrandGregFightScript.ManagerStates.Defeated, greg.CurrState);
		// Five pieces at 20 XP each give 100 total XP.
		Assert.Equal(5 * 20, player.GetComponent<PlayerExperienceTracker>().TotalEXP);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StandingInFrontOfTheBaronWithoutSwingingEndsInGameOver()
	{
		Explore_Movement player = Arrive(Scenes.VaronGregory);
		var baron = GameObject.Find("Varon Von Gregory").GetComponent<ZombGregFightScript>();

		Fight(player, baron.gameObject, () => false, 60, false);

		Assert.Equal(Explore_Movement.Player_States.Dead, player.Over_State);
		// The player never swings, so the Baron keeps his 6 HP all the way to the player's death.
		Assert.Equal(6, baron.GetComponent<BossHealthPointsScript>().CurrentHp);
		Assert.Empty(Host.Exceptions);
	}

	static Piece State(GameObject piece)
	{
		// Each piece has its own script type whose name starts with GranGreg. The first such
		// component is found and its public CurrState field is read by reflection. First throws if
		// a piece has no matching component.
		MonoBehaviour part = piece.GetComponents<MonoBehaviour>().First(m => m.GetType().Name.StartsWith("GranGreg"));
		return (Piece)part.GetType().GetField("CurrState").GetValue(part);
	}

	/// <summary>
	/// The five pieces are the head, the torso, the lance, and the first arm and the first leg. The
	/// tests treat this as the full set of pieces that give XP and must each attack.
	/// </summary>
	static GameObject[] Pieces(GrandGregFightScript greg)
		=> new[] { greg.Pieces.GregHeadObj, greg.Pieces.GregTorsoObj, greg.Pieces.LanceObj, greg.Pieces.ArmsObjs[0], greg.Pieces.LegsObjs[0] };

	[Fact]
	public void GrandGregsPiecesAttackInTurnAndTheTiredOnesAreBeatenUntilTheKnightIsDefeated()
	{
		Explore_Movement player = Arrive(Scenes.GrandGreg);
		var greg = GameObject.Find("Super Gregory Manager").GetComponent<GrandGregFightScript>();
		var life = player.GetComponent<PlayerHeatlhScript>();
		life.MaxHealth = life.CurrentHealth = 99;
		GameObject[] pieces = Pieces(greg);
		var attackers = new System.Collections.Generic.HashSet<GameObject>();

		// walk to the piece that lies tired, swing while fighting it
		for (int frame = 0; frame < 150 / Host.FrameDelta && greg.CurrState != GrandGregFightScript.ManagerStates.Defeated; frame++)
		{
			// The target is the first piece that still has HP and is lying vulnerable. If there is
			// none, the player stands still outside fights.
			GameObject tired = pieces.FirstOrDefault(g => g != null && g.GetComponent<BossHealthPointsScript>().CurrentHp > 0 && State(g) == Piece.Vulnerable);
			// Every live piece seen attacking is collected. The end assertion of 5 requires each
			// piece to have attacked at least once.
			attackers.UnionWith(pieces.Where(g => g != null && g.GetComponent<BossHealthPointsScript>().CurrentHp > 0 && State(g) == Piece.Attacking));
			if (player.Over_State == Explore_Movement.Player_States.Fighting)
			{
				Host.SetAxis("X axis", 0);
				if (frame % 10 == 0) Host.Press("joystick button 2");
			}
			else Host.SetAxis("X axis", tired == null ? 0 : tired.transform.position.x > player.transform.position.x ? 1 : -1);
			Host.Step();
		}
		Host.SetAxis("X axis", 0);
		Host.StepSeconds(2);

		Assert.Equal(GrandGregFightScript.ManagerStates.Defeated, greg.CurrState);
		Assert.Equal(5, attackers.Count);
		Assert.True(life.CurrentHealth < 99);
		// the head lies beaten; the other pieces burst and are gone
		Assert.False(greg.Pieces.GregHeadObj.GetComponent<GranGregHead>().enabled);
		// Skip(1) leaves out the head. Every other piece must have been destroyed, and Unity's
		// overloaded == makes destroyed objects compare equal to null.
		Assert.All(pieces.Skip(1), g => Assert.True(g == null));
		Assert.Equal(5 * 20, player.GetComponent<PlayerExperienceTracker>().TotalEXP);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void GrandGregsHeadRollsToRestOnTheFloorInThePlayersPlaneAndGetsUpToLaunchAgain()
	{
		Explore_Movement player = Arrive(Scenes.GrandGreg);
		var greg = GameObject.Find("Super Gregory Manager").GetComponent<GrandGregFightScript>();
		var head = greg.Pieces.GregHeadObj.GetComponent<GranGregHead>();
		var body = head.GetComponent<Rigidbody>();
		// The player stands at x = -2 in the z = 0 plane. The head's resting spot is then checked
		// against that plane and against the stretch from -10 to -2.
		player.transform.position = new Vector3(-2, 0.5f, 0);
		StepUntil(() => head.CurrState == Piece.Attacking, 60);
		StepUntil(() => head.CurrState == Piece.Vulnerable);
		Host.StepSeconds(2.5f);

		Assert.Equal(Piece.Vulnerable, head.CurrState);
		// At rest the head has stopped rolling sideways and sits on the floor: its y is 0 to 0.5
		// and its z is 0. Its sphere collider is solid again, not a trigger.
		Assert.InRange(body.velocity.x, -0.1f, 0.1f);
		Assert.Equal(0, head.transform.position.z);
		Assert.InRange(head.transform.position.y, 0, 0.5f);
		Assert.InRange(head.transform.position.x, -10, -2);
		Assert.False(head.SphePher.isTrigger);

		// up again, it lands again at its next launch
		StepUntil(() => head.CurrState == Piece.Idle, 1);
		StepUntil(() => head.CurrState == Piece.Attacking, 60);
		StepUntil(() => head.CurrState == Piece.Vulnerable);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StandingUnderGrandGregWithoutSwingingEndsInGameOver()
	{
		Explore_Movement player = Arrive(Scenes.GrandGreg);
		var greg = GameObject.Find("Super Gregory Manager").GetComponent<GrandGregFightScript>();
		// The player starts on 2 health and stands at x = 3 without acting, so the knight's
		// attacks end the game quickly.
		player.GetComponent<PlayerHeatlhScript>().CurrentHealth = 2;
		player.transform.position = new Vector3(3, 0.5f, 0);

		StepUntil(() => player.Over_State == Explore_Movement.Player_States.Dead, 60);

		// No piece loses HP, since the player never swings. All five stay at 3.
		Assert.All(Pieces(greg), g => Assert.Equal(3, g.GetComponent<BossHealthPointsScript>().CurrentHp));
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// Fights the ghost as a player would: swings while fighting him; with the candle out, waits beside a lamp at his
	/// back and steps in while he is not gliding about; with the candle lit, walks at him and jumps over him when in
	/// front of him.
	/// </summary>
	static void FightGhost(Explore_Movement player, GameObject ghostGo, System.Func<bool> done, float seconds)
	{
		var ghost = ghostGo.GetComponent<GhostGregFightScript>();
		var handy = GameObject.Find("Mr Handy").GetComponent<MrHandyCharacterScript>();
		// The three lamps are found by the names Ghost Lamp 0 to 2.
		var lamps = Enumerable.Range(0, 3).Select(i => GameObject.Find("Ghost Lamp " + i).GetComponent<GhostLampScript>()).ToArray();
		for (int frame = 0; frame < seconds / Host.FrameDelta && !done(); frame++)
		{
			float gx = ghostGo.transform.position.x, px = player.transform.position.x;
			// An unflipped sprite means the ghost faces left. The tests use this to tell his back
			// from his front.
			bool facesLeft = !ghostGo.GetComponent<tk2dSprite>().FlipX;
			float axis = gx > px ? 1 : -1;
			if (player.Over_State == Explore_Movement.Player_States.Fighting)
			{
				axis = 0;
				if (frame % 25 == 0) Host.Press("joystick button 2");
			}
			else if (handy.CandleLifeTime <= 0)
			{
				// With the candle out, the player picks a lit lamp on the ghost's back side. When
				// he faces left, that is a lamp to his right.
				var lamp = lamps.FirstOrDefault(l => l.CurrLampState == GhostLampScript.LampStates.On && (l.transform.position.x > gx) == facesLeft);
				float lx = lamp != null ? lamp.transform.position.x : px;
				// The player waits at the lamp. While the ghost glides, the player stands 2 units
				// past it on the side away from him. With no lamp the target is the player's own
				// x, so he stays put.
				float to = lamp == null || ghost.CurrGhostState != GhostGregFightScript.GhostGregStates.Moving ? lx : lx + (lx > gx ? 2 : -2);
				// A 0.3 dead zone stops the player from swaying around the target.
				axis = System.Math.Abs(to - px) < 0.3f ? 0 : to > px ? 1 : -1;
			}
			else if ((px < gx) == facesLeft && System.Math.Abs(gx - px) < 1.6f && player.Exp_State == Explore_Movement.Exploring_States.Grounded)
			{
				Host.Hold("joystick button 0", 15);
			}
			Host.SetAxis("X axis", axis);
			Host.Step();
		}
		Host.SetAxis("X axis", 0);
	}

	[Fact]
	public void GhostVonGregoryWaitsForTheCandleThenFightsSolidUntilHisTurningSlashPutsItOutAndHeHauntsAsAGhost()
	{
		Explore_Movement player = Arrive(Scenes.GhostGreg);
		var ghost = GameObject.Find("Ghost Von Gregory").GetComponent<GhostGregFightScript>();
		var hp = ghost.GetComponent<BossHealthPointsScript>();
		// The lamp starters are kept here so their bulbs' intensities can be checked while he is a
		// ghost.
		var lights = ghost.LampStarters;
		// a ghost: the player walks through him
		Host.SetAxis("X axis", 1);
		StepUntil(() => player.transform.position.x > 8, 10);
		Host.SetAxis("X axis", 0);
		Assert.Equal(GhostGregFightScript.GhostGregStates.Waiting, ghost.CurrGhostState);
		// Mr Handy comes out with his candle out: the ghost keeps waiting
		Host.Press("joystick button 4");
		Host.StepSeconds(1);
		var handy = GameObject.Find("Mr Handy").GetComponent<MrHandyCharacterScript>();
		Assert.Equal(0, handy.CandleLifeTime);
		Assert.Equal(GhostGregFightScript.OverStates.GhostMode, ghost.OverGregState);

		// the lamp lights the candle and he turns solid; his back is open
		FightGhost(player, ghost.gameObject, () => ghost.OverGregState == GhostGregFightScript.OverStates.ZombieMode, 5);
		// Passing a lit lamp sets the candle to 100. The ghost is then solid.
		Assert.Equal(100, handy.CandleLifeTime);
		FightGhost(player, ghost.gameObject, () => ghost.OverGregState == GhostGregFightScript.OverStates.GhostMode, 10);
		Assert.True(hp.CurrentHp < 6);
		// His turning slash puts the candle out again, back to 0, and returns him to GhostMode.
		Assert.Equal(0, handy.CandleLifeTime);
		Assert.True(player.GetComponent<PlayerHeatlhScript>().CurrentHealth < 10);

		// a ghost again he dims the hall's lights, fades and comes back with an attack
		StepUntil(() => ghost.CurrFade == GhostGregFightScript.GhostMovingStates.Unfading, 3);
		// While he fades, every bulb is dark (intensity 0). Once he has settled on one of the
		// three attacks, the bulbs are back at 1.
		Assert.All(lights, l => Assert.Equal(0, l.LightBulb.intensity));
		StepUntil(() => ghost.CurrGhostState != GhostGregFightScript.GhostGregStates.Moving, 3);
		Assert.Contains(ghost.CurrGhostState, new[] { GhostGregFightScript.GhostGregStates.Cutting, GhostGregFightScript.GhostGregStates.SummoningRain, GhostGregFightScript.GhostGregStates.SummoningParty });
		Assert.All(lights, l => Assert.Equal(1, l.LightBulb.intensity));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void GhostVonGregoryHitInTheBackUntil0HpBurstsAndIsGone()
	{
		Explore_Movement player = Arrive(Scenes.GhostGreg);
		GameObject ghost = GameObject.Find("Ghost Von Gregory");
		var hp = ghost.GetComponent<BossHealthPointsScript>();
		var life = player.GetComponent<PlayerHeatlhScript>();
		life.MaxHealth = life.CurrentHealth = 99;
		Host.SetAxis("X axis", 1);
		StepUntil(() => player.transform.position.x > 8, 10);
		Host.SetAxis("X axis", 0);
		Host.Press("joystick button 4");
		Host.StepSeconds(0.5f);

		FightGhost(player, ghost, () => hp.CurrentHp <= 0, 120);
		Assert.True(hp.CurrentHp <= 0);
		var script = ghost.GetComponent<GhostGregFightScript>();
		// Reaching 0 HP disables his fight script almost at once. The GameObject is then destroyed
		// within 3 s.
		StepUntil(() => !script.enabled, 0.1f);
		StepUntil(() => ghost == null, 3);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheGhostsDeathHandsOnToHisKnightOfPiecesAndLetsThePlayerGo()
	{
		Explore_Movement player = Arrive(Scenes.GhostGreg);
		GameObject ghost = GameObject.Find("Ghost Von Gregory");
		var life = player.GetComponent<PlayerHeatlhScript>();
		life.MaxHealth = life.CurrentHealth = 99;
		Host.SetAxis("X axis", 1);
		StepUntil(() => player.transform.position.x > 8, 10);
		Host.SetAxis("X axis", 0);
		Host.Press("joystick button 4");
		Host.StepSeconds(0.5f);
		// The fight runs only until contact, so the HP can then be set to 0 while the player is
		// engaged.
		FightGhost(player, ghost, () => player.Over_State == Explore_Movement.Player_States.Fighting, 60);

		// the sword's last hit
		ghost.GetComponent<BossHealthPointsScript>().CurrentHp = 0;
		StepUntil(() => ghost == null, 3);
		Host.Step();

		Assert.NotNull(GameObject.Find("Super Gregory Manager"));
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SwingingAtTheGuardingGhostsFrontDoesNoHarmAndEndsInGameOver()
	{
		Explore_Movement player = Arrive(Scenes.GhostGreg);
		var ghost = GameObject.Find("Ghost Von Gregory").GetComponent<GhostGregFightScript>();
		Host.Press("joystick button 4");
		Host.StepSeconds(0.5f);

		// the lamp on the way lights the candle; he guards against the player in front of him, and slashes
		Fight(player, ghost.gameObject, () => false, 60);

		Assert.Equal(Explore_Movement.Player_States.Dead, player.Over_State);
		Assert.Equal(6, ghost.GetComponent<BossHealthPointsScript>().CurrentHp);
		Assert.Empty(Host.Exceptions);
	}
}
