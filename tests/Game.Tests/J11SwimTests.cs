using UnityEngine;
using Xunit;

public class J11SwimTests : EngineTest
{
	const int StrokeR = 21, JetR = 125, JumpR = 25;

	/// <summary>The pool runs from x -2 to 12 between banks 2.8 high, the water 2.5 deep, a jet at (8, 1).</summary>
	static Explore_Movement Pool() => PlayerScene.Enter(Scenes.Swim);

	static void Stroke(float seconds)
	{
		Host.Press("joystick button 0");
		Host.StepSeconds(seconds);
	}

	[Fact]
	public void WalkInSwimUpRideTheJetAndClimbOutOnTheFarBank()
	{
		Explore_Movement moves = Pool();
		Assert.False(moves.InWater);
		Host.SetAxis("X axis", 1);
		StepUntil(() => moves.InWater, 2);
		Host.Step(2);
		Assert.NotNull(GameObject.Find("Water Splash Puff(Clone)"));
		Assert.Equal(2.5f, moves.WaterTop);
		StepUntil(() => moves.Exp_State == Explore_Movement.Exploring_States.Swinming, 1);
		StepUntil(() => moves.WaterBottom, 4);
		Assert.Equal(Explore_Movement.Exploring_States.Grounded, moves.Exp_State);
		Assert.InRange(moves.X(), 3, 5.5f);

		// two strokes carry the player up and into the jet, which throws it on to the far side
		Stroke(0.2f);
		Assert.Equal(Explore_Movement.Exploring_States.Swinming, moves.Exp_State);
		Assert.True(moves.Plays(StrokeR));
		Assert.True(moves.Y() > 0.7f);
		Host.StepSeconds(0.3f);
		Stroke(0.05f);
		StepUntil(() => moves.InRapidWater, 2);
		Assert.True(moves.Plays(JetR));
		Assert.Equal(8f, moves.Values[106].ParamValue);
		Assert.True(moves.MovementVector.x > 6);
		StepUntil(() => !moves.InRapidWater, 2);
		Assert.InRange(moves.X(), 11, 12);

		// strokes to the surface, and jump held there hops out onto the bank
		for (int i = 0; i < 4; i++) Stroke(0.4f);
		Host.Hold("joystick button 0", 30);
		StepUntil(() => !moves.InWater, 1);
		Assert.True(moves.Plays(JumpR));
		StepUntil(() => moves.Exp_State == Explore_Movement.Exploring_States.Grounded, 2);
		Host.StepSeconds(0.5f);
		Assert.Equal(3.3f, moves.Y(), 2);
		Assert.True(moves.X() > 12);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AJetThrowsThePlayerOncePerEntryAndTheThrowFadesIntoSwimming()
	{
		Explore_Movement moves = Pool();
		var jet = GameObject.Find("Water Jet").GetComponent<WaterJetScr>();
		Host.SetAxis("X axis", 1);
		StepUntil(() => moves.WaterBottom, 4);
		Stroke(0.5f);
		Stroke(0.05f);
		StepUntil(() => moves.InRapidWater, 2);
		Assert.True(jet.Useable);
		Assert.Equal(1, jet.CurrentPitchLevel);
		float thrown = moves.MovementVector.magnitude;

		// inside the jet it does not throw again: the push only fades, by [83] a second, steered a little by the stick
		Host.StepSeconds(0.2f);
		Assert.True(jet.Useable);
		Assert.InRange(moves.MovementVector.magnitude, thrown * 0.7f, thrown * 0.9f);
		StepUntil(() => !jet.Useable, 1);
		StepUntil(() => !moves.InRapidWater, 3);
		Assert.True(moves.MovementVector.magnitude < 2.5f);
		Assert.Equal(Explore_Movement.Exploring_States.Swinming, moves.Exp_State);
		Assert.Empty(Host.Exceptions);
	}
}
