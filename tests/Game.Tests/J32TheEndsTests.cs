using System.Linq;
using UnityEngine;
using Xunit;

public class J32TheEndsTests : EngineTest
{
	PuzzleFightManagerScr Fight;
	BossHealthPointsScript Head;
	DialogPlatsSpawnerScr Plats;
	Explore_Movement Player;

	/// <summary>Enters the fight from the main room as a door does; with the real-fight pref already set the mock is skipped.</summary>
	void Enter(bool real)
	{
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		if (real) PlayerPrefs.SetInt("TheEndsRealFight", 1);
		Host.LoadScene(Scenes.TheEnds);
		Host.StepSeconds(1);
		Find();
	}

	void Find()
	{
		Fight = Object.FindObjectOfType<PuzzleFightManagerScr>();
		Head = Fight.HeadHealthScr;
		Plats = Fight.PlatsSpawnerScr;
		Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	float X => Player.transform.position.x;

	void Until(System.Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds / Host.FrameDelta && !condition(); i++) Host.Step();
		Assert.True(condition(), "at " + Player.transform.position + " " + Player.Over_State + " " + Player.Exp_State + ", fight " + Fight.CurrState + ", head " + Head.CurrentHp + ", plats " + string.Join(" ", GameObject.FindGameObjectsWithTag("Platform").Select(p => p.transform.position.ToString())) + " stored " + Plats.StoredPlats + " t " + Time.time);
	}

	/// <summary>Walks to x (the player then faces that way).</summary>
	void WalkTo(float x)
	{
		float side = x > X ? 1 : -1;
		Host.SetAxis("X axis", side);
		StepUntil(() => (x - X) * side <= 0.05f, 5);
		Host.SetAxis("X axis", 0);
		Host.StepSeconds(0.3f);
	}

	/// <summary>Joystick button 2: beside a platform it is stored, with none beside the player a stored one is placed 1 ahead.</summary>
	void Interact()
	{
		Host.Press("joystick button 2");
		Host.StepSeconds(0.2f);
	}

	/// <summary>Places a stored platform 1 to the right of x = 47.3: beside the head, which starts at x = 49.25.</summary>
	void Place()
	{
		WalkTo(46.8f);
		WalkTo(47.3f);
		int stored = Plats.StoredPlats;
		Interact();
		Assert.Equal(stored - 1, Plats.StoredPlats);
	}

	/// <summary>Jumps onto the platform from under its left end (its box is solid only once the player is above it).</summary>
	void Climb()
	{
		WalkTo(GameObject.FindGameObjectsWithTag("Platform").Min(p => p.transform.position.x) - 0.6f);
		Host.Hold("joystick button 0", 30);
		Until(() => Player.Exp_State == Explore_Movement.Exploring_States.Grounded && Player.transform.position.y > 0.9f, 2);
	}

	void Swing()
	{
		Host.Press("joystick button 2");
		Host.StepSeconds(1);
	}

	/// <summary>From the platform, walks into the head (its bottom 0.9 up): the fight starts.</summary>
	void WalkIntoTheHead()
	{
		Host.SetAxis("X axis", 1);
		Until(() => Player.Over_State == Explore_Movement.Player_States.Fighting, 2);
		Host.SetAxis("X axis", 0);
	}

	[Fact]
	public void TheMockFightShowsEachAttackOnceThenItsTalkSetsThePrefAndTheSceneComesBackAsTheRealFight()
	{
		Enter(false);
		var ends = Object.FindObjectOfType<TheEndsFightManagerScr>();
		Assert.Equal(TheEndsFightManagerScr.Staters.MockFighting, ends.CurrState);
		StepUntil(() => ends.CurrState == TheEndsFightManagerScr.Staters.MockEndTalking, 60);
		Assert.All(Fight.AttackBoolers, b => Assert.True(b.Booler));
		Assert.Equal(PuzzleFightManagerScr.Staters.Inactive, Fight.CurrState);
		Assert.Equal(1, PlayerPrefs.GetInt("TheEndsRealFight"));
		Assert.Equal(Explore_Movement.Player_States.Interacting, Player.Over_State);
		Assert.Equal(0, Fight.CurrMemory);

		for (int i = 0; i < 6 && ends != null; i++)
		{
			Host.Press("joystick button 2");
			Host.StepSeconds(1);
		}
		Assert.True(ends == null);
		Find();
		Assert.Equal(Scenes.TheEnds, Application.loadedLevelName);
		StepUntil(() => Fight.CurrState == PuzzleFightManagerScr.Staters.Attacking, 3);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BeatenInTwoCombatsTheEndsManScreamsTalksBlowsUpAndTheWhiteFadeLoadsTheFinalTalk()
	{
		Enter(true);
		// the initial platform and the one spawned at x = 54, both stored
		Interact();
		WalkTo(53.2f);
		Interact();
		Assert.Equal(2, Plats.StoredPlats);
		Place();
		WalkTo(46);

		// out of memory he glitches: two swings take the head to 1 HP, and the first combat could not kill it anyway
		StepUntil(() => Fight.CurrState == PuzzleFightManagerScr.Staters.Glitched, 30);
		Climb();
		WalkIntoTheHead();
		Swing();
		Swing();
		Assert.Equal(1, Head.CurrentHp);
		Assert.False(Fight.LeftFirstCombat);

		// the memory full again ends the glitch and the combat, and clears the platforms
		StepUntil(() => Player.Over_State == Explore_Movement.Player_States.Exploring, 10);
		Assert.True(Fight.LeftFirstCombat);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Platform"));
		StepUntil(() => Player.Exp_State == Explore_Movement.Exploring_States.Grounded && Player.transform.position.y < 0, 2);
		Assert.Equal(PuzzleFightManagerScr.Staters.Attacking, Fight.CurrState);

		// the next glitch: a swing at 0 HP kills
		Place();
		WalkTo(46);
		StepUntil(() => Fight.CurrState == PuzzleFightManagerScr.Staters.Glitched, 30);
		Climb();
		WalkIntoTheHead();
		Swing();
		Assert.Equal(PuzzleFightManagerScr.Staters.DeathScreaming, Fight.CurrState);
		StepUntil(() => Fight.CurrState == PuzzleFightManagerScr.Staters.FinalTalk, 5);
		Assert.Equal(Explore_Movement.Player_States.Interacting, Player.Over_State);
		for (int i = 0; i < 4 && Fight.CurrState == PuzzleFightManagerScr.Staters.FinalTalk; i++) Swing();
		Until(() => Fight.CurrState == PuzzleFightManagerScr.Staters.Exploding, 5);
		StepUntil(() => Fight.CurrState == PuzzleFightManagerScr.Staters.FinalFadeHolding, 5);
		StepUntil(() => Application.loadedLevelName == Scenes.FinalTalk, 3);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void APlayerWhoNeverClimbsIsWornDownByTheHandsAndGetsTheGameOver()
	{
		Enter(true);
		StepUntil(() => Player.GetComponent<GameOverPlayerScript>().enabled, 240);
		Assert.Equal(Explore_Movement.Player_States.Dead, Player.Over_State);
		Assert.Equal(Head.MaxHp, Head.CurrentHp);
		Assert.Empty(Host.Exceptions);
	}
}
