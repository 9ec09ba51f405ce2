/*
 * Drives the Moth Queen boss room through scripted input and checks the outcomes. Every test first
 * sets the PlayerPrefs that let the room load as if entered from the castle scene, then loads it
 * and waits through the fade-in. A shared fight helper walks the player across the trigger and
 * waits for the intro queen to hand over to the fight manager. The tests then cover four things:
 * beating the queen, losing to her, returning after she is beaten, and the larvae and their shots
 * on their own.
 */
using UnityEngine;
using Xunit;
using Fight = MoothQueenFightManager.MothQueenFightState;

public class J27MothQueenTests : EngineTest
{
	/// <summary>Enters the queen's room from the castle and waits for the fade-in.</summary>
	static Explore_Movement Arrive()
	{
		// These two prefs have to be in place before the scene loads. They let the room load and
		// make it treat the castle scene as the one the player came from, which the exit door
		// later relies on.
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(Scenes.MothQueen);
		// The 1.5 s covers the fade-in. Input sent earlier could be dropped.
		Host.StepSeconds(1.5f);
		return GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	/// <summary>
	/// The manager is looked up by name on every access, so this also works after a new scene load.
	/// </summary>
	static MoothQueenFightManager Manager => GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>();

	/// <summary>
	/// Holds the horizontal axis for the given time, then releases it. Any later step therefore
	/// starts with the player standing still.
	/// </summary>
	static void Walk(float x, float seconds)
	{
		Host.SetAxis("X axis", x);
		Host.StepSeconds(seconds);
		Host.SetAxis("X axis", 0);
	}

	/// <summary>Crosses the trigger: the intro queen takes off and hands over to the fight manager 2 s later.</summary>
	static MoothQueenFightManager StartFight()
	{
		Walk(1, 1);
		Assert.NotNull(GameObject.Find("Moth Queen Intro"));
		Assert.False(Manager.enabled);
		// 2.1 s is just past the 2 s handover, so the intro object is gone and the manager is
		// enabled when checked.
		Host.StepSeconds(2.1f);
		Assert.Null(GameObject.Find("Moth Queen Intro"));
		Assert.True(Manager.enabled);
		return Manager;
	}

	[Fact]
	public void TheQueenFliesStompsAndIsBeatenOnTheGroundThenTheWayOutOpens()
	{
		Explore_Movement player = Arrive();
		MoothQueenFightManager manager = StartFight();
		var queen = manager.FlyingQueen.GetComponent<BossHealthPointsScript>();
		Assert.Equal(Fight.Flying, manager.CurrentState);
		Assert.False(GameObject.Find("Castle Door"));

		// There are at most four stomp rounds. The loop leaves early once the manager reports
		// Defeated, and the assertion after the loop requires that to have happened.
		for (int round = 0; round < 4 && manager.CurrentState != Fight.Defeated; round++)
		{
			// she hovers over the player, who steps aside before she drops, then walks into her and swings
			StepUntil(() => manager.CurrentState == Fight.Stomping, 10);
			// The 0.8 s wait keeps the player under her long enough that the stomp targets him
			// before he moves.
			Host.StepSeconds(0.8f);
			// The dodge is toward the middle of the room: a player right of x = 0 walks left (-1),
			// otherwise right (+1). Walking -side afterwards brings him back into her.
			float side = player.transform.position.x > 0 ? -1 : 1;
			Walk(side, 0.8f);
			StepUntil(() => manager.CurrentState == Fight.Grounded, 3);
			// Once on the ground she carries the Enemy tag, which lets walking into her start a
			// fight.
			Assert.Equal("Enemy", queen.tag);
			Host.SetAxis("X axis", -side);
			StepUntil(() => player.Over_State == Explore_Movement.Player_States.Fighting, 2);
			Host.SetAxis("X axis", 0);
			int before = queen.CurrentHp;
			// The player swings every 0.5 s until the fight ends or she takes off again. Each
			// round must lower her HP.
			while (player.Over_State == Explore_Movement.Player_States.Fighting && manager.CurrentState == Fight.Grounded)
			{
				Host.Press("joystick button 2");
				Host.StepSeconds(0.5f);
			}
			Assert.True(queen.CurrentHp < before);
		}

		Assert.Equal(Fight.Defeated, manager.CurrentState);
		Assert.True(queen.CurrentHp <= 0);
		Assert.Equal(1, PlayerPrefs.GetInt("DefeatedMothQueen"));
		// Beating her grants exactly 50 level XP, starting from none.
		Assert.Equal(50, player.GetComponent<PlayerExperienceTracker>().LevelEXP);
		Assert.False(queen.gameObject.activeSelf);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);

		// the door on the right leads back to the castle
		Walk(1, 0.2f);
		Host.SetAxis("X axis", 1);
		// The player walks right until past x = 9, where the castle door is. A few frames are then
		// stepped so the door can register him before the interact press.
		StepUntil(() => player.transform.position.x > 9, 6);
		Host.SetAxis("X axis", 0);
		Host.Step(5);
		Host.Press("joystick button 2");
		Host.StepSeconds(2);
		Assert.Equal(Scenes.Play, Application.loadedLevelName);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StandingUnderTheQueenTheStompsAndLarvaeWearThePlayerDownToGameOver()
	{
		Explore_Movement player = Arrive();
		StartFight();
		var life = player.GetComponent<PlayerHeatlhScript>();

		// The player takes no action, so the stomps and larvae alone must enable the game-over
		// script within the bound.
		StepUntil(() => player.GetComponent<GameOverPlayerScript>().enabled, 60);

		Assert.True(life.CurrentHealth <= 0);
		Assert.Equal(Explore_Movement.Player_States.Dead, player.Over_State);
		Assert.Equal(0, PlayerPrefs.GetInt("DefeatedMothQueen"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AfterTheQueenIsBeatenTheRoomOpensOnTheWayOutAndTheFightDoesNotStartAgain()
	{
		// The defeat flag is set before arriving, so the room loads in its already-beaten form.
		PlayerPrefs.SetInt("DefeatedMothQueen", 1);
		Arrive();

		Walk(1, 1.5f);
		Host.StepSeconds(3);

		Assert.Null(GameObject.Find("Moth Queen Trigger"));
		Assert.NotNull(GameObject.Find("Castle Door"));
		Assert.False(Manager.enabled);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void EachLarvaBlastHurtsAndTossesThePlayerWhoGetsControlBackEveryTime()
	{
		Explore_Movement player = Arrive();
		var life = player.GetComponent<PlayerHeatlhScript>();
		var larvae = GameObject.Find("Fuzzy Larvies Manager").GetComponent<AlexaFuzzyLarviesManagerScr>();

		for (int blast = 1; blast <= 3; blast++)
		{
			// A larva is spawned half a unit right of the player and blown up at once. The player
			// is tossed and loses 2 health per blast from 10: 8, then 6, then 4.
			var larva = ObjectPool.Spawn(larvae.FuzzyLarvies, player.transform.position + Vector3.right * 0.5f).GetComponent<FuzzyLarvieScr>();
			larva.ExplodeMeM();
			Assert.Equal(Explore_Movement.Player_States.Tossed, player.Over_State);
			Assert.Equal(10 - 2 * blast, life.CurrentHealth);
			// Control must come back before the next blast, and the extra second lets him settle.
			StepUntil(() => player.Over_State == Explore_Movement.Player_States.Exploring, 2);
			Host.StepSeconds(1);
		}
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ALarvaShotThatBouncesOffTheFloorFliesOnAtItsFullSpeed()
	{
		Explore_Movement player = Arrive();
		// The player is placed at x = 0, below the shot spawned at (1, 4, 0), and is then moved 4
		// units away. The shot has to fall and bounce off the floor instead of hitting him.
		player.transform.position = new Vector3(0, player.transform.position.y, 0);
		var shot = ObjectPool.Spawn(Manager.LarvieShots, new Vector3(1, 4, 0)).GetComponent<ProjectileLarvieScript>();
		int bounces = shot.BouncesLeft;
		Assert.True(bounces > 0);
		player.transform.position += new Vector3(4, 0, 0);
		// The loop waits until one bounce has been used. One more step follows, so the speed
		// measured is the speed after the bounce.
		StepUntil(() => shot.BouncesLeft < bounces, 3);
		Host.Step(1);
		Assert.InRange(shot.GetComponent<Rigidbody>().velocity.magnitude, 4f, 6f);
		Assert.Empty(Host.Exceptions);
	}
}
