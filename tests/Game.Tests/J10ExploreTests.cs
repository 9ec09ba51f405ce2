using UnityEngine;
using Xunit;

/// <summary>Enters a J10-J13 scene of the start as a new player and reads what it shows.</summary>
static class PlayerScene
{
	/// <summary>Loads the scene as from the start's main room (the player arrives at its spawner's ElseSpawn) and lets the player land.</summary>
	public static Explore_Movement Enter(string scene)
	{
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(scene);
		Host.StepSeconds(1);
		return GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	/// <summary>Whether the clip last played (a Once clip stays on its last frame) is the player's Anims[index].</summary>
	public static bool Plays(this Explore_Movement moves, int index) => moves.Animatrix.CurrentClip.name == moves.Anims[index].Text;

	public static float X(this Explore_Movement moves) => moves.transform.position.x;

	public static float Y(this Explore_Movement moves) => moves.transform.position.y;

	/// <summary>Holds the X axis for the given seconds and lets it go.</summary>
	public static void Move(float axis, float seconds)
	{
		Host.SetAxis("X axis", axis);
		Host.StepSeconds(seconds);
		Host.SetAxis("X axis", 0);
	}
}

public class J10ExploreTests : EngineTest
{
	const int IdleR = 1, LookUpR = 13, LookDownR = 15, RunR = 19, JumpR = 25, FallR = 27, ChuteR = 87, WalkR = 107, SitR = 137;

	/// <summary>Forest Scene 9: a narrow platform at x 6 (5.25 to 6.75) and a wide one at x 12, their tops at 1.5.</summary>
	static Explore_Movement Forest() => PlayerScene.Enter(Scenes.Forest9);

	/// <summary>A jump with the button held for the given frames; returns the highest y reached.</summary>
	static float Jump(Explore_Movement moves, int frames)
	{
		float top = moves.Y();
		Host.Hold("joystick button 0", frames);
		for (int i = 0; i < 75; i++)
		{
			Host.Step();
			top = Mathf.Max(top, moves.Y());
		}
		return top;
	}

	[Fact]
	public void WalkRunJumpOntoAPlatformDropThroughItAndLookAround()
	{
		Explore_Movement moves = Forest();
		Assert.Equal(new Vector3(0, 0.5f, 0), moves.transform.position);
		Assert.Equal(Explore_Movement.Exploring_States.Grounded, moves.Exp_State);

		Host.Hold("left shift");
		Host.SetAxis("X axis", 1);
		Host.StepSeconds(1);
		Assert.True(moves.Plays(WalkR));
		float walked = moves.X();
		Host.Release("left shift");
		Host.StepSeconds(1);
		Assert.True(moves.Plays(RunR));
		Assert.True(moves.MovementVector.x > 3.5f, "running is faster than walking");
		Host.SetAxis("X axis", 0);
		Host.StepSeconds(0.5f);
		Assert.True(moves.Plays(IdleR));
		Assert.InRange(walked, 1.5f, 2);
		Assert.InRange(moves.X(), 5.5f, 6.5f);

		Host.Hold("joystick button 0", 40);
		Host.Step(5);
		Assert.Equal(Explore_Movement.Exploring_States.Airborne, moves.Exp_State);
		Assert.True(moves.Plays(JumpR));
		StepUntil(() => moves.Plays(FallR), 1);
		StepUntil(() => moves.Exp_State == Explore_Movement.Exploring_States.Grounded, 1);
		Host.StepSeconds(0.5f);
		Assert.Equal(2f, moves.Y(), 2);
		Assert.True(GameObject.Find("Narrow Platform").GetComponent<PlatformScript>().PlayerOnThis);

		// down and jump drop through the platform, which comes back once the player is clear of it
		Host.SetAxis("Y axis", -1);
		Host.Press("joystick button 0");
		Host.Step();
		Assert.False(GameObject.Find("Narrow Platform").GetComponent<Collider>().enabled);
		Host.StepSeconds(1);
		Assert.Equal(0.5f, moves.Y(), 2);
		Assert.True(moves.Plays(LookDownR));
		Assert.True(GameObject.Find("Narrow Platform").GetComponent<PlatformScript>().enabled);
		Host.SetAxis("Y axis", 1);
		Host.Step(2);
		Assert.True(moves.Plays(LookUpR));
		Host.SetAxis("Y axis", 0);

		// standing idle 10 to 15 s turns to the sitting idle
		Host.StepSeconds(9);
		Assert.True(moves.Plays(IdleR));
		StepUntil(() => moves.Plays(SitR), 6.5f);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void InThisSceneAPlatformWiderThan1Point7IsNotDroppedThrough()
	{
		Explore_Movement moves = Forest();
		PlayerScene.Move(1, 3);
		Host.StepSeconds(0.5f);
		Assert.InRange(moves.X(), 11, 13);
		Jump(moves, 40);
		Assert.Equal(2f, moves.Y(), 2);

		Host.SetAxis("Y axis", -1);
		Host.Press("joystick button 0");
		Host.StepSeconds(1);

		Assert.True(GameObject.Find("Wide Platform").GetComponent<Collider>().enabled);
		Assert.Equal(2f, moves.Y(), 2);
		Assert.Equal(Explore_Movement.Exploring_States.Grounded, moves.Exp_State);
	}

	[Fact]
	public void LettingGoOfJumpEarlyCutsTheRiseAndAHeldJumpGoesHigher()
	{
		Explore_Movement moves = Forest();
		float tapped = Jump(moves, 3);
		float held = Jump(moves, 40);

		Assert.InRange(tapped, 0.6f, 1.2f);
		Assert.InRange(held, 2.1f, 2.5f);
		Assert.Equal(0.5f, moves.Y(), 2);
	}

	[Fact]
	public void TheChuteOpensOnlyForAPressAfterLettingGoInTheFallAndSlowsIt()
	{
		Explore_Movement moves = Forest();
		PlayerScene.Move(1, 0.1f);
		Host.Step(10);
		// held from take-off, the fall stays a fall
		Host.Hold("joystick button 0");
		StepUntil(() => moves.Falling, 1);
		Host.Step(8);
		Assert.True(moves.Plays(FallR));
		StepUntil(() => moves.Exp_State == Explore_Movement.Exploring_States.Grounded, 1);
		Host.Release("joystick button 0");
		Host.Step(2);

		Host.Hold("joystick button 0", 15);
		StepUntil(() => moves.Falling, 1);
		Host.Step(3);
		Host.Hold("joystick button 0");
		Host.Step(10);
		Assert.True(moves.Plays(ChuteR));
		Assert.InRange(moves.MovementVector.y, -2.5f, -0.8f);
		Assert.Equal(Explore_Movement.Exploring_States.Airborne, moves.Exp_State);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WalkingOffALedgeLeavesAMomentToJumpAndAfterItNoJumpUntilLanding()
	{
		Explore_Movement moves = Forest();
		PlayerScene.Move(1, 1.5f);
		Host.StepSeconds(0.5f);
		Jump(moves, 40);
		Assert.Equal(2f, moves.Y(), 2);

		// walking off the narrow platform's right edge, a press at once still jumps
		Host.SetAxis("X axis", 1);
		StepUntil(() => moves.Exp_State == Explore_Movement.Exploring_States.Airborne, 1);
		Host.Press("joystick button 0");
		Host.Step();
		Assert.Equal(6f, moves.MovementVector.y, 1);
		Host.SetAxis("X axis", -1);
		StepUntil(() => moves.Exp_State == Explore_Movement.Exploring_States.Grounded, 2);

		// once that moment has passed a press does nothing (back on the platform by a jump from beside it)
		Host.Hold("joystick button 0", 40);
		PlayerScene.Move(-1, 0.3f);
		Host.StepSeconds(1);
		Assert.Equal(2f, moves.Y(), 2);
		Host.SetAxis("X axis", 1);
		StepUntil(() => moves.Exp_State == Explore_Movement.Exploring_States.Airborne, 1);
		Host.SetAxis("X axis", 0);
		Host.Step(10);
		Host.Press("joystick button 0");
		Host.Step();
		Assert.True(moves.MovementVector.y < 0);
		Assert.False(moves.Jump_Enabler);
		StepUntil(() => moves.Exp_State == Explore_Movement.Exploring_States.Grounded, 2);
		Assert.True(moves.Jump_Enabler);
	}
}
