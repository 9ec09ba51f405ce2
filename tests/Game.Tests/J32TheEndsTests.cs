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

	float HeadX => Fight.HeadObj.transform.position.x;

	/// <summary>Toward the head from the arena's middle (it stands at the back, x = 50, or at a side, 43.5 or 56.5).</summary>
	int Side => HeadX > 47 ? 1 : -1;

	/// <summary>Places a stored platform 1 ahead of a spot 2.7 short of the head's middle: it ends just under the head's edge.</summary>
	void Place()
	{
		float spot = HeadX - Side * 2.7f;
		WalkTo(spot - Side * 0.5f);
		WalkTo(spot);
		int stored = Plats.StoredPlats;
		Interact();
		Assert.Equal(stored - 1, Plats.StoredPlats);
	}

	/// <summary>Jumps onto the platform nearest the head from under its near end (its box is solid only once the player is above it).</summary>
	void Climb()
	{
		WalkTo(GameObject.FindGameObjectsWithTag("Platform").Select(p => p.transform.position.x).OrderBy(x => System.Math.Abs(x - HeadX)).First() - Side * 0.6f);
		Host.Hold("joystick button 0", 30);
		Until(() => Player.Exp_State == Explore_Movement.Exploring_States.Grounded && Player.transform.position.y > 0.9f, 2);
	}

	/// <summary>Once the man glitches and his head has settled, places a platform at it, climbs and walks into the head.</summary>
	void ReachTheGlitchedHead()
	{
		StepUntil(() => Fight.CurrState == PuzzleFightManagerScr.Staters.Glitched, 30);
		Host.StepSeconds(1.2f);
		Place();
		Climb();
		WalkIntoTheHead();
	}

	void Swing()
	{
		Host.Press("joystick button 2");
		Host.StepSeconds(1);
	}

	/// <summary>From the platform, walks into the head (its bottom 0.9 up): the fight starts.</summary>
	void WalkIntoTheHead()
	{
		Host.SetAxis("X axis", Side);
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

		// out of memory he glitches: two swings take the head to 1 HP, and the first combat could not kill it anyway
		ReachTheGlitchedHead();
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

		// the next glitch: a swing to 0 HP kills
		ReachTheGlitchedHead();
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
	public void ThreeSwingsInTheFirstCombatLeaveTheHeadAt1HpAndTheManGlitchesAgainAfterIt()
	{
		Enter(true);
		Interact();
		ReachTheGlitchedHead();
		for (int i = 0; i < 3; i++) Swing();
		Assert.Equal(1, Head.CurrentHp);
		Assert.Equal(PuzzleFightManagerScr.Staters.Glitched, Fight.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Fighting, Player.Over_State);

		StepUntil(() => Fight.LeftFirstCombat, 10);
		StepUntil(() => Fight.CurrState == PuzzleFightManagerScr.Staters.Glitched, 30);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheFirstPlatformStoredLeavesAPooledCopyForTheManagerAndAStoredOneIsPlacedAheadOfThePlayer()
	{
		Enter(true);
		var manager = Plats.PlatsManager;
		GameObject initial = manager.OverManager.InitialPlat;
		// away from every platform, with none stored, the button places nothing
		WalkTo(49);
		Interact();
		Assert.Equal(0, Plats.StoredPlats);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Platform").Length);

		WalkTo(45);
		Interact();
		Assert.Equal(1, Plats.StoredPlats);
		Assert.True(manager.GrabbedFirst);
		Assert.True(initial == null);
		Assert.False(manager.Platters[0].activeSelf);
		Host.StepSeconds(2);
		Assert.Equal(DialogPlatsVisualGuiScr.Staters.Solid, Plats.GetComponent<DialogPlatsVisualGuiScr>().CurrState);

		// facing left the stored one comes out 1 to the left, on the pooled copy
		WalkTo(47);
		WalkTo(46.5f);
		Interact();
		Assert.Equal(0, Plats.StoredPlats);
		Assert.True(manager.Platters[0].activeSelf);
		Assert.Equal(X - 1, manager.Platters[0].transform.position.x, 1);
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
