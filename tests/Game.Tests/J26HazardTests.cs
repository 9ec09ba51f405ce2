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

		// past the piston (set down beyond it), the hot plate hurts and throws back whoever steps on it
		Moves.transform.position = new Vector3(14.5f, 0.5f, 0);
		Walk(() => Moves.Over_State == Explore_Movement.Player_States.Tossed);
		Assert.Equal(5, Health);
		float x = Moves.transform.position.x;
		Host.StepSeconds(0.3f);
		Assert.True(Moves.transform.position.x < x);

		// past the hot plate, nearing the spawner a meatball lands on the player
		Moves.transform.position = new Vector3(18.5f, 0.5f, 0);
		StepUntil(() => Moves.Over_State == Explore_Movement.Player_States.Exploring, 2);
		Walk(() => Health < 5);
		Assert.Equal(Explore_Movement.Player_States.Tossed, Moves.Over_State);
		Assert.True(Moves.transform.position.x > 19);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ThePistonComingDownCrushesWhoeverStandsUnderItAndPutsThemBackBeforeIt()
	{
		Arrive();
		var piston = GameObject.Find("Piston").GetComponent<MachacabolaScr>();
		StepUntil(() => piston.CurrState == MachacabolaScr.Staters.Waiting && Moves.transform.position.y < 0.6f, 4);
		Moves.transform.position = new Vector3(13, 0.5f, 0);
		StepUntil(() => Moves.Over_State == Explore_Movement.Player_States.FacePlanting, 4);
		Assert.Equal(11.5f, Moves.transform.position.x, 1);
		// it rises back and comes down again
		StepUntil(() => piston.CurrState == MachacabolaScr.Staters.Pressing, 4);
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
