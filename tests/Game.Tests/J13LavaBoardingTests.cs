/*
 * Exercises the lava-board ride through the engine host. Ride enters the Lava scene, walks the
 * player left to the billboard and presses joystick button 2, so every test starts already
 * boarding and going left. The first test follows one whole ride: X-axis speed control,
 * Salserissimo catching up and knocking the player on, then the pit taking the player from 8
 * health to dead and enabling the game-over script. The others check that a player already dead
 * stays at 0 when Salserissimo reaches it, and compare the rise of a held jump with a tapped one.
 */
using UnityEngine;
using Xunit;

public class J13LavaBoardingTests : EngineTest
{
	const int BoardL = 40, BoardAirL = 42, BoardHurtL = 122;

	/// <summary>Arrives at x 26, walks to the billboard at 24 and starts the ride with "joystick button 2".</summary>
	static Explore_Movement Ride()
	{
		Explore_Movement moves = PlayerScene.Enter(Scenes.Lava);
		PlayerScene.Move(-1, 0.4f);
		Host.Step(10);
		// The ten steps before this let the walk reach the billboard. The two after let the
		// boarding state settle before callers assert on it.
		Host.Press("joystick button 2");
		Host.Step(2);
		return moves;
	}

	/// <summary>
	/// Read fresh on each call, so it shows damage dealt in the steps between checks.
	/// </summary>
	static int Health(Explore_Movement moves) => moves.GetComponent<PlayerHeatlhScript>().CurrentHealth;

	[Fact]
	public void TheBillboardStartsTheRideSalserissimoCatchesUpAndThePitEndsIt()
	{
		Explore_Movement moves = Ride();
		Assert.Equal(Explore_Movement.Player_States.LavaBoarding, moves.Over_State);
		Assert.Equal(Explore_Movement.SkatingDirections.GoingLeft, moves.SkateDirection);
		Assert.False(GameObject.Find("Top Billboard").GetComponent<VolcanoTopBillboardScr>().FinalBlocker.activeSelf);
		Assert.Same(GameObject.Find("Top Billboard"), Camera.main.GetComponent<Character_Follow>().OtherToFollow);
		Assert.True(moves.Plays(BoardL));
		Assert.Equal(-5f, moves.MovementVector.x);
		// the X axis slows the board to 3 or speeds it to 7 (by [85] a second from above 3)
		Host.SetAxis("X axis", 1);
		Host.Step();
		// Pushing against the travel direction takes effect in a single step, unlike the gradual
		// speed-up below.
		Assert.Equal(-3f, moves.MovementVector.x);
		Host.SetAxis("X axis", -1);
		Host.StepSeconds(1);
		Assert.Equal(-7f, moves.MovementVector.x, 2);
		Host.SetAxis("X axis", 0);

		// passing the mover at x 18 puts Salserissimo behind the board; he slides faster and knocks the player on
		GameObject salsero = GameObject.Find("Sliding Salserissimo");
		StepUntil(() => salsero.transform.position.x < 30, 2);
		// The first step it is under 30 it already rounds to 27, so it gets there in one jump
		// rather than sliding across.
		Assert.Equal(27f, salsero.transform.position.x, 0);
		StepUntil(() => moves.Over_State == Explore_Movement.Player_States.LavaBoardingDamage, 6);
		Assert.Equal(8, Health(moves));
		Host.Step(2);
		Assert.True(moves.Plays(BoardHurtL));
		// After the knock the player moves left faster than 2 while Salserissimo slows to between
		// 1 and 1.5, so the board pulls away.
		Assert.True(moves.GetComponent<Rigidbody>().velocity.x < -2);
		Assert.InRange(salsero.GetComponent<Rigidbody>().velocity.x, -1.5f, -1);
		StepUntil(() => moves.Over_State == Explore_Movement.Player_States.LavaBoarding, 1);

		// the pit hurts and throws the board up; staying in the lava after the hurt kills, one stay taking 6 once
		StepUntil(() => Health(moves) < 8, 4);
		// A single pit hit takes 6 at once: 8 becomes 2.
		Assert.Equal(2, Health(moves));
		Assert.Equal(Explore_Movement.Player_States.LavaBoardingDamage, moves.Over_State);
		Assert.Equal(HudAlphaManager.Staters.FadingIn, moves.GetComponent<HudAlphaManager>().CurrState);
		Assert.NotNull(GameObject.Find("Salsa Splash Puff(Clone)"));
		StepUntil(() => moves.Over_State == Explore_Movement.Player_States.Dead, 2);
		// A second 6 takes 2 to -4, so health is not clamped at zero here.
		Assert.Equal(-4, Health(moves));
		Host.Step(3);
		Assert.True(moves.GetComponent<GameOverPlayerScript>().enabled);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SalserissimoReachingAPlayerJustDeadHurtsNoMoreAndLeavesItDead()
	{
		Explore_Movement moves = Ride();
		// Setting health to 0 directly is enough to reach Dead within one step.
		moves.GetComponent<PlayerHeatlhScript>().CurrentHealth = 0;
		Host.Step();
		Assert.Equal(Explore_Movement.Player_States.Dead, moves.Over_State);
		GameObject.Find("Sliding Salserissimo").transform.position = moves.transform.position;
		Host.Step();
		Assert.Equal(Explore_Movement.Player_States.Dead, moves.Over_State);
		Assert.Equal(0, Health(moves));
	}

	[Fact]
	public void ABoardJumpClearsThePitAndLettingGoEarlyHalvesTheRise()
	{
		Explore_Movement moves = Ride();
		// riding fast, well ahead of Salserissimo
		Host.SetAxis("X axis", -1);
		StepUntil(() => moves.X() < -11.5f, 8);

		// Holds jump for the given number of frames. It expects an upward speed of 6 on the first
		// step and the air animation two steps later, then samples the height for 60 frames. It
		// requires a landing and returns the peak minus the starting height.
		float Jump(int frames)
		{
			float from = moves.Y(), top = from;
			Host.Hold("joystick button 0", frames);
			Host.Step();
			Assert.Equal(6f, moves.MovementVector.y, 1);
			Host.Step(2);
			Assert.True(moves.Plays(BoardAirL));
			for (int i = 0; i < 60; i++)
			{
				Host.Step();
				top = Mathf.Max(top, moves.Y());
			}
			Assert.Equal(Explore_Movement.Exploring_States.Grounded, moves.Exp_State);
			return top - from;
		}

		// A 30-frame hold carries the board past x -17 with health still 10, so it clears the pit.
		float held = Jump(30);
		Assert.True(moves.X() < -17);
		Assert.Equal(10, Health(moves));
		float tapped = Jump(3);
		// A 3-frame tap still rises at least 0.3 but no more than half the held rise.
		Assert.InRange(tapped, 0.3f, held / 2);
		Assert.Equal(Explore_Movement.Player_States.LavaBoarding, moves.Over_State);
		Assert.Empty(Host.Exceptions);
	}
}
