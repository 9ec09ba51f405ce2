using System.Linq;
using UnityEngine;
using Xunit;
using Baron = ZombGregFightScript.ZombieGregStates;
using Piece = GrandGregFightScript.PieceStates;

public class J29GregorysTests : EngineTest
{
	/// <summary>Enters the scene from the castle and waits for the fade-in.</summary>
	static Explore_Movement Arrive(string scene)
	{
		PlayerPrefs.SetInt("CanLoadScenes", 1);
		PlayerPrefs.SetString("PastScene", Scenes.Play);
		Host.LoadScene(scene);
		Host.StepSeconds(1.5f);
		return GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
	}

	/// <summary>Walks into the boss whenever not fighting him and swings the sword while fighting.</summary>
	static void Fight(Explore_Movement player, GameObject boss, System.Func<bool> done, float seconds, bool swing = true)
	{
		for (int frame = 0; frame < seconds / Host.FrameDelta && !done() && player.Over_State != Explore_Movement.Player_States.Dead; frame++)
		{
			if (player.Over_State == Explore_Movement.Player_States.Fighting)
			{
				Host.SetAxis("X axis", 0);
				if (swing && frame % 10 == 0) Host.Press("joystick button 2");
			}
			else Host.SetAxis("X axis", boss.transform.position.x > player.transform.position.x ? 1 : -1);
			Host.Step();
		}
		Host.SetAxis("X axis", 0);
	}

	[Fact]
	public void TheBaronGuardsSlashesAndWalksOnThePlayerUntilBeatenTired()
	{
		Explore_Movement player = Arrive(Scenes.VaronGregory);
		var baron = GameObject.Find("Varon Von Gregory").GetComponent<ZombGregFightScript>();
		var hp = baron.GetComponent<BossHealthPointsScript>();
		var life = player.GetComponent<PlayerHeatlhScript>();
		life.MaxHealth = life.CurrentHealth = 99;
		Assert.Equal(Baron.Waiting, baron.CurrGregState);

		Fight(player, baron.gameObject, () => baron.CurrGregState == Baron.Tired, 120);

		Assert.Equal(Baron.Tired, baron.CurrGregState);
		Assert.True(hp.CurrentHp < 0);
		Assert.True(life.CurrentHealth < 99);
		Assert.Equal(Explore_Movement.Player_States.Interacting, player.Over_State);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StandingInFrontOfTheBaronWithoutSwingingEndsInGameOver()
	{
		Explore_Movement player = Arrive(Scenes.VaronGregory);
		var baron = GameObject.Find("Varon Von Gregory").GetComponent<ZombGregFightScript>();

		Fight(player, baron.gameObject, () => false, 60, false);

		Assert.Equal(Explore_Movement.Player_States.Dead, player.Over_State);
		Assert.Equal(6, baron.GetComponent<BossHealthPointsScript>().CurrentHp);
		Assert.Empty(Host.Exceptions);
	}

	static Piece State(GameObject piece)
	{
		MonoBehaviour part = piece.GetComponents<MonoBehaviour>().First(m => m.GetType().Name.StartsWith("GranGreg"));
		return (Piece)part.GetType().GetField("CurrState").GetValue(part);
	}

	static GameObject[] Pieces(GrandGregFightScript greg)
		=> new[] { greg.Pieces.GregHeadObj, greg.Pieces.GregTorsoObj, greg.Pieces.LanceObj, greg.Pieces.ArmsObjs[0], greg.Pieces.LegsObjs[0] };

	[Fact]
	public void GrandGregsPiecesAttackInTurnAndTheTiredOnesAreBeatenUntilTheKnightIsDefeated()
	{
		Explore_Movement player = Arrive(Scenes.GrandGreg);
		var greg = GameObject.Find("Super Gregory Manager").GetComponent<GrandGregFightScript>();
		var life = player.GetComponent<PlayerHeatlhScript>();
		life.MaxHealth = life.CurrentHealth = 99;
		GameObject[] pieces = Pieces(greg);
		var attackers = new System.Collections.Generic.HashSet<GameObject>();

		// walk to the piece that lies tired, swing while fighting it
		for (int frame = 0; frame < 150 / Host.FrameDelta && greg.CurrState != GrandGregFightScript.ManagerStates.Defeated; frame++)
		{
			GameObject tired = pieces.FirstOrDefault(g => g != null && g.GetComponent<BossHealthPointsScript>().CurrentHp > 0 && State(g) == Piece.Vulnerable);
			attackers.UnionWith(pieces.Where(g => g != null && g.GetComponent<BossHealthPointsScript>().CurrentHp > 0 && State(g) == Piece.Attacking));
			if (player.Over_State == Explore_Movement.Player_States.Fighting)
			{
				Host.SetAxis("X axis", 0);
				if (frame % 10 == 0) Host.Press("joystick button 2");
			}
			else Host.SetAxis("X axis", tired == null ? 0 : tired.transform.position.x > player.transform.position.x ? 1 : -1);
			Host.Step();
		}
		Host.SetAxis("X axis", 0);
		Host.StepSeconds(2);

		Assert.Equal(GrandGregFightScript.ManagerStates.Defeated, greg.CurrState);
		Assert.Equal(5, attackers.Count);
		Assert.True(life.CurrentHealth < 99);
		// the head lies beaten; the other pieces burst and are gone
		Assert.False(greg.Pieces.GregHeadObj.GetComponent<GranGregHead>().enabled);
		Assert.All(pieces.Skip(1), g => Assert.True(g == null));
		Assert.Equal(5 * 20, player.GetComponent<PlayerExperienceTracker>().TotalEXP);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void GrandGregsHeadRollsToRestOnTheFloorInThePlayersPlaneAndGetsUpToLaunchAgain()
	{
		Explore_Movement player = Arrive(Scenes.GrandGreg);
		var greg = GameObject.Find("Super Gregory Manager").GetComponent<GrandGregFightScript>();
		var head = greg.Pieces.GregHeadObj.GetComponent<GranGregHead>();
		var body = head.GetComponent<Rigidbody>();
		player.transform.position = new Vector3(-2, 0.5f, 0);
		StepUntil(() => head.CurrState == Piece.Attacking, 60);
		StepUntil(() => head.CurrState == Piece.Vulnerable);
		Host.StepSeconds(2.5f);

		Assert.Equal(Piece.Vulnerable, head.CurrState);
		Assert.InRange(body.velocity.x, -0.1f, 0.1f);
		Assert.Equal(0, head.transform.position.z);
		Assert.InRange(head.transform.position.y, 0, 0.5f);
		Assert.InRange(head.transform.position.x, -10, -2);
		Assert.False(head.SphePher.isTrigger);

		// up again, it lands again at its next launch
		StepUntil(() => head.CurrState == Piece.Idle, 1);
		StepUntil(() => head.CurrState == Piece.Attacking, 60);
		StepUntil(() => head.CurrState == Piece.Vulnerable);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void StandingUnderGrandGregWithoutSwingingEndsInGameOver()
	{
		Explore_Movement player = Arrive(Scenes.GrandGreg);
		var greg = GameObject.Find("Super Gregory Manager").GetComponent<GrandGregFightScript>();
		player.GetComponent<PlayerHeatlhScript>().CurrentHealth = 2;
		player.transform.position = new Vector3(3, 0.5f, 0);

		StepUntil(() => player.Over_State == Explore_Movement.Player_States.Dead, 60);

		Assert.All(Pieces(greg), g => Assert.Equal(3, g.GetComponent<BossHealthPointsScript>().CurrentHp));
		Assert.Empty(Host.Exceptions);
	}
}
