/*
 * Checks the main camera's `Character_Follow` in the camera room. The tests cover room limits,
 * zoom and height per area, a parallax backdrop, a shake at the lever, and following the
 * watchtower during the lookout's dialog. `WalkTo` is shared with the other test classes. The last
 * two tests preset `Explore_Distance` to show how each room treats the zoom it was entered with.
 */
using UnityEngine;
using Xunit;

public class J20CameraTests : EngineTest
{
	/// <summary>Walks with the stick until the player passes x, lets go and waits for it to stop.</summary>
	public static void WalkTo(Explore_Movement moves, float x, float settle = 1)
	{
		// For example, a walk from 0 to -20 gives side -1, so the walk stops once x <= -20. When
		// the target equals the current position, side is 0 and the condition holds at once.
		float side = System.Math.Sign(x - moves.transform.position.x);
		Host.SetAxis("X axis", side);
		StepUntil(() => (moves.transform.position.x - x) * side >= 0, 10);
		Host.SetAxis("X axis", 0);
		Host.StepSeconds(settle);
	}

	static Character_Follow Follow => Camera.main.GetComponent<Character_Follow>();

	[Fact]
	public void TheCameraFollowsWithinEachRoomsLimitsZoomsUnderTheCeilingShakesAtTheLeverAndLooksAtTheTowerWhileTheLookoutTalks()
	{
		Explore_Movement moves = J18MrHandyTests.Arrive(Scenes.CameraRoom);
		Camera cam = Camera.main;
		Assert.Equal(0.5f, cam.transform.position.y, 2);
		Assert.Equal(0, GameObject.Find("Sky").transform.position.x);

		WalkTo(moves, -20, 2);
		// At x -20 the camera stops at its limit of -18.
		Assert.Equal(-18, cam.transform.position.x, 1);
		Assert.Equal(2, cam.transform.position.y, 1);
		Assert.Equal(4, cam.orthographicSize, 1);
		// The Sky follows the camera's x and keeps z at 20, and the Far Hills follow x as well.
		Assert.Equal(-18, GameObject.Find("Sky").transform.position.x, 1);
		Assert.Equal(20, GameObject.Find("Sky").transform.position.z);
		Assert.Equal(-18, GameObject.Find("Far Hills").transform.position.x, 1);

		WalkTo(moves, 5, 2);
		Assert.Equal(3, cam.orthographicSize, 1);
		Assert.Equal(-1, Follow.Heigh_for_Explore, 1);
		// the view lowered by 1 stops at the hall's floor limit
		Assert.Equal(0, cam.transform.position.y, 2);

		WalkTo(moves, 9.5f, 2);
		Assert.Equal(5, cam.orthographicSize, 1);
		Assert.Equal(0, Follow.Heigh_for_Explore, 1);
		Vector3 rest = cam.transform.position;
		Host.Press("joystick button 2");
		Host.StepSeconds(0.2f);
		Assert.Equal(Explore_Movement.Player_States.Interacting, moves.Over_State);
		// The lever shakes the camera while the player interacts, and the camera settles back
		// within 0.01 once exploring resumes.
		Assert.NotEqual(rest, cam.transform.position);
		StepUntil(() => moves.Over_State == Explore_Movement.Player_States.Exploring, 3);
		Assert.True((rest - cam.transform.position).magnitude < 0.01f);

		WalkTo(moves, 15);
		Host.Press("joystick button 2");
		Host.Step(2);
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, Follow.CurrentStates);
		Assert.Equal("Watchtower", Follow.OtherToFollow.name);
		Host.StepSeconds(2);
		// Two seconds are enough for the camera to reach (17, 6, -10) on the watchtower.
		Assert.True((new Vector3(17, 6, -10) - cam.transform.position).magnitude < 0.01f);
		Host.Press("joystick button 2");
		Host.Step(2);
		Host.Press("joystick button 2");
		Host.Step(2);
		// After two more lines, the camera's target is the player object again.
		Assert.Same(moves.gameObject, Follow.OtherToFollow);
		Host.Press("joystick button 2");
		Host.Step(2);
		Host.Press("joystick button 2");
		StepUntil(() => Follow.CurrentStates == Character_Follow.CameraStates.FollowingPlayer, 1);
		Host.StepSeconds(2);
		Assert.Equal(moves.transform.position.x, cam.transform.position.x, 1);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AWorksWithHoldRoomGivesBackTheZoomOfItsFirstEntryAndAForcedRoomForcesItsOwnEachTime()
	{
		Explore_Movement moves = J18MrHandyTests.Arrive(Scenes.CameraRoom);
		Host.StepSeconds(0.5f);
		Follow.Explore_Distance = 6;
		WalkTo(moves, -8);
		// The room at x -8 forces 4 whether it was entered at 6 or at 7, and x -3 gives 5.
		Assert.Equal(4, Follow.Explore_Distance);
		WalkTo(moves, -3);
		Assert.Equal(5, Follow.Explore_Distance);
		Follow.Explore_Distance = 7;
		WalkTo(moves, -8);
		Assert.Equal(4, Follow.Explore_Distance);
		// That room also sets the camera's right limit to -12.
		Assert.Equal(-12, Follow.MaxX);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheLowCeilingEnteredAtItsOwnZoomLeavesThatZoomOnLeaving()
	{
		Explore_Movement moves = J18MrHandyTests.Arrive(Scenes.CameraRoom);
		Host.StepSeconds(0.5f);
		Follow.Explore_Distance = 3;
		WalkTo(moves, 5);
		WalkTo(moves, 9.5f);
		// Entered at 3, the low ceiling leaves 3 behind when the player walks on to x 9.5.
		Assert.Equal(3, Follow.Explore_Distance);
		Assert.Empty(Host.Exceptions);
	}
}
