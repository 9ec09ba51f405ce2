/*
 * Checks how the play scene's spawner places the player according to the PastScene pref. It covers
 * position and facing on an arrival from the main menu, the fade-in overlay, reuse of the same
 * player object on a second arrival, the ghost face-plant entry with its one-shot flag, and audio
 * sources left unbypassed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J05ArriveTests : EngineTest
{
	/// <summary>The spawner's full-screen overlay, while it is drawn.</summary>
	static GuiDraw Overlay => Host.Drawn.FirstOrDefault(d => d.Kind == "Texture" && d.Position.width == Screen.width && d.Position.height == Screen.height);

	static GameObject Arrive(string pastScene)
	{
		// PastScene is set before the load because the spawner reads it on arrival, and one step
		// then lets the spawn happen.
		PlayerPrefs.SetString("PastScene", pastScene);
		Host.LoadScene(Scenes.Play);
		Host.Step();
		return GameObject.FindGameObjectWithTag("Player");
	}

	[Fact]
	public void FromTheMainMenuThePlayerIsSpawnedAtEntrySixWithMrHandyAndTheSceneFadesIn()
	{
		GameObject player = Arrive("Main Menu");

		Assert.Equal("Main Character(Clone)", player.name);
		Assert.Equal(0f, player.transform.position.x);
		// The player spawns about 1 unit up and later settles to 0.5 on the ground, so y is
		// compared at one decimal.
		Assert.Equal(1f, player.transform.position.y, 1);
		Explore_Movement moves = player.GetComponent<Explore_Movement>();
		Assert.True(moves.right);
		Assert.Equal(Explore_Movement.Player_States.Exploring, moves.Over_State);
		GameObject handy = GameObject.Find("Mr Handy Spot(Clone)");
		Assert.Equal(1.2f, handy.transform.position.y, 3);
		Assert.True(Overlay.Color.a > 0.9f);

		// At 0.4 s the fade is expected to be part way, with alpha between 0.1 and 0.9.
		Host.StepSeconds(0.4f);
		Assert.InRange(Overlay.Color.a, 0.1f, 0.9f);
		StepUntil(() => Overlay == null, 1f);

		Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
		Assert.Equal(0.5f, player.transform.position.y, 2);
		Assert.Equal(Explore_Movement.Exploring_States.Grounded, moves.Exp_State);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ASecondArrivalReusesThePlayerAndPutsItAtTheEntryOfTheNewPastScene()
	{
		GameObject player = Arrive("Main Menu");
		Host.StepSeconds(1);
		Host.SetAxis("X axis", 1);
		Host.StepSeconds(0.5f);
		Host.SetAxis("X axis", 0);
		Host.StepSeconds(0.5f);

		PlayerPrefs.SetString("PastScene", "Load Scene");
		// The scene is loaded directly rather than through Arrive, so Assert.Same checks the
		// player object that was already there.
		Application.LoadLevel(Scenes.Play);
		Host.Step(2);

		Assert.Same(player, GameObject.FindGameObjectWithTag("Player"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
		Assert.Equal(8f, player.transform.position.x);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.GetComponent<Explore_Movement>().Over_State);
		Assert.NotNull(Overlay);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void APlayerTakenByTheGhostArrivesFacePlantedAtThePlantingSpotOnce()
	{
		PlayerPrefs.SetInt("TakenByGhost", 1);
		PlayerPrefs.SetString("PastScene", "Main Menu");
		Host.LoadScene(Scenes.Play);
		// PlantingSpawn is set after the load but before the first step, so the spawner uses the
		// test's spot.
		Object.FindObjectOfType<ScenePlayerSpawner>().PlantingSpawn = new Vector3(3, 1, 0);
		Host.Step();

		GameObject player = GameObject.FindGameObjectWithTag("Player");
		Assert.Equal(3f, player.transform.position.x);
		Assert.Equal(1f, player.transform.position.y, 1);
		Assert.Equal(Explore_Movement.Player_States.FacePlanting, player.GetComponent<Explore_Movement>().Over_State);
		// The flag is cleared, so the face-plant arrival happens only once.
		Assert.Equal(0, PlayerPrefs.GetInt("TakenByGhost"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ArrivingInASceneWithNoBypassLeavesTheSoundEffectsAlone()
	{
		GameObject player = Arrive("Main Menu");
		Host.StepSeconds(0.5f);
		Assert.All(player.GetComponents<AudioSource>(), s => Assert.False(s.bypassEffects));
		Assert.Empty(Host.Exceptions);
	}
}
