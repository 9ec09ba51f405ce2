/*
 * Drives the player through the vine scene with simulated stick and button input and checks how
 * climbing works. The tests cover which side of the vine the player snaps to, how far climbing
 * goes up and down, and which animation plays. They also check that jumping off ends on the ledge,
 * and when a released vine can be grabbed again. Each test starts from the scene that `Vines`
 * loads and reads the state straight off `Explore_Movement`.
 */
using UnityEngine;
using Xunit;

public class J12ClimbTests : EngineTest
{
	/// <summary>
	/// These are the values handed to `moves.Plays` to check which animation is running.
	/// </summary>
	const int ClimbUpL = 28, ClimbUpR = 29, VineIdleL = 30, VineIdleR = 31, ClimbDownL = 32;

	/// <summary>The vine stands at x 4 from y 0 to 7 (climbable from 0.5 to 6.5, its sides x 3.65 and 4.35); a ledge from x 6 to 12 tops out at 6.</summary>
	static Explore_Movement Vines() => PlayerScene.Enter(Scenes.Vines);

	[Fact]
	public void GrabTheVineClimbUpAndDownAndJumpOffOntoTheLedge()
	{
		Explore_Movement moves = Vines();
		PlayerScene.Move(1, 0.9f);
		Host.StepSeconds(0.5f);
		// The player ends left of the vine's centre at 4, so the grab that follows should take the
		// left side.
		Assert.InRange(moves.X(), 3.3f, 3.9f);

		Host.SetAxis("Y axis", 1);
		Host.Step(2);
		Assert.Equal(Explore_Movement.Player_States.Climbing, moves.Over_State);
		Assert.Equal(Explore_Movement.ClimbingSides.Left, moves.ClimbSide);
		// On grabbing, the player snaps to the vine's left side at 3.65.
		Assert.Equal(3.65f, moves.X(), 3);
		Host.StepSeconds(0.5f);
		Assert.Equal(Explore_Movement.ClimbingStates.UppingL, moves.ClimbState);
		Assert.True(moves.Plays(ClimbUpL));
		// Half a second of climbing from the ground puts y between 1.2 and 1.8.
		Assert.InRange(moves.Y(), 1.2f, 1.8f);
		Host.StepSeconds(3);
		// Three more seconds would carry the player well past the top, so y is held at 6.5, the
		// top of the climbable range.
		Assert.Equal(6.5f, moves.Y(), 1);
		Host.SetAxis("Y axis", 0);
		Host.Step(2);
		Assert.Equal(Explore_Movement.ClimbingStates.IdlingL, moves.ClimbState);
		Assert.True(moves.Plays(VineIdleL));

		Host.SetAxis("Y axis", -1);
		Host.StepSeconds(0.4f);
		Assert.True(moves.Plays(ClimbDownL));
		// Going down for 0.4 s from 6.5 leaves y between 5.5 and 6.
		Assert.InRange(moves.Y(), 5.5f, 6);
		Host.SetAxis("Y axis", 0);

		// The stick is held right before the jump so the jump carries the player toward the ledge
		// at x 6 to 12.
		Host.SetAxis("X axis", 1);
		Host.Press("joystick button 0");
		Host.Step();
		Assert.Equal(Explore_Movement.Player_States.Exploring, moves.Over_State);
		Assert.Equal(Explore_Movement.Exploring_States.Airborne, moves.Exp_State);
		Host.StepSeconds(1.5f);
		Host.SetAxis("X axis", 0);
		Host.StepSeconds(0.5f);
		Assert.Equal(Explore_Movement.Exploring_States.Grounded, moves.Exp_State);
		// The player lands at y 6.5, half a unit above the ledge top of 6.
		Assert.Equal(6.5f, moves.Y(), 2);
		Assert.InRange(moves.X(), 6, 12);
		// Once the player has left, the vine is back to Idle.
		Assert.Equal(VineToClimbScript.VineStates.Idle, GameObject.Find("Vine").GetComponent<VineToClimbScript>().VineState);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void FromTheRightTheRightSideIsTakenAndPushingAwayFromTheVineHoldsStill()
	{
		Explore_Movement moves = Vines();
		PlayerScene.Move(1, 1.05f);
		Host.StepSeconds(0.5f);
		// The player ends right of the centre at 4, so the grab takes the right side.
		Assert.InRange(moves.X(), 4.02f, 4.55f);

		Host.SetAxis("Y axis", 1);
		Host.StepSeconds(0.5f);
		Assert.Equal(Explore_Movement.ClimbingSides.Right, moves.ClimbSide);
		Assert.Equal(4.35f, moves.X(), 3);
		Assert.True(moves.Plays(ClimbUpR));
		float y = moves.Y();

		// up and away from the vine (right, past [6]) holds on instead of climbing, a little creep aside
		Host.SetAxis("X axis", 0.9f);
		// Up at 0.95 with X at 0.9 pushes away from the vine, and the player holds on instead of
		// climbing.
		Host.SetAxis("Y axis", 0.95f);
		Host.StepSeconds(0.5f);
		Assert.Equal(Explore_Movement.ClimbingStates.IdlingR, moves.ClimbState);
		Assert.True(moves.Plays(VineIdleR));
		// Y is unchanged to one decimal, so the player did not climb while pushing away.
		Assert.Equal(y, moves.Y(), 1);
		Assert.Equal(Explore_Movement.Player_States.Climbing, moves.Over_State);
	}

	[Fact]
	public void TheVineLetGoIsRegrabbedOnlyWhenFallingPastIt()
	{
		Explore_Movement moves = Vines();
		var vine = GameObject.Find("Vine").GetComponent<VineToClimbScript>();
		PlayerScene.Move(1, 0.9f);
		Host.SetAxis("Y axis", 1);
		Host.StepSeconds(0.5f);
		Host.SetAxis("Y axis", 0);

		// jumping straight off, up held on the way up does not grab it again
		Host.Press("joystick button 0");
		Host.Step(3);
		Host.SetAxis("Y axis", 1);
		Host.Step(5);
		Assert.Equal(Explore_Movement.Player_States.Exploring, moves.Over_State);
		// The vine is still recorded in `TouchedVine` even though holding up did not grab it.
		Assert.Same(vine.gameObject, moves.TouchedVine);

		// falling, it does
		StepUntil(() => moves.Falling, 1);
		Host.Step(2);
		Assert.Equal(Explore_Movement.Player_States.Climbing, moves.Over_State);
		Assert.Equal(VineToClimbScript.VineStates.Climbing, vine.VineState);

		// down on the ground, up does not grab it
		Host.SetAxis("Y axis", -1);
		// Climbing down stops at y 0.5, the bottom of the climbable range, before the jump off.
		StepUntil(() => moves.Y() <= 0.5f, 2);
		Host.Press("joystick button 0");
		Host.SetAxis("Y axis", 0);
		StepUntil(() => moves.Falling, 1);
		StepUntil(() => moves.Exp_State == Explore_Movement.Exploring_States.Grounded, 2);
		Host.Step(5);
		Host.SetAxis("Y axis", 1);
		Host.Step(5);
		// Standing on the ground, holding up for five frames does not start a climb.
		Assert.Equal(Explore_Movement.Player_States.Exploring, moves.Over_State);
		Assert.Empty(Host.Exceptions);
	}
}
