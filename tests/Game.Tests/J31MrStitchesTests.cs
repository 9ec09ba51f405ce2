/*
 * Drives the Mr Stitches encounter with simulated input on the engine host, then checks the fight
 * managers' states, the objects they switch on and off, health values and prefs. Each test loads
 * his room or the final-fight scene with the prefs a door would set, then presses the talk button
 * and moves the X axis while stepping time. The helpers build on each other. Arrive walks into the
 * manager's trigger, PressOn advances any dialog state, and BeatPhase1 and ToTheDark carry the
 * first phase into the darkened second one. ArriveFinal and GoAt serve the final-fight tests.
 * Every test ends by asserting that the host recorded no exceptions.
 */
using UnityEngine;
using Xunit;
using Fight = MrStitchesFightManagerScr.Staters;
using Sack = MrStitchesSackFigthScr.Staters;

public class J31MrStitchesTests : EngineTest
{
	/// <summary>Enters his room from the castle, waits for the fade-in and walks into the manager's trigger.</summary>
	static Explore_Movement Arrive()
	{
		// CanLoadScenes and PastScene are written before the load so the room starts as if entered
		// from the playable scene.
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(Scenes.MrStitches);
		// The 1.5 s wait covers the fade-in before walking. Holding right for 3 s then carries the
		// player into the manager's trigger.
		Host.StepSeconds(1.5f);
		Host.SetAxis("X axis", 1);
		Host.StepSeconds(3);
		Host.SetAxis("X axis", 0);
		return GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	/// <summary>
	/// The lookup by name runs on every read, so after a reload it returns the manager of the new
	/// scene.
	/// </summary>
	static MrStitchesFightManagerScr Manager => GameObject.Find("Mr Stitches Fight Manager").GetComponent<MrStitchesFightManagerScr>();

	/// <summary>Presses on through his lines until the manager leaves the given state.</summary>
	static void PressOn(MrStitchesFightManagerScr manager, Fight state)
	{
		// The loop is capped at 40 presses, which is 20 s of game time. A dialog that never
		// advances ends the loop, and the caller's next assertion fails instead of the test
		// hanging.
		for (int i = 0; i < 40 && manager.CurrFightState == state; i++)
		{
			Host.Press("joystick button 2");
			Host.StepSeconds(0.5f);
		}
	}

	[Fact]
	public void TheEncounterTalksStandsHimUpBehindAFadeAndStartsTheSackFight()
	{
		Explore_Movement player = Arrive();
		MrStitchesFightManagerScr manager = Manager;

		// Arriving alone starts the first talk, holds the player in Interacting and records
		// MrStitchesMet as 1.
		Assert.Equal(Fight.FirstTalking, manager.CurrFightState);
		Assert.Equal(Explore_Movement.Player_States.Interacting, player.Over_State);
		Assert.Equal(1, PlayerPrefs.GetInt("MrStitchesMet"));
		PressOn(manager, Fight.FirstTalking);
		// The manager passes through other states between the two talks, so the test waits up to 5
		// s for StandingTalking. By then the seated figure and the entrance door are off and the
		// standing one is on.
		StepUntil(() => manager.CurrFightState == Fight.StandingTalking, 5);
		Assert.False(manager.SatStitches.activeSelf);
		Assert.False(manager.EntranceDoor.activeSelf);
		Assert.True(manager.MrStitches.activeSelf);
		PressOn(manager, Fight.StandingTalking);

		// Finishing the standing talk enters phase 1 directly, with the title and dialog shown and
		// control handed back to the player.
		Assert.Equal(Fight.FightingPhase1, manager.CurrFightState);
		Assert.True(manager.TitlePhase1.activeSelf);
		Assert.True(manager.Phase1ElizabethDialog.activeSelf);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		var sack = manager.MrStitches.GetComponent<MrStitchesSackFigthScr>();
		// Waits for his sack attack to begin, either shooting or holding a rocket, before
		// approaching him.
		StepUntil(() => sack.CurrState == Sack.Shooting || sack.CurrState == Sack.RockettingHolding, 6);

		// running into him starts close combat, where the sword wears him down
		var hp = manager.MrStitches.GetComponent<BossHealthPointsScript>();
		// The sign of the x difference picks the direction: with him at x 4 and the player at 1,
		// the axis is +1.
		Host.SetAxis("X axis", manager.MrStitches.transform.position.x > player.transform.position.x ? 1 : -1);
		StepUntil(() => player.Over_State == Explore_Movement.Player_States.Fighting, 4);
		Host.SetAxis("X axis", 0);
		StepUntil(() => sack.CurrState == Sack.CombatIdle, 1);
		// Up to 6 presses half a second apart; the loop stops at the first point of damage, which
		// is all the assertion needs.
		for (int i = 0; i < 6 && hp.CurrentHp == hp.MaxHp; i++)
		{
			Host.Press("joystick button 2");
			Host.StepSeconds(0.5f);
		}
		Assert.True(hp.CurrentHp < hp.MaxHp);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>Fights the first phase down to his defeat: up from a tackle, into him, the sword.</summary>
	static void BeatPhase1(MrStitchesFightManagerScr manager, Explore_Movement player)
	{
		var hp = manager.MrStitches.GetComponent<BossHealthPointsScript>();
		// Each 0.25 s tick reacts to the player's state. Face-down presses button 0, exploring
		// walks toward him, and anything else stands still and strikes only while Fighting. The
		// 400 ticks allow 100 s of game time.
		for (int i = 0; i < 400 && manager.CurrFightState == Fight.FightingPhase1; i++)
		{
			if (player.Over_State == Explore_Movement.Player_States.FacePlanting) Host.Press("joystick button 0");
			else if (player.Over_State == Explore_Movement.Player_States.Exploring) Host.SetAxis("X axis", manager.MrStitches.transform.position.x > player.transform.position.x ? 1 : -1);
			else
			{
				Host.SetAxis("X axis", 0);
				if (player.Over_State == Explore_Movement.Player_States.Fighting) Host.Press("joystick button 2");
			}
			Host.StepSeconds(0.25f);
		}
		// Releases the axis so a held walk does not carry into the steps that follow.
		Host.SetAxis("X axis", 0);
		// The loop also ends when its tick limit runs out, so 0 HP confirms the phase ended
		// because he was beaten.
		Assert.Equal(0, hp.CurrentHp);
	}

	/// <summary>Walks to the given x.</summary>
	static void WalkTo(Explore_Movement player, float x)
	{
		Host.SetAxis("X axis", x > player.transform.position.x ? 1 : -1);
		// The walk stops within 0.3 of x, or as soon as something takes the player out of
		// Exploring, such as a trigger starting a talk. The 8 s bound keeps a blocked walk from
		// hanging.
		StepUntil(() => System.Math.Abs(player.transform.position.x - x) < 0.3f || player.Over_State != Explore_Movement.Player_States.Exploring, 8);
		Host.SetAxis("X axis", 0);
		// A short settle lets the stop take effect before the caller acts.
		Host.StepSeconds(0.2f);
	}

	/// <summary>Beats the first phase and presses on through the talks into the dark.</summary>
	static Explore_Movement ToTheDark(MrStitchesFightManagerScr manager)
	{
		// Looks the player up itself, since callers pass only the manager.
		Explore_Movement player = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
		PressOn(manager, Fight.FirstTalking);
		StepUntil(() => manager.CurrFightState == Fight.StandingTalking, 5);
		PressOn(manager, Fight.StandingTalking);
		BeatPhase1(manager, player);

		// After his defeat come two dialogs, and Cereza must have arrived between them. The second
		// phase follows: the sack is shown, he is hidden and the torches are knocked over.
		StepUntil(() => manager.CurrFightState == Fight.FirstPhaseDefeatDialog1, 5);
		PressOn(manager, Fight.FirstPhaseDefeatDialog1);
		StepUntil(() => manager.CurrFightState == Fight.FirstPhaseDefeatDialog2, 5);
		Assert.Equal(FirstSackDefeatCerezaScr.Staters.Arrived, manager.Phase1DefeatCereza.GetComponent<FirstSackDefeatCerezaScr>().CurrState);
		PressOn(manager, Fight.FirstPhaseDefeatDialog2);
		StepUntil(() => manager.CurrFightState == Fight.SecondPhaseDialogging1, 10);
		Assert.True(manager.TheSack.activeSelf);
		Assert.False(manager.MrStitches.activeSelf);
		Assert.True(manager.KnockedTorches.activeSelf);
		PressOn(manager, Fight.SecondPhaseDialogging1);
		// Closing the first second-phase dialog brings in Mr Shadow and the phase 2 title.
		Assert.True(manager.MrShadow.activeSelf);
		Assert.True(manager.TitlePhase2.activeSelf);
		return player;
	}

	[Fact]
	public void BeatenHeTalksCerezaComesTheDarkFallsAndTheLitBombsTakeThemAwayToTheFinalFight()
	{
		Arrive();
		MrStitchesFightManagerScr manager = Manager;
		Explore_Movement player = ToTheDark(manager);

		// find Cereza, then light both bombs
		var cereza = manager.Phase2Cereza.GetComponent<StitchesSecondPhaseCerezaScr>();
		// Walking up to Cereza starts the next dialog within 3 s.
		WalkTo(player, manager.Phase2Cereza.transform.position.x);
		StepUntil(() => manager.CurrFightState == Fight.SecondPhaseDialogging2, 3);
		PressOn(manager, Fight.SecondPhaseDialogging2);
		// Each bomb is walked to and lit with the action button. Waiting for Exploring first lets
		// any interaction set off by the walk end before the press.
		foreach (StitchesBombScr bomb in cereza.BombsScrs)
		{
			WalkTo(player, bomb.transform.position.x);
			StepUntil(() => player.Over_State == Explore_Movement.Player_States.Exploring, 3);
			Host.Press("joystick button 2");
			Host.StepSeconds(0.2f);
			Assert.Equal(StitchesBombScr.Staters.IdleOn, bomb.CurrState);
		}
		StepUntil(() => manager.CurrFightState == Fight.SecondPhaseCerezaDialogging, 5);
		PressOn(manager, Fight.SecondPhaseCerezaDialogging);
		StepUntil(() => manager.CurrFightState == Fight.SecondPhaseBlowiesDialogging, 5);
		PressOn(manager, Fight.SecondPhaseBlowiesDialogging);
		// By AwaitingBombs, Cereza has fallen, the player has been lifted above y 3, and Mr Shadow
		// is ending.
		StepUntil(() => manager.CurrFightState == Fight.AwaitingBombs, 10);
		Assert.Equal(StitchesSecondPhaseCerezaScr.Staters.Fallen, cereza.CurrState);
		Assert.True(player.transform.position.y > 3);
		Assert.Equal(MrShadowManagerScr.Staters.Ending, manager.MrShadow.GetComponent<MrShadowManagerScr>().CurrState);
		StepUntil(() => manager.CurrFightState == Fight.FinalFading, 5);
		Assert.All(cereza.BombsScrs, b => Assert.Equal(StitchesBombScr.Staters.Exploded, b.CurrState));
		// Both bombs have exploded by FinalFading, and the fade then loads the final-fight scene.
		StepUntil(() => Application.loadedLevelName == "Castle Final Fight", 10);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// Searched by type on every read, like Manager.
	/// </summary>
	static StitchesFinalFightManager FinalManager => Object.FindObjectOfType<StitchesFinalFightManager>();

	/// <summary>Enters the final fight as his room's end loads it, and presses on through his opening words.</summary>
	static Explore_Movement ArriveFinal()
	{
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		// PastScene names his room, as when the final fight is reached from there.
		PlayerPrefs.SetString("PastScene", Scenes.MrStitches);
		Host.LoadScene(Scenes.MrStitchesFinal);
		Host.StepSeconds(0.5f);
		StitchesFinalFightManager manager = FinalManager;
		// Up to 10 presses through his opening words, stopping once the manager reaches Fighting.
		for (int i = 0; i < 10 && manager.CurrState != StitchesFinalFightManager.Staters.Fighting; i++)
		{
			Host.Press("joystick button 2");
			Host.StepSeconds(0.5f);
		}
		return GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	/// <summary>Goes at him (up from a fall, into him) and, if striking, swings the sword, until the condition holds.</summary>
	static void GoAt(Explore_Movement player, GameObject him, System.Func<bool> until, bool strike, float seconds)
	{
		// Runs seconds * 4 ticks of 0.25 s, so 20 s means 80 ticks, and checks the condition
		// before every tick.
		for (int i = 0; i < seconds * 4 && !until(); i++)
		{
			if (player.Over_State == Explore_Movement.Player_States.FacePlanting) Host.Press("joystick button 0");
			else if (player.Over_State == Explore_Movement.Player_States.Exploring) Host.SetAxis("X axis", him.transform.position.x > player.transform.position.x ? 1 : -1);
			else
			{
				Host.SetAxis("X axis", 0);
				// With strike false the player stays in close combat without swinging, which lets
				// him wear them down.
				if (strike && player.Over_State == Explore_Movement.Player_States.Fighting) Host.Press("joystick button 2");
			}
			Host.StepSeconds(0.25f);
		}
		Host.SetAxis("X axis", 0);
		// Fails if the time ran out before the condition held.
		Assert.True(until());
	}

	[Fact]
	public void TheFinalFightsGrabIsBrokenByTheGregorysHisFriendsAndTheSalseroFinishHimAndThePuzzleManTakesThePlayerOn()
	{
		Explore_Movement player = ArriveFinal();
		StitchesFinalFightManager manager = FinalManager;
		var sack = manager.MrStitches.GetComponent<MrStitchesSackFigthScr>();
		var hp = manager.MrStitches.GetComponent<BossHealthPointsScript>();

		// his first grab holds the player out of sight until the Gregorys' pieces strike him
		GoAt(player, manager.MrStitches, () => sack.FirstFightGrab, true, 20);
		Assert.Equal(MrStitchesSackFigthScr.AttackStaters.Holding, sack.CurrAttackState);
		Assert.False(player.GetComponent<Renderer>().enabled);
		Assert.Equal(StitchesFinalFightManager.Staters.GregsHelping, manager.CurrState);
		// The lance's push ends the grab, and the player becomes visible again once he is
		// BeingPushed.
		StepUntil(() => sack.CurrState == MrStitchesSackFigthScr.Staters.BeingPushed, 5);
		Assert.True(player.GetComponent<Renderer>().enabled);
		// the lance carries him off and sets him down; the fight goes on
		StepUntil(() => manager.CurrState == StitchesFinalFightManager.Staters.FightingOn, 10);
		// Being set down beyond x 9 shows the push carried him away, and the player is free to
		// explore.
		Assert.True(manager.MrStitches.transform.position.x > 9);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);

		// his HP spent, the others come; the salsero's blow knocks him down for good
		GoAt(player, manager.MrStitches, () => manager.CurrState != StitchesFinalFightManager.Staters.FightingOn, true, 30);
		Assert.True(hp.CurrentHp <= 0);
		// TBur, Tims and the fist sphere are all active once his HP is gone.
		Assert.True(manager.TBur.activeSelf && manager.Tims.activeSelf && manager.FistSphere.gameObject.activeSelf);
		// By PuzzleManComing, the sack is FinalDefeated, MadeFinalDefeat is set and PuzzleManLeft
		// is true.
		StepUntil(() => manager.CurrState == StitchesFinalFightManager.Staters.PuzzleManComing, 20);
		Assert.Equal(MrStitchesSackFigthScr.Staters.FinalDefeated, sack.CurrState);
		Assert.True(sack.MadeFinalDefeat);
		Assert.True(manager.PuzzleManLeft);

		// the puzzle man talks and takes the player on
		StepUntil(() => manager.CurrState == StitchesFinalFightManager.Staters.PuzzleManTalk, 5);
		// Up to 10 presses through the talk; once it ends, the end hallway scene loads.
		for (int i = 0; i < 10 && manager.CurrState == StitchesFinalFightManager.Staters.PuzzleManTalk; i++)
		{
			Host.Press("joystick button 2");
			Host.StepSeconds(0.5f);
		}
		StepUntil(() => Application.loadedLevelName == Scenes.EndsHallway, 5);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LeftStandingInTheFinalFightThePlayerIsWornDownToGameOver()
	{
		Explore_Movement player = ArriveFinal();
		StitchesFinalFightManager manager = FinalManager;
		var sack = manager.MrStitches.GetComponent<MrStitchesSackFigthScr>();
		// Striking while approaching carries the fight past the first grab until the manager
		// reaches FightingOn.
		GoAt(player, manager.MrStitches, () => manager.CurrState == StitchesFinalFightManager.Staters.FightingOn, true, 40);

		// in close combat, never striking: his punches and kicks wear the player down
		var over = player.GetComponent<GameOverPlayerScript>();
		// Up to 90 s in close combat without striking, until the game-over script is enabled.
		GoAt(player, manager.MrStitches, () => over.enabled, false, 90);
		// At game over the sack script is disabled, while the manager stays in FightingOn.
		Assert.False(sack.enabled);
		Assert.Equal(StitchesFinalFightManager.Staters.FightingOn, manager.CurrState);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void InTheDarkAJumpCallsTheNearestShadowWhoseScareHurtsAndStandingStillCallsItBack()
	{
		Arrive();
		MrStitchesFightManagerScr manager = Manager;
		Explore_Movement player = ToTheDark(manager);
		var shadow = manager.MrShadow.GetComponent<MrShadowManagerScr>();
		var health = player.GetComponent<PlayerHeatlhScript>();
		// Waits for the shadow's idle stalk mode before jumping.
		StepUntil(() => shadow.StalkMode == MrShadowManagerScr.StalkingModes.BackIdling, 10);

		// a jump: on landing the shadow nearest the player shows, and touching it is a scare that hurts
		int before = health.CurrentHealth;
		Host.Press("joystick button 0");
		StepUntil(() => shadow.StalkMode == MrShadowManagerScr.StalkingModes.SingleChecking, 3);
		// While it checks, MrBack is hidden.
		Assert.False(shadow.MrBack.activeSelf);
		StepUntil(() => shadow.StalkMode == MrShadowManagerScr.StalkingModes.Scaring, 2);
		// The scare holds the player in Interacting until the shadow returns to BackIdling.
		Assert.Equal(Explore_Movement.Player_States.Interacting, player.Over_State);
		StepUntil(() => shadow.StalkMode == MrShadowManagerScr.StalkingModes.BackIdling, 3);
		Assert.Equal(before - 1, health.CurrentHealth);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);

		// standing on the spot brings it back within 4 to 6 seconds
		StepUntil(() => shadow.StalkMode == MrShadowManagerScr.StalkingModes.SingleChecking, 7);
		StepUntil(() => health.CurrentHealth == before - 2, 3);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void UnderHisFallingShotsThePlayerIsHitOnceAVolleyAndTheVolleyShrinksAway()
	{
		Explore_Movement player = ArriveFinal();
		StitchesFinalFightManager manager = FinalManager;
		var sack = manager.MrStitches.GetComponent<MrStitchesSackFigthScr>();
		var health = player.GetComponent<PlayerHeatlhScript>();
		// Stands under the shots anchor so the volley falls on the player.
		WalkTo(player, sack.ShotsAnchor.transform.position.x);
		int before = health.CurrentHealth;
		StepUntil(() => sack.CurrState == MrStitchesSackFigthScr.Staters.Shooting, 10);
		// The projectiles are collected once shooting starts, and the first one is watched for the
		// hit.
		var shots = sack.ShotsAnchor.GetComponentsInChildren<MrProjectileScr>();
		StepUntil(() => shots[0].Hitted, 5);
		Assert.Equal(before - 1, health.CurrentHealth);
		// One hit costs 1 health and sets every shot in the volley shrinking. The check after the
		// anchor hides shows that health stayed only one down.
		Assert.All(shots, s => Assert.Equal(MrProjectileScr.Staters.Shrinking, s.CurrState));
		StepUntil(() => !sack.ShotsAnchor.activeSelf, 5);
		Assert.Equal(before - 1, health.CurrentHealth);
		Assert.Empty(Host.Exceptions);
	}

	/// <summary>
	/// Case 1 tackles rightward from x 0 toward the player at 5; case 2 tackles leftward, sprite
	/// flipped, from 8 toward 3.
	/// </summary>
	[Theory]
	[InlineData(false, 0f, 5f)]
	[InlineData(true, 8f, 3f)]
	public void HisTackleGrabsThePlayerOnlyWhenItReachesThem(bool toTheLeft, float from, float playerX)
	{
		Explore_Movement player = ArriveFinal();
		var sack = FinalManager.MrStitches.GetComponent<MrStitchesSackFigthScr>();
		Host.StepSeconds(0.5f);
		// Both positions are forced and the Tackling state is set directly, bypassing his own
		// choice of attack.
		player.transform.position = new Vector3(playerX, player.transform.position.y, player.transform.position.z);
		sack.transform.position = new Vector3(from, sack.transform.position.y, sack.transform.position.z);
		sack.GetComponent<tk2dSprite>().FlipX = toTheLeft;
		sack.CurrState = MrStitchesSackFigthScr.Staters.Tackling;
		// Three frames in, the tackle has not reached the player, so they are still visible; the
		// grab hides them once it arrives.
		Host.Step(3);
		Assert.True(player.GetComponent<Renderer>().enabled);
		StepUntil(() => !player.GetComponent<Renderer>().enabled, 5);
		Assert.Empty(Host.Exceptions);
	}
}
