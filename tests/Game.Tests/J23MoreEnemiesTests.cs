using UnityEngine;
using Xunit;

public class J23MoreEnemiesTests : EngineTest
{
	Explore_Movement Moves;

	/// <summary>Arrives by way of the fight room with 40 health, and finds the enemy.</summary>
	EnemyHealthPointsScript Enter(string scene, string name)
	{
		Moves = EnterByFightRoom(scene, 40);
		return GameObject.Find(name).GetComponent<EnemyHealthPointsScript>();
	}

	void Walk(float axis, System.Func<bool> until, float seconds = 5)
	{
		Host.SetAxis("X axis", axis);
		StepUntil(until, seconds);
		Host.SetAxis("X axis", 0);
	}

	/// <summary>Presses the button as soon as the player may choose again (standing, not hurt, no action running).</summary>
	void Strike(string button)
	{
		StepUntil(() => Moves.Fight_States == Explore_Movement.Fighting_States.Selecting && Moves.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded, 5);
		Host.Press(button);
		Host.StepSeconds(1.5f);
	}

	[Fact]
	public void AZompoHidesUntilThePlayerComesNearAndOnlyTheHammerReachesIt()
	{
		EnemyHealthPointsScript zompo = Enter(Scenes.EnemiesRoom4, "Zompo");
		GameObject grave = GameObject.Find("Zompo Grave");
		Assert.Null(grave.transform.parent);
		Assert.Equal(EnemyHealthPointsScript.HideStates.Hidden, zompo.CurrHideState);
		// out within 1.5 of it, then walked into: the fight
		Walk(-1, () => zompo.CurrHideState == EnemyHealthPointsScript.HideStates.Outside);
		Assert.InRange(Moves.transform.position.x, -2.6f, -2.4f);
		Walk(-1, () => zompo.InCombat);
		// the sword misses it, the hammer lands
		Strike("joystick button 2");
		Assert.Equal(4, zompo.HP);
		while (Moves.Over_State == Explore_Movement.Player_States.Fighting) Strike("joystick button 1");
		Assert.True(zompo.HP <= 0);
		Host.StepSeconds(2.5f);
		Assert.True(zompo == null);
		Assert.Equal(-4, grave.transform.position.x);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ABattyDivesThroughWhereThePlayerStoodWaitsFliesToItsOtherPerchAndFightsWhoTouchesItWaiting()
	{
		EnemyHealthPointsScript batty = Enter(Scenes.EnemiesRoom4, "Batty");
		// perched untouchable at (10, 2.5) facing left: a player within 3 to its left sets it off
		Walk(1, () => Moves.transform.position.x > 7.5f, 8);
		Assert.Equal(EnemyHealthPointsScript.TacklingStates.StandingBy, batty.CurrTackle);
		Assert.False(batty.GetComponent<BoxCollider>().enabled);
		StepUntil(() => batty.CurrTackle == EnemyHealthPointsScript.TacklingStates.Tackling, 2);
		Vector3 stood = Moves.transform.position;
		// down through the player, stopping 1 past where the player stood, solid there
		StepUntil(() => batty.CurrTackle == EnemyHealthPointsScript.TacklingStates.Waiting, 3);
		Host.Step();
		Assert.Equal(stood.x - 1, batty.transform.position.x, 1);
		Assert.InRange(batty.transform.position.y, stood.y - 0.25f, stood.y + 0.25f);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);
		Assert.True(batty.GetComponent<BoxCollider>().enabled);
		// untouched, it flies up to its other perch, watches to the right from there, dives at the player again
		// (stopping short, above the player) and flies back to the first perch
		StepUntil(() => batty.CurrTackle == EnemyHealthPointsScript.TacklingStates.StandingBy, 6);
		Assert.InRange(Vector3.Distance(new Vector3(6, 2.5f, 0), batty.transform.position), 0, 0.15f);
		StepUntil(() => batty.CurrTackle == EnemyHealthPointsScript.TacklingStates.Waiting, 5);
		Assert.InRange(batty.transform.position.x, 6, stood.x - 0.9f);
		StepUntil(() => batty.CurrTackle == EnemyHealthPointsScript.TacklingStates.StandingBy, 6);
		Assert.InRange(Vector3.Distance(new Vector3(10, 2.5f, 0), batty.transform.position), 0, 0.15f);
		StepUntil(() => batty.CurrTackle == EnemyHealthPointsScript.TacklingStates.Waiting, 5);
		// walked into while it waits (or touching it as it turns solid): the fight
		Walk(-1, () => batty.InCombat, 2);
		while (Moves.Over_State == Explore_Movement.Player_States.Fighting) Strike("joystick button 2");
		Assert.True(batty.HP <= 0);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ABlowieStopsToBlowAtANearPlayerDodgesStrikesAndIsHitOnlyWhileACounterHasItStunned()
	{
		EnemyHealthPointsScript blowie = Enter(Scenes.EnemiesRoom5, "Blowie");
		// it patrols 4 to 8, going left first
		Host.StepSeconds(1);
		Assert.True(blowie.transform.position.x < 5.5f);
		Assert.False(blowie.BlowParticles.activeSelf);
		// the player within 1.5: it stops and blows (its particles on until its blow clip ends)
		Walk(1, () => blowie.BlowParticles.activeSelf, 8);
		Assert.InRange(blowie.transform.position.x - Moves.transform.position.x, -1.5f, 1.5f);
		float x = blowie.transform.position.x;
		Host.Step(5);
		Assert.Equal(x, blowie.transform.position.x);
		StepUntil(() => !blowie.BlowParticles.activeSelf, 2);
		Walk(System.Math.Sign(x - Moves.transform.position.x), () => blowie.InCombat, 3);
		// a strike at it standing: dodged
		Strike("joystick button 2");
		Assert.Equal(4, blowie.HP);
		// the shield raised as it hints counters its strike: stunned, it is hit
		StepUntil(() => blowie.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hinting, 6);
		StepUntil(() => blowie.CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking, 2);
		Host.Hold("RT axis", 10);
		StepUntil(() => blowie.CurrCombatState == EnemyHealthPointsScript.CombatStates.Stunned, 1);
		StepUntil(() => !Moves.PlayerShield.activeSelf, 1);
		Strike("joystick button 2");
		// 2, or 3 on the fight music's beat
		Assert.InRange(blowie.HP, 1, 2);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheMothSwitchedOnByItsTriggerComesDownGrabsThePlayerCarriesThePlayerUpAndLetsGo()
	{
		Enter(Scenes.EnemiesRoom5, "Blowie");
		Walk(-1, () => Moves.Over_State == Explore_Movement.Player_States.Interacting, 5);
		EnemyHealthPointsScript moth = GameObject.Find("Moth").GetComponent<EnemyHealthPointsScript>();
		Assert.False(GameObject.Find("Moth Trigger") != null);
		// it settles over the player and grabs: the player is held, lifted with it
		StepUntil(() => Moves.Over_State == Explore_Movement.Player_States.Other, 3);
		Host.StepSeconds(3);
		Assert.True(Moves.transform.position.y > 1.5f);
		Assert.Equal(moth.transform.position.y - 0.16f, Moves.transform.position.y, 1);
		// six seconds after the grab it lets go and is gone; the player falls and walks on
		StepUntil(() => !moth.gameObject.activeSelf, 4);
		Assert.Equal(Explore_Movement.Player_States.Exploring, Moves.Over_State);
		StepUntil(() => Moves.transform.position.y < 0.6f, 3);
		Walk(1, () => Moves.transform.position.x > -6, 2);
		Assert.Empty(Host.Exceptions);
	}
}
