/*
 * Tests Mr Handy, the candle-carrying helper. The button summons him and puts him away, and the
 * ghost lamp relights him. His candle burns down with a gauge and is put out by a drip, and his
 * candle life is carried over when the scene reloads. `Arrive` and `Walk` are shared with the
 * other test classes. `Arrive` waits 1.5 s for the fade-in and `Walk` lets the stick go and
 * settles for 0.3 s.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J18MrHandyTests : EngineTest
{
	/// <summary>Arrives in a scene of the start from the main room (its ElseSpawn) and waits for the fade-in.</summary>
	public static Explore_Movement Arrive(string scene)
	{
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(scene);
		Host.StepSeconds(1.5f);
		return GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	/// <summary>Holds the stick one way for the given seconds, then lets go.</summary>
	public static void Walk(float axis, float seconds)
	{
		Host.SetAxis("X axis", axis);
		Host.StepSeconds(seconds);
		Host.SetAxis("X axis", 0);
		Host.StepSeconds(0.3f);
	}

	/// <summary>
	/// This is looked up again on every read, so after a scene reload it returns the new scene's
	/// manager.
	/// </summary>
	static MrHandyManagerScript Manager => GameObject.Find("Mr Handy Manager").GetComponent<MrHandyManagerScript>();

	/// <summary>
	/// The gauge is the one drawn texture 20 high, and `Single` throws if there is none or more
	/// than one.
	/// </summary>
	static float GaugeWidth => Host.Drawn.Single(d => d.Kind == "Texture" && d.Position.height == 20).Position.width;

	[Fact]
	public void MrHandyComesOnFollowsIsRelitAtTheLampBurnsDownInTheDarkWithHisGaugeAndKeepsHisCandleToTheNextScene()
	{
		Explore_Movement moves = Arrive(Scenes.HandyRoom);
		MrHandyCharacterScript hand = Manager.HandyManScript;
		Assert.False(hand.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("CanUseMrHandy"));

		// Button 4 summons him, which sets `ActiveMrHandy` to 1.
		Host.Press("joystick button 4");
		Host.StepSeconds(0.5f);
		Assert.True(hand.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("ActiveMrHandy"));
		Assert.Equal(MrHandyCharacterScript.MrHandyStates.Following, hand.CurrHandyState);
		Assert.Equal(0, hand.CandleLifeTime);

		Walk(-1, 1.5f);
		// Walking left reaches the ghost lamp, which fills the candle to 100 and turns the lamp to
		// Smoked.
		Assert.Equal(100, hand.CandleLifeTime);
		Assert.Equal(GhostLampScript.LampStates.Smoked, Object.FindObjectOfType<GhostLampScript>().CurrLampState);
		Assert.True(hand.ParticleSystemObject.activeSelf);
		// Afterwards he stays between 0.3 and 0.9 units ahead of the player.
		Assert.InRange(hand.transform.position.x - moves.transform.position.x, 0.3f, 0.9f);

		Walk(1, 2.8f);
		StepUntil(() => hand.CandleLifeTime == 80, 2);
		Assert.True(hand.Consuming);
		// At 80 life the gauge is 160 wide, so each point of life is 2 units of width.
		Assert.Equal(160, GaugeWidth, 1);
		Assert.InRange(System.Math.Abs(hand.transform.position.x - moves.transform.position.x), 0.3f, 0.9f);

		PlayerPrefs.SetString("PastScene", Scenes.HandyRoom);
		// `PrefSaver` writes the candle life to `MrHandyLife`, and the reload must restore exactly
		// that value.
		PlayerTempprefSaver.PrefSaver();
		Assert.Equal(hand.CandleLifeTime, PlayerPrefs.GetInt("MrHandyLife"));
		int kept = hand.CandleLifeTime;
		Host.LoadScene(Scenes.HandyRoom);
		Host.StepSeconds(1);
		Assert.True(Manager.MrHandy.activeSelf);
		Assert.Equal(kept, Manager.HandyManScript.CandleLifeTime);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheDripPutsTheCandleOutTheSmokedLampNoLongerRelightsAndTheButtonPutsHimAwayUnlit()
	{
		PlayerPrefs.SetInt("ActiveMrHandy", 1);
		PlayerPrefs.SetInt("MrHandyLife", 100);
		Explore_Movement moves = Arrive(Scenes.HandyRoom);
		MrHandyCharacterScript hand = Manager.HandyManScript;
		Assert.True(hand.gameObject.activeSelf);
		Assert.Equal(100, hand.CandleLifeTime);

		// The player is placed at the drip, which puts the candle out completely.
		moves.transform.position = new Vector3(17.5f, 0.5f, 0);
		Host.StepSeconds(1);
		Assert.Equal(0, hand.CandleLifeTime);
		Assert.False(hand.ParticleSystemObject.activeSelf);
		Assert.False(hand.Consuming);

		// The lamp is forced to Smoked, so a visit to it at x -5.5 must leave the candle at 0.
		Object.FindObjectOfType<GhostLampScript>().CurrLampState = GhostLampScript.LampStates.Smoked;
		moves.transform.position = new Vector3(-5.5f, 0.5f, 0);
		Host.StepSeconds(1);
		Assert.Equal(0, hand.CandleLifeTime);

		Host.Press("joystick button 4");
		Host.Step(2);
		Assert.False(hand.gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("ActiveMrHandy"));
		// put away, he waits just above the player for the next press
		moves.transform.position = new Vector3(-2, 0.5f, 0);
		Host.Step(2);
		// While put away, he sits 0.2 above the player: 0.5 becomes 0.7.
		Assert.Equal(new Vector3(-2, 0.7f, 0), hand.transform.position);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheChasedHandFleesOnlyWhileThePlayerIsCloseAndItsTriggerSendsItToTheNextRoom()
	{
		Explore_Movement moves = Arrive(Scenes.HandyRoom);
		GameObject chased = GameObject.Find("Chase Mr Handy");
		Host.StepSeconds(1);
		Assert.Equal(22, chased.transform.position.x, 1);

		// The player is placed right beside the chased hand at x 22, and walking right makes it
		// flee.
		moves.transform.position = new Vector3(20, 0.5f, 0);
		Host.SetAxis("X axis", 1);
		StepUntil(() => chased.transform.position.x < 0, 3);
		Host.SetAxis("X axis", 0);
		// The hand stops at x -20, and its `LittinVector.x` is -14.
		Assert.Equal(-20, chased.transform.position.x, 1);
		Assert.Equal(-14, chased.GetComponent<MrHandyCharacterScript>().LittinVector.x);
		Assert.True(GameObject.Find("Chase Next Goal").activeSelf);
		Assert.True(GameObject.Find("Chase Puffs").GetComponent<ParticleSystem>().isPlaying);
		Assert.InRange(moves.transform.position.x, 25, 28);

		Host.StepSeconds(1);
		// With the player no longer close, a further second leaves the hand where it is.
		Assert.Equal(-20, chased.transform.position.x, 1);
		Assert.Empty(Host.Exceptions);
	}
}
