/*
 * Plays through the tutorial rooms and checks each lesson's state machine, what it shows and
 * unlocks, and the pref it clears so it does not run again. Arrive seeds the tutorial prefs, loads
 * a room as if coming from the main room, and sets Moves, which WalkIntoAFight and the assertions
 * then use. TalkThrough presses accept until a dialog turns itself off; Advance presses accept
 * while a dialog is up until a given condition holds, so a test can stop exactly at the lesson
 * state that waits for an input. HammerLessonStarts is shared by the tests that need the fifth
 * lesson running.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J25TutorialTests : EngineTest
{
	Explore_Movement Moves;

	/// <summary>Arrives in a tutorial room from the main room, the tutorials' prefs as a new game leaves them.</summary>
	void Arrive(string room)
	{
		// GetInt with default 1 keeps any value a test set before Arrive and turns every unset
		// tutorial pref on: unset becomes 1, a 0 stays 0.
		foreach (string pref in Scenes.TutorialPrefs) PlayerPrefs.SetInt(pref, PlayerPrefs.GetInt(pref, 1));
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(room);
		Host.StepSeconds(1.5f);
		Moves = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	void WalkIntoAFight()
	{
		Host.SetAxis("X axis", 1);
		// Stops on any state but Exploring, since a tutorial can hold the player in Other rather
		// than Fighting.
		StepUntil(() => Moves.Over_State != Explore_Movement.Player_States.Exploring, 4);
		Host.SetAxis("X axis", 0);
	}

	/// <summary>Presses the accept button until the dialog has said all its lines and gone.</summary>
	static void TalkThrough(DialogScript talk)
	{
		// At most 20 presses, 0.4 s apart; the assertion after fails if the dialog is still on.
		for (int i = 0; i < 20 && talk.enabled; i++)
		{
			Host.Press("joystick button 0");
			Host.StepSeconds(0.4f);
		}
		Assert.False(talk.enabled);
	}

	/// <summary>Steps, pressing accept through each of the tutorial's lines, until the condition holds.</summary>
	static void Advance(DialogScript talk, System.Func<bool> reached, float seconds = 8)
	{
		// Worked: the default 8 s over 0.2 s steps gives 40 rounds. Accept is pressed only while
		// the dialog is on, so without one the loop just lets time pass.
		for (int i = 0; i < seconds / 0.2f && !reached(); i++)
		{
			if (talk.enabled) Host.Press("joystick button 0");
			Host.StepSeconds(0.2f);
		}
		Assert.True(reached());
	}

	/// <summary>
	/// GameObject.Find returns null for a missing or inactive object, so this throws if the named
	/// object is not active in the scene.
	/// </summary>
	static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	[Fact]
	public void TheFirstTutorialTalksWhenItsFightStartsThenClearsItsPrefAndNeverReplays()
	{
		Arrive(Scenes.FirstTutorial);
		var first = Find<FirstTutorialManagerScr>("First Tutorial Manager");
		var third = Find<ThirdTutorialManagerScr>("Third Tutorial Manager");
		var skip = Find<TutSkipGuiScr>("First Tutorial Manager Skip Prompt");
		Assert.Equal(FirstTutorialManagerScr.Staters.AwaitingCombat, first.CurrState);
		Assert.Equal(TutSkipGuiScr.Staters.Inactive, skip.CurrState);
		WalkIntoAFight();
		// The lesson starts as the fight starts, within a second of walking in.
		StepUntil(() => first.CurrState == FirstTutorialManagerScr.Staters.IntroductionDialog, 1);
		var talk = Find<DialogScript>("First Tutorial Dialog");
		Assert.True(talk.enabled);
		StepUntil(() => Host.Drawn.Any(d => d.Text == "First lesson: strike with the sword."), 4);
		// the prompt fades in with the lesson; the third tutorial still waits for its own fight
		Assert.NotEqual(TutSkipGuiScr.Staters.Inactive, skip.CurrState);
		Assert.Equal(FirstTutorialManagerScr.Staters.AwaitingCombat, third.CurrState);
		TalkThrough(talk);
		// One step after the dialog ends lets the manager turn its object off.
		Host.Step();
		Assert.False(first.gameObject.activeSelf);
		// Only the first tutorial's pref is cleared; the third keeps the 1 Arrive gave it.
		Assert.Equal(0, PlayerPrefs.GetInt("FirstTutorial"));
		Assert.Equal(1, PlayerPrefs.GetInt("ThirdTutorial"));
		StepUntil(() => !skip.gameObject.activeSelf, 2);

		// back in the room: the first tutorial is off from the start, the third still waits
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		// Loaded without Arrive, so the prefs the first run left are the ones the room reads.
		Host.LoadScene(Scenes.FirstTutorial);
		Host.StepSeconds(1);
		Assert.False(GameObject.Find("First Tutorial Manager") != null);
		Assert.Equal(FirstTutorialManagerScr.Staters.AwaitingCombat, Find<ThirdTutorialManagerScr>("Third Tutorial Manager").CurrState);
		Assert.Empty(Host.Exceptions);
	}

	FifthTutorialManagerScr HammerLessonStarts()
	{
		// Walking left in the hammer room brings the enemy and starts the lesson; the returned
		// manager is in its introduction dialog.
		Arrive(Scenes.HammerTutorial);
		var fifth = Find<FifthTutorialManagerScr>("Fifth Tutorial Manager");
		Host.SetAxis("X axis", -1);
		StepUntil(() => fifth.CurrState == FifthTutorialManagerScr.Staters.IntroductionDialog, 4);
		Host.SetAxis("X axis", 0);
		return fifth;
	}

	[Fact]
	public void TheHammerLessonShowsTheHiddenButtonPointsAtItAndTheHeldHammerHurtsTheEnemy()
	{
		FifthTutorialManagerScr fifth = HammerLessonStarts();
		var talk = Find<DialogScript>("Fifth Tutorial Dialog");
		var foe = Find<EnemyHealthPointsScript>("Hammer Tutorial Aminowana");
		var arrow = Find<TutArrowFabScr>("Tutorial Arrow Fab");
		GameObject button = Moves.Battle_HUD.transform.Find("Hammer Button").gameObject;
		// the button stays hidden until its lesson, the enemy held still
		Assert.False(button.activeSelf);
		Assert.Equal(EnemyHealthPointsScript.CombatStates.ManualCOntrol, foe.CurrCombatState);
		TalkThrough(talk);
		StepUntil(() => fifth.CurrState == FifthTutorialManagerScr.Staters.HammerTalking, 3);
		Assert.True(button.activeSelf);
		// The button is shown when the hammer part of the lesson starts, and HammerButtonShown
		// records it.
		Assert.Equal(1, PlayerPrefs.GetInt("HammerButtonShown"));
		Assert.Equal(TutArrowFabScr.Staters.Pointing, arrow.CurrState);
		Assert.True(arrow.GetComponent<Renderer>().enabled);
		TalkThrough(talk);
		// The arrow's renderer turns off as soon as the held hammer puts the lesson in
		// HammerPrepping.
		Host.Hold("joystick button 1", 30);
		StepUntil(() => fifth.CurrState == FifthTutorialManagerScr.Staters.HammerPrepping, 1);
		Assert.False(arrow.GetComponent<Renderer>().enabled);
		StepUntil(() => fifth.CurrState == FifthTutorialManagerScr.Staters.FinalDialog, 6);
		// The hammer leaves the enemy at 2 HP when the lesson reaches its final dialog.
		Assert.Equal(2, foe.HP);
		TalkThrough(talk);
		Host.Step();
		Assert.False(fifth.gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("FifthTutorial"));
		// the fight goes on: the enemy preps its attack, the player chooses again
		Assert.Equal(Explore_Movement.Player_States.Fighting, Moves.Over_State);
		Assert.Equal(Explore_Movement.Fighting_States.Selecting, Moves.Fight_States);
		// Once the lesson ends, the enemy leaves manual control and fights on its own.
		Assert.NotEqual(EnemyHealthPointsScript.CombatStates.ManualCOntrol, foe.CurrCombatState);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AfterAFightInTheTalkLessonsRoomTheHammerLessonStillFindsItsButtonAndShowsIt()
	{
		Arrive(Scenes.TalkTutorial);
		// A fight in the talk lessons' room first; the hammer lesson must still reach
		// HammerTalking after it.
		WalkIntoAFight();
		Host.StepSeconds(1);
		FifthTutorialManagerScr fifth = HammerLessonStarts();
		TalkThrough(Find<DialogScript>("Fifth Tutorial Dialog"));
		StepUntil(() => fifth.CurrState == FifthTutorialManagerScr.Staters.HammerTalking, 3);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void HoldingSkipThreeSecondsSkipsTheLessonGivingWhatItTeachesAndLettingGoStartsTheCountAgain()
	{
		FifthTutorialManagerScr fifth = HammerLessonStarts();
		var skip = Find<TutSkipGuiScr>("Fifth Tutorial Manager Skip Prompt");
		StepUntil(() => skip.CurrState == TutSkipGuiScr.Staters.Holding, 2);
		// Two holds of 2.2 s with a ten-step release between them: the release starts the count
		// again, so 4.4 s of holding in total does not skip.
		Host.Hold("return", 100);
		Host.StepSeconds(2.2f);
		Host.Step(10);
		Host.Hold("return", 100);
		Host.StepSeconds(2.2f);
		Assert.True(fifth.gameObject.activeSelf);
		Assert.False(Moves.CanHammerUse);
		// A hold with no end: still there after 2.9 s, gone after 3.1 s, so the skip comes at
		// about 3 s.
		Host.Hold("return", -1);
		Host.StepSeconds(2.9f);
		Assert.True(fifth.gameObject.activeSelf);
		Host.StepSeconds(0.2f);
		Host.Release("return");
		Assert.False(fifth.gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("FifthTutorial"));
		// The skip hands over the hammer and frees the enemy as the lesson's end would.
		Assert.True(Moves.CanHammerUse);
		Assert.NotEqual(EnemyHealthPointsScript.CombatStates.ManualCOntrol, Find<EnemyHealthPointsScript>("Hammer Tutorial Aminowana").CurrCombatState);
		StepUntil(() => !Find<DialogScript>("Fifth Tutorial Dialog").enabled, 1);
		// The dialog closing and the button being shown follow within a few seconds of the skip.
		StepUntil(() => PlayerPrefs.GetInt("HammerButtonShown") == 1, 3);
		StepUntil(() => !skip.gameObject.activeSelf, 2);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheSecondTutorialsBiteLeavesAPlayerWithLessHealthThanItsDamageAtOne()
	{
		Arrive(Scenes.TalkTutorial);
		var second = Find<SecondTutorialManagerScr>("Second Tutorial Manager");
		var talk = Find<DialogScript>("Second Tutorial Dialog");
		WalkIntoAFight();
		StepUntil(() => second.CurrState == SecondTutorialManagerScr.Staters.AwaitingInCombat, 1);
		Host.StepSeconds(1);
		Host.Press("joystick button 2");
		StepUntil(() => second.CurrState == SecondTutorialManagerScr.Staters.IntroductionDialog, 1);
		// Reaching TalkInputting first, so the talk press below follows the lesson's path.
		Advance(talk, () => second.CurrState == SecondTutorialManagerScr.Staters.TalkInputting);
		Host.SetAxis("Combat X", 1);
		Host.Step(2);
		Host.SetAxis("Combat X", 0);
		// Health is forced to 1 before the scripted bite; it must still be 1 when the potion
		// lesson starts.
		Moves.Lifer.CurrentHealth = 1;
		Advance(talk, () => second.CurrState == SecondTutorialManagerScr.Staters.PotionInputting);
		Assert.Equal(1, Moves.Lifer.CurrentHealth);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheSecondTutorialTeachesTalkThenPotionThenBribeEachOnItsInput()
	{
		Arrive(Scenes.TalkTutorial);
		var second = Find<SecondTutorialManagerScr>("Second Tutorial Manager");
		var talk = Find<DialogScript>("Second Tutorial Dialog");
		var foe = Find<EnemyHealthPointsScript>("Talk Tutorial Aminowana");
		var arrow = Find<TutArrowFabScr>("Tutorial Arrow Fab");
		WalkIntoAFight();
		// three potions, the fourth's 5 coins and the coin on the floor; the enemy is held until the player's first strike
		Assert.Equal(3, Moves.PInventory.CheckHowManyOfId(0));
		Assert.Equal(6, Moves.GetComponent<PlayerPurseScript>().PlayerMoney);
		StepUntil(() => second.CurrState == SecondTutorialManagerScr.Staters.AwaitingInCombat, 1);
		Host.StepSeconds(1);
		// The enemy stays under manual control and the player at full health until the first
		// strike starts the lesson.
		Assert.Equal(EnemyHealthPointsScript.CombatStates.ManualCOntrol, foe.CurrCombatState);
		Assert.Equal(10, Moves.Lifer.CurrentHealth);
		Host.Press("joystick button 2");
		StepUntil(() => second.CurrState == SecondTutorialManagerScr.Staters.IntroductionDialog, 1);

		Advance(talk, () => second.CurrState == SecondTutorialManagerScr.Staters.TalkInputting);
		// By the talk input the talk button has been shown and the arrow points at it.
		Assert.Equal(1, PlayerPrefs.GetInt("TalkButtonShown"));
		Assert.Equal(TutArrowFabScr.Staters.Pointing, arrow.CurrState);
		// Combat X +1 is the talk input, which moves the lesson on to the enemy's reply.
		Host.SetAxis("Combat X", 1);
		Host.Step(2);
		Host.SetAxis("Combat X", 0);
		Assert.Equal(SecondTutorialManagerScr.Staters.EnemyDialog, second.CurrState);
		StepUntil(() => Host.Drawn.Any(d => d.Text == "You talk to me? I bite!"), 4);

		// a potion given, then the bite the tutorial plays on cue
		Advance(talk, () => second.CurrState == SecondTutorialManagerScr.Staters.PotionInputting);
		// The lesson gives a fourth potion, and the bite leaves 8 of the 10 health.
		Assert.Equal(4, Moves.PInventory.CheckHowManyOfId(0));
		Assert.Equal(8, Moves.Lifer.CurrentHealth);
		// Combat X -1 drinks one: min(10, 8 + 5) = 10 health, and the potions back to 3.
		Host.SetAxis("Combat X", -1);
		Host.Step(2);
		Host.SetAxis("Combat X", 0);
		Assert.Equal(10, Moves.Lifer.CurrentHealth);
		Assert.Equal(3, Moves.PInventory.CheckHowManyOfId(0));

		Advance(talk, () => second.CurrState == SecondTutorialManagerScr.Staters.BribeInputting);
		Assert.True(Moves.CanBribeUse);
		// Alpha 1 means the bribe button is fully shown by the time the lesson asks for it.
		Assert.Equal(1f, Moves.Battle_HUD.transform.Find("Bribe Button").GetComponent<tk2dSprite>().color.a);
		Host.Press("joystick button 6");
		Host.Step(2);
		// The bribe spends one coin, 6 to 5, the enemy counts it, and the lesson moves to its
		// final dialog.
		Assert.Equal(5, Moves.GetComponent<PlayerPurseScript>().PlayerMoney);
		Assert.Equal(1, foe.GetComponent<EnemyBribeScr>().BribeSoFar);
		Assert.Equal(SecondTutorialManagerScr.Staters.FinalDialog, second.CurrState);
		Advance(talk, () => !second.gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("SecondTutorial"));
		Assert.Equal(Explore_Movement.Fighting_States.Selecting, Moves.Fight_States);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheBurstLessonShowsPromptAndMeterEntersBurstOnBothShouldersWithinTheWindowAndCountsItsStrikes()
	{
		Arrive(Scenes.BurstTutorial);
		var sixth = Find<SixthTutorialManagerScr>("Sixth Tutorial Manager");
		var talk = Find<DialogScript>("Sixth Tutorial Dialog");
		var foe = Find<EnemyHealthPointsScript>("Burst Tutorial Pvt Salty");
		var arrow = Find<TutArrowFabScr>("Tutorial Arrow Fab");
		WalkIntoAFight();
		StepUntil(() => sixth.CurrState == SixthTutorialManagerScr.Staters.IntroductionDialog, 2);
		// The burst prompt stays hidden until the lesson brings it in.
		Assert.False(Moves.BurstInputObjt.activeSelf);
		Advance(talk, () => sixth.CurrState == SixthTutorialManagerScr.Staters.BurstTalking1);
		// the prompt slid in from below, and the arrow follows it
		Assert.True(Moves.BurstInputObjt.activeSelf && Moves.CanBurstUse);
		// Near local y 0 means the prompt's slide has finished.
		Assert.InRange(Moves.BurstInputObjt.transform.localPosition.y, -0.05f, 0.05f);
		Host.Step();
		Assert.Equal(Moves.BurstInputObjt.transform.position.x, arrow.transform.position.x, 3);
		Advance(talk, () => sixth.CurrState == SixthTutorialManagerScr.Staters.BurstTalking2);
		Host.Step();
		// For the meter part the arrow sits 0.5 above the meter.
		Assert.Equal(Moves.GetComponent<PlayerBurstEnergyManagerScr>().MeterObjt.transform.position.y + 0.5f, arrow.transform.position.y, 3);
		Advance(talk, () => sixth.CurrState == SixthTutorialManagerScr.Staters.AwaitingBurstInput);
		// The lesson fills the meter before asking for the burst input.
		Assert.Equal(Moves.MaxBurstEnergy, Moves.CurrBurstEnergy);

		// a shoulder press waits 0.3 s for the other: too late, then in time
		Host.Press("joystick button 4");
		Host.StepSeconds(0.5f);
		Host.Press("joystick button 5");
		Host.Step(2);
		// 4 then 5 after 0.5 s is past the 0.3 s window and does nothing; 5 then 4 two steps later
		// pairs up, so either order works within the window.
		Assert.Equal(SixthTutorialManagerScr.Staters.AwaitingBurstInput, sixth.CurrState);
		Host.Press("joystick button 4");
		Host.Step(2);
		Assert.Equal(SixthTutorialManagerScr.Staters.BurstEntering, sixth.CurrState);

		// two strikes, each 1 or 2 off the beat, then the lesson's end gives the enemy back
		Advance(talk, () => sixth.CurrState == SixthTutorialManagerScr.Staters.InBurstInput);
		for (int strike = 0; strike < 2; strike++)
		{
			int hp = foe.HP;
			Host.Press("joystick button 2");
			Host.Step(2);
			// Each strike takes 1 or 2 HP; the wait after keeps the next press out of the running
			// attack.
			Assert.InRange(hp - foe.HP, 1, 2);
			StepUntil(() => sixth.CurrState != SixthTutorialManagerScr.Staters.BurstAttacking, 2);
		}
		Assert.Equal(SixthTutorialManagerScr.Staters.InBurstTalk2, sixth.CurrState);
		Advance(talk, () => !sixth.gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("SixthTutorial"));
		// The lesson's end clears its pref, turns CanUseBurst on, and sends the enemy to Prepping.
		Assert.Equal(1, PlayerPrefs.GetInt("CanUseBurst"));
		Assert.Equal(EnemyHealthPointsScript.CombatStates.Prepping, foe.CurrCombatState);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheCombatTutorialHoldsThePlayerWhileEachPageDrivesTheFightThenGivesItBackAndClearsItsPref()
	{
		Arrive(Scenes.CombatTutorial);
		var tut = Find<TutorialScr>("Combat Tutorial");
		DialogScript talk = tut.GetComponent<DialogScript>();
		var cam = Camera.main.GetComponent<Character_Follow>();
		WalkIntoAFight();
		Host.Step();
		// One step after the fight starts the touched enemy is set.
		var foe = Moves.TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
		// on the ground at once: held in Other, the camera on the spot halfway to the enemy, the music fighting
		Assert.Equal(TutorialScr.States.Talking, tut.CurrState);
		Assert.True(foe.InCombat);
		Assert.Equal(Explore_Movement.Player_States.Other, Moves.Over_State);
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, cam.CurrentStates);
		Assert.Equal((Moves.transform.position.x + foe.transform.position.x) / 2, tut.OtherTut.transform.position.x, 3);
		Assert.Equal(MusicBoxScript.BoxesState.Fighting, cam.GetComponentInChildren<MusicBoxScript>().CurrState);

		// Each checked page is one where the tutorial itself changes the fight; the step after
		// each Advance lets that change land before the checks.
		Advance(talk, () => talk.CurrentDialog == 1);
		Host.Step();
		Assert.Equal(Explore_Movement.Battle_HUD_Objects.Potion, Moves.Battle_HUD_Select);
		Assert.Equal(EnemyHealthPointsScript.CombatStates.Friendly, foe.CurrCombatState);
		Advance(talk, () => talk.CurrentDialog == 2);
		Host.Step();
		Assert.Equal(Explore_Movement.Battle_HUD_Objects.Run, Moves.Battle_HUD_Select);
		Advance(talk, () => talk.CurrentDialog == 4);
		Host.Step();
		Assert.True(Moves.Battle_Attack_HUD.activeSelf);
		Assert.Equal(Explore_Movement.Fighting_States.Attacking, Moves.Fight_States);
		Advance(talk, () => talk.CurrentDialog == 10);
		Host.Step();
		Assert.True(Moves.PlayerShield.activeSelf);
		Assert.Equal(EnemyHealthPointsScript.CombatStates.Prepping, foe.CurrCombatState);
		Advance(talk, () => talk.CurrentDialog == 14);
		Host.Step();
		Assert.Equal(EnemyHealthPointsScript.CombatStates.Stunned, foe.CurrCombatState);
		// Even with the enemy stunned the player is still held in Other.
		Assert.Equal(Explore_Movement.Player_States.Other, Moves.Over_State);

		Advance(talk, () => !tut.gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("CombatTutorial"));
		// At the end the player is back in Fighting, the camera back on the player, and no defence
		// or counter is left running.
		Assert.Equal(Explore_Movement.Player_States.Fighting, Moves.Over_State);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, cam.CurrentStates);
		Assert.False(Moves.Defending || Moves.Countering);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SkippingTheSecondTutorialGivesTalkPotionAndBribeAndShowsBothButtonsAtOnce()
	{
		Arrive(Scenes.TalkTutorial);
		var second = Find<SecondTutorialManagerScr>("Second Tutorial Manager");
		WalkIntoAFight();
		StepUntil(() => second.CurrState == SecondTutorialManagerScr.Staters.AwaitingInCombat, 1);
		// Moves.Dialog is the talk button; both buttons start hidden in this lesson.
		GameObject talkButton = Moves.Dialog, potionButton = Moves.Battle_HUD.transform.Find("Potion Button").gameObject;
		Host.Step(2);
		Assert.False(talkButton.activeSelf || potionButton.activeSelf);
		// skipping needs the fight on both sides, not the lesson's first line
		Host.Hold("return", -1);
		// 3.2 s of holding is past the 3 s the skip needs.
		Host.StepSeconds(3.2f);
		Host.Release("return");
		Assert.False(second.gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("SecondTutorial"));
		Assert.Equal(1, PlayerPrefs.GetInt("CanUseBribe"));
		Assert.True(Moves.CanTalkUse && Moves.CanPotionUse && Moves.CanBribeUse);
		// The skip grants talk, potion and bribe and shows both buttons, within 3 s of each other.
		StepUntil(() => PlayerPrefs.GetInt("TalkButtonShown") == 1 && PlayerPrefs.GetInt("PotionButtonShown") == 1, 3);
		Assert.True(potionButton.activeSelf);
		Assert.Empty(Host.Exceptions);
	}
}
