/*
 * Drives the Salserissimo scenes by scripted input: the talk and feeding before the fight, the
 * fight itself, its aftermath, and the final scene. Arrive and StartFight load the lair as if
 * entered from the castle. StartFight also picks up his own salsa on the way and feeds it to him,
 * which starts the fight. In the fight, a dropped bomb makes him fall open. GoIn walks into his
 * mouth, and StrikeInside hits his appendage until he spits the player out. These helpers rely on
 * the player's y going above 30 while inside. The tests check his health, his damage level, the
 * PlayerPrefs story flags and the inventory after each stage.
 */
using System;
using UnityEngine;
using Xunit;
using Back = SalserissimoManagerScr.BackCombatStates;
using Fight = SalserissimoManagerScr.OverCombatStates;
using Inside = SalserissimoManagerScr.InsidesStates;
using Talk = SalserissimoManagerScr.NonCombatStates;

public class J30SalserissimoTests : EngineTest
{
	/// <summary>Enters the lair from the castle, waits for the fade-in and walks up to him.</summary>
	static Explore_Movement Arrive()
	{
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(Scenes.Salserissimo);
		Host.StepSeconds(1.5f);
		// The player walks right for 2.6 s from the entrance, ending up beside him and ready to
		// talk.
		Host.SetAxis("X axis", 1);
		Host.StepSeconds(2.6f);
		Host.SetAxis("X axis", 0);
		Host.StepSeconds(0.5f);
		return GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	static SalserissimoManagerScr Manager => GameObject.Find("Salserissimo Manager").GetComponent<SalserissimoManagerScr>();

	/// <summary>Talks to him and presses on through his lines until he is done talking.</summary>
	static void TalkThrough(SalserissimoManagerScr manager)
	{
		Host.Press("joystick button 2");
		// Two frames after the press he must have started talking. PressOn then advances his
		// lines.
		Host.Step(2);
		Assert.Equal(Talk.NonCombatTalking, manager.CurrNonCombatState);
		PressOn(manager);
	}

	/// <summary>Presses on through the lines he says after eating.</summary>
	static void PressOn(SalserissimoManagerScr manager)
	{
		// At most 20 presses, one every 0.5 s, so a talk that never ends runs out instead of
		// hanging the test.
		for (int i = 0; i < 20 && manager.CurrNonCombatState == Talk.NonCombatTalking; i++)
		{
			Host.StepSeconds(0.5f);
			Host.Press("joystick button 2");
		}
	}

	[Fact]
	public void FedHisOwnSalsaHeEatsSinksTheGateClosesAndTheFightBegins()
	{
		Explore_Movement player = Arrive();
		SalserissimoManagerScr manager = Manager;
		var inventory = player.GetComponent<PlayerInventory>();
		TalkThrough(manager);
		Assert.Equal(1, PlayerPrefs.GetInt("SalserissimoTalked"));
		Assert.Equal(Talk.NonCombatIdle, manager.CurrNonCombatState);
		// the Terrible Salsa, made or bought elsewhere
		inventory.InventoryAdderNoLetterMethod(57);

		TalkThrough(manager);
		// Eating it takes every salsa out of the inventory and sets the SalserissimoAteHisSalsa
		// flag.
		Assert.False(inventory.CheckIfInvContainsType(ItemAspects.ItemType.Salsa));
		Assert.Equal(1, PlayerPrefs.GetInt("SalserissimoAteHisSalsa"));
		StepUntil(() => manager.CurrNonCombatState == Talk.NonCombatSinking, 5);
		Assert.Equal(Explore_Movement.Player_States.Interacting, player.Over_State);
		var gate = GameObject.Find("Salsero Gate");
		StepUntil(() => gate.transform.position.y <= 3, 3);

		StepUntil(() => manager.CurrNonCombatState == Talk.Done, 10);
		Assert.False(GameObject.Find("Start Salserissimo"));
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		StepUntil(() => manager.OverCombatState != SalserissimoManagerScr.OverCombatStates.AwaitingStart, 10);
		// Once the fight begins, the local lava manager's salsa level is 1. After his defeat it is
		// back to 0.
		Assert.Equal(1, GameObject.Find("Local Lava Manager").GetComponent<LocalLavaManager>().CurrSalsaLevel);
		// risen, he talks and then fights with his back; in his dance a dropped bomb makes him fall open
		StepUntil(() => manager.OverCombatState == SalserissimoManagerScr.OverCombatStates.BackActive, 10);
		StepUntil(() => manager.CurrBackState == Back.Enterable, 30);
		Host.Step();
		Assert.True(GameObject.Find("Enter Door"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AnotherSalsaIsEatenAndComplainedAboutAndHeStaysForTheNext()
	{
		PlayerPrefs.SetInt("SalserissimoTalked", 1);
		Explore_Movement player = Arrive();
		SalserissimoManagerScr manager = Manager;
		// Item 55 is a salsa other than his own. He eats it and complains, and the fight trigger
		// remains.
		player.GetComponent<PlayerInventory>().InventoryAdderNoLetterMethod(55);

		TalkThrough(manager);
		StepUntil(() => manager.CurrNonCombatState == Talk.NonCombatTalking, 5);
		PressOn(manager);

		Assert.Equal(Talk.NonCombatIdle, manager.CurrNonCombatState);
		Assert.Equal(1, PlayerPrefs.GetInt("SalserissimoAteOtherSalsa"));
		Assert.Equal(0, PlayerPrefs.GetInt("SalserissimoAteHisSalsa"));
		Assert.NotNull(GameObject.Find("Start Salserissimo"));
		Assert.False(player.GetComponent<PlayerInventory>().CheckIfInvContainsType(ItemAspects.ItemType.Salsa));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WithoutSalsaHeOnlyAsksForIt()
	{
		PlayerPrefs.SetInt("SalserissimoTalked", 1);
		Explore_Movement player = Arrive();
		SalserissimoManagerScr manager = Manager;

		TalkThrough(manager);

		Assert.Equal(Talk.NonCombatIdle, manager.CurrNonCombatState);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		Assert.Equal(0, PlayerPrefs.GetInt("SalserissimoAteOtherSalsa"));
		Assert.Equal(SalserissimoManagerScr.OverCombatStates.AwaitingStart, manager.OverCombatState);
		Assert.Empty(Host.Exceptions);
	}

	// ---- the fight: swallowed, beaten, the aftermath; or beaten by him ----

	static void WalkTo(Explore_Movement player, float x, float seconds = 10)
	{
		// The player walks toward x and stops at it or just past it. For a target of -10.5 from x
		// = 0, side is -1 and the walk ends once x <= -10.5. If the player is already exactly at
		// x, side is 0 and the walk ends at once.
		float side = Math.Sign(x - player.transform.position.x);
		Host.SetAxis("X axis", side);
		StepUntil(() => (player.transform.position.x - x) * side >= 0, seconds);
		Host.SetAxis("X axis", 0);
	}

	/// <summary>
	/// Enters the lair (he was met before), walks back over his own salsa, feeds it to him and presses on through his
	/// words once the salsa has risen: the fight begins.
	/// </summary>
	static (Explore_Movement, SalserissimoManagerScr) StartFight()
	{
		PlayerPrefs.SetInt("SalserissimoTalked", 1);
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(Scenes.Salserissimo);
		Host.StepSeconds(1.5f);
		var player = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
		// The salsa lies to the left, around x = -10.5, and is picked up by walking over it. After
		// that the player goes back to him at 2.5.
		WalkTo(player, -10.5f);
		Assert.Equal(57, player.GetComponent<PlayerInventory>().GetIdOfFirstType(ItemAspects.ItemType.Salsa));
		WalkTo(player, 2.5f);
		Host.StepSeconds(0.3f);
		SalserissimoManagerScr manager = Manager;
		TalkThrough(manager);
		StepUntil(() => manager.OverCombatState == Fight.AfterRiseTalking, 20);
		// At most 10 presses advance his words after the rise. The fight must then be in
		// BackActive.
		for (int i = 0; i < 10 && manager.OverCombatState == Fight.AfterRiseTalking; i++)
		{
			Host.StepSeconds(0.5f);
			Host.Press("joystick button 2");
		}
		Assert.Equal(Fight.BackActive, manager.OverCombatState);
		return (player, manager);
	}

	/// <summary>Once a dropped bomb has made him fall, stands still in his mouth and goes in.</summary>
	static void GoIn(Explore_Movement player, SalserissimoManagerScr manager)
	{
		StepUntil(() => manager.CurrBackState == Back.Enterable, 60);
		// After he falls open, the player waits for control before walking to his mouth. Input
		// sent while the player has no control would be lost.
		StepUntil(() => player.Over_State == Explore_Movement.Player_States.Exploring, 5);
		WalkTo(player, manager.BackSalserissimo.transform.position.x);
		Host.StepSeconds(0.5f);
		Host.Press("joystick button 2");
		// Going in moves the player above y = 30, into the inside area.
		StepUntil(() => player.transform.position.y > 30, 2);
		Assert.Equal(Back.Insided, manager.CurrBackState);
		StepUntil(() => player.Over_State == Explore_Movement.Player_States.Exploring, 2);
	}

	/// <summary>Inside, walks on (pressing through the Puzzle Man's talk) into his appendage and strikes until spat out.</summary>
	static void StrikeInside(Explore_Movement player)
	{
		GameObject puzzle = GameObject.Find("Salsero Puzzleman");
		// The Puzzle Man appears only on some visits. When he is there, the player walks into him
		// and presses through his talk, up to 12 times, until he is gone.
		if (puzzle)
		{
			Host.SetAxis("X axis", 1);
			StepUntil(() => player.Over_State == Explore_Movement.Player_States.Interacting, 3);
			Host.SetAxis("X axis", 0);
			for (int i = 0; i < 12 && puzzle.activeSelf; i++)
			{
				Host.StepSeconds(0.6f);
				Host.Press("joystick button 2");
			}
		}
		Host.SetAxis("X axis", 1);
		StepUntil(() => player.Over_State == Explore_Movement.Player_States.Fighting, 8);
		Host.SetAxis("X axis", 0);
		// The player strikes every 0.5 s until he is spat out, which the test sees as y dropping
		// back to 30 or below. There are at most 60 strikes.
		for (int i = 0; i < 60 && player.transform.position.y > 30; i++)
		{
			Host.Press("joystick button 2");
			Host.StepSeconds(0.5f);
		}
		StepUntil(() => player.Over_State == Explore_Movement.Player_States.Exploring, 5);
	}

	[Fact]
	public void ThreeTimesSwallowedTheHeroBeatsHimInsideAndTheEscapeLeadsThroughTheGhostToTheFinalScene()
	{
		(Explore_Movement player, SalserissimoManagerScr manager) = StartFight();
		var countdown = manager.GetComponent<SalserissimoCountdownScr>();
		int health = player.GetComponent<PlayerHeatlhScript>().CurrentHealth;

		// first visit: down to the first third; spat out with a point of the player's health, one damage level up
		GoIn(player, manager);
		Assert.Equal(Inside.FirstIn, manager.CurrInsideState);
		Assert.True(countdown.enabled);
		StrikeInside(player);
		// His health starts at 30, as the countdown test shows. The first visit leaves 19, the
		// second 9, and the third 0. FightDamageLevel goes from 0 to 1 and then to 3.
		Assert.Equal(19, manager.SalserissimoHealth);
		Assert.Equal(1, manager.FightDamageLevel);
		Assert.Equal(Fight.BackActive, manager.OverCombatState);
		Assert.NotEqual(Back.SpewingPlayer, manager.CurrBackState);
		Assert.True(player.GetComponent<PlayerHeatlhScript>().CurrentHealth < health);
		// second: the Puzzle Man takes the player deeper; third: to nothing
		GoIn(player, manager);
		StrikeInside(player);
		Assert.Equal(3, manager.FightDamageLevel);
		Assert.Equal(9, manager.SalserissimoHealth);
		GoIn(player, manager);
		Assert.Equal(Inside.ThirdIn, manager.CurrInsideState);
		StrikeInside(player);
		Assert.Equal(0, manager.SalserissimoHealth);
		Assert.Equal(Fight.FinalFalling, manager.OverCombatState);

		// beaten, he sinks; at the gate the salsa goes down and he talks; then the escape
		WalkTo(player, -1.5f);
		StepUntil(() => manager.OverCombatState == Fight.FinalTalkingM, 20);
		PressOnFinal(manager);
		Assert.Equal(Fight.Done, manager.OverCombatState);
		Assert.Equal(1, PlayerPrefs.GetInt("SalserissimoDefeated"));
		Assert.Equal(1, PlayerPrefs.GetInt("SalserissimoDefeatedSequence"));
		Assert.Equal(0, GameObject.Find("Local Lava Manager").GetComponent<LocalLavaManager>().CurrSalsaLevel);
		Assert.True(GameObject.Find("Escaping").GetComponent<CameraCountDownScr>().enabled);
		// At x = -12.8 the player ends up holding item 47, and TakenByGhost is set. The interact
		// press that follows loads the final scene.
		WalkTo(player, -12.8f);
		Assert.True(player.GetComponent<PlayerInventory>().CheckIfInventoryContains(47));
		Assert.Equal(1, PlayerPrefs.GetInt("TakenByGhost"));
		Host.StepSeconds(0.5f);
		Host.Press("joystick button 2");
		Host.StepSeconds(1);

		// face down in the final scene: up with three presses, a jump and a landing, then the talks
		Assert.Equal(Scenes.SalseroFinal, Application.loadedLevelName);
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
		var final = UnityEngine.Object.FindObjectOfType<SalseroFinalSceneManager>();
		StepUntil(() => final.CurrState == SalseroFinalSceneManager.Staters.AwaitingPlayer, 5);
		Assert.Equal(Explore_Movement.Player_States.FacePlanting, player.Over_State);
		// Up to five jump presses get the face-down player up. His talk is then pressed through
		// until the final scene manager reports Done.
		for (int i = 0; i < 5 && final.CurrState == SalseroFinalSceneManager.Staters.AwaitingPlayer; i++)
		{
			Host.Press("joystick button 0");
			Host.StepSeconds(0.4f);
		}
		for (int i = 0; i < 20 && final.CurrState != SalseroFinalSceneManager.Staters.Done; i++)
		{
			Host.StepSeconds(0.6f);
			Host.Press("joystick button 2");
		}
		Assert.Equal(SalseroFinalSceneManager.Staters.Done, final.CurrState);
		Assert.Equal(1, PlayerPrefs.GetInt("SalseroLeftDefeated"));
		Assert.Equal(1, PlayerPrefs.GetInt("CastleNightTimeOn"));
		// By the end of the final scene, item 47 has left the inventory.
		Assert.False(player.GetComponent<PlayerInventory>().CheckIfInventoryContains(47));
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		Assert.Empty(Host.Exceptions);
	}

	static void PressOnFinal(SalserissimoManagerScr manager)
	{
		for (int i = 0; i < 10 && manager.OverCombatState == Fight.FinalTalkingM; i++)
		{
			Host.StepSeconds(0.6f);
			Host.Press("joystick button 2");
		}
	}

	[Fact]
	public void AVisitThatLeavesHimAboveTheThirdRaisesNoDamageLevelAndTheNextIsTheFirstAgain()
	{
		(Explore_Movement player, SalserissimoManagerScr manager) = StartFight();
		GoIn(player, manager);
		// the player waits out the countdown without striking
		StepUntil(() => player.transform.position.y < 30, 30);
		StepUntil(() => manager.CurrBackState != Back.SpewingPlayer, 5);
		Assert.Equal(30, manager.SalserissimoHealth);
		Assert.Equal(0, manager.FightDamageLevel);
		Assert.False(GameObject.Find("Enter Door"));

		GoIn(player, manager);
		Assert.Equal(Inside.FirstIn, manager.CurrInsideState);
		Assert.False(GameObject.Find("Salsero Puzzleman"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StandingInTheFightHisBlowsBringThePlayerToGameOver()
	{
		(Explore_Movement player, SalserissimoManagerScr manager) = StartFight();
		var over = player.GetComponent<GameOverPlayerScript>();
		// the player only goes in and waits to be spat out again, striking nothing
		for (int visit = 0; visit < 8 && !over.enabled; visit++)
		{
			StepUntil(() => over.enabled || manager.CurrBackState == Back.Enterable, 60);
			if (over.enabled) break;
			GoIn(player, manager);
			StepUntil(() => player.transform.position.y < 30, 30);
		}
		Assert.True(over.enabled);
		Assert.Equal(Explore_Movement.Player_States.Dead, player.Over_State);
		Assert.True(manager.SalserissimoHealth > 0);
		Assert.Equal(0, PlayerPrefs.GetInt("SalserissimoDefeated"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void APepperHeHasEatenHealsHim()
	{
		(_, SalserissimoManagerScr manager) = StartFight();
		// Every appendage is set to 20 HP, and two frames let his health follow. The expected
		// health after eating the pepper is 20 plus that item's ParamValue, so a ParamValue of 5
		// would mean 25.
		foreach (BossHealthPointsScript part in manager.AppendagesHealthScrs) part.CurrentHp = 20;
		Host.Step(2);
		manager.MakeEatingM(48);
		StepUntil(() => manager.CurrBackState == Back.Healing, 5);
		StepUntil(() => manager.CurrBackState != Back.Healing, 5);
		Host.Step(2);
		Assert.Equal(20 + (int)manager.Values[48].ParamValue, manager.SalserissimoHealth);
		Assert.Empty(Host.Exceptions);
	}
}
