using UnityEngine;
using Xunit;

public class J26HazardTests : EngineTest
{
	Explore_Movement Moves;
	int Health => Moves.Lifer.CurrentHealth;

	/// <summary>Arrives in the hazards room from the main room, at x = 0.</summary>
	void Arrive()
	{
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(Scenes.HazardsRoom);
		Host.StepSeconds(1.5f);
		Moves = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	void Walk(System.Func<bool> until)
	{
		Host.SetAxis("X axis", 1);
		StepUntil(until, 5);
		Host.SetAxis("X axis", 0);
	}

	void GetUp()
	{
		for (int i = 0; i < 6 && Moves.Over_State == Explore_Movement.Player_States.FacePlanting; i++)
		{
			Host.Press("joystick button 0");
			Host.StepSeconds(0.5f);
		}
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);
	}

	[Fact]
	public void WalkingThroughTheRoomEachHazardHurtsTossesOrPutsThePlayerBack()
	{
		Arrive();
		// the spikes prick on entry and every half second while stood in
		Walk(() => Health < 10);
		Host.StepSeconds(1.1f);
		Assert.Equal(7, Health);

		// the pit: back at x = 4.5, face down, MaxHealth / 11 = 0 taken; tapping jump gets up
		Walk(() => Moves.Over_State == Explore_Movement.Player_States.Tossed);
		StepUntil(() => Moves.Over_State == Explore_Movement.Player_States.FacePlanting, 1);
		Assert.Equal(4.5f, Moves.transform.position.x, 1);
		Assert.Equal(7, Health);
		GetUp();

		// jumped over the pit, the falling hazard tosses once and switches itself off
		Host.SetAxis("X axis", 1);
		Host.Hold("joystick button 0", 25);
		StepUntil(() => Moves.Over_State == Explore_Movement.Player_States.Tossed, 4);
		Assert.Equal(6, Health);
		Assert.False(GameObject.Find("Falling Hazard").GetComponent<Collider>().enabled);
		StepUntil(() => Moves.Over_State == Explore_Movement.Player_States.Exploring, 2);

		// nearing the spawner a meatball lands on the player
		Walk(() => Health < 6);
		Assert.Equal(Explore_Movement.Player_States.Tossed, Moves.Over_State);
		Assert.True(Moves.transform.position.x > 11);

		// past the meatballs, the hot plate hurts and throws back whoever steps on it
		// (set down past the meatballs, which keep knocking a walker back)
		Moves.transform.position = new Vector3(15.5f, 0.5f, 0);
		StepUntil(() => Moves.Over_State == Explore_Movement.Player_States.Exploring, 2);
		int before = Health;
		Walk(() => Moves.Over_State == Explore_Movement.Player_States.Tossed);
		Assert.Equal(before - 1, Health);
		float x = Moves.transform.position.x;
		Host.StepSeconds(0.3f);
		Assert.True(Moves.transform.position.x < x);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void APitCostsAnEleventhOfMaxHealthRoundedDownAndTheSpikesStopOnceLeft()
	{
		Arrive();
		Moves.Lifer.MaxHealth = Moves.Lifer.CurrentHealth = 30;
		Walk(() => Health < 30);
		// out of the spikes: no more pricks
		Walk(() => Moves.transform.position.x > 3.6f);
		int left = Health;
		Host.StepSeconds(1);
		Assert.Equal(left, Health);
		Walk(() => Moves.Over_State == Explore_Movement.Player_States.Tossed);
		Assert.Equal(left - 2, Health);
		Assert.Empty(Host.Exceptions);
	}
}
