using System.Linq;
using UnityEngine;
using Xunit;

public class J16HudPotionTests : EngineTest
{
	/// <summary>Picks up the Hud Potion scene's two potions and walks over its spikes (3 damage).</summary>
	static GameObject TwoPotionsAndHurt()
	{
		GameObject player = J14InventoryTests.Arrive(Scenes.HudPotion);
		J14InventoryTests.Walk(1, 1.5f);
		Host.StepSeconds(1);
		return player;
	}

	static void PressHud(float thenSeconds)
	{
		Host.Press("Key Hud");
		Host.StepSeconds(thenSeconds);
	}

	static bool CountDrawn(string count) => Host.Drawn.Any(d => d.Kind == "Label" && d.Text == count);

	[Fact]
	public void ThePotionKeyShowsTheIconWithTheCountAndASecondQuickPressDrinksAPotion()
	{
		GameObject player = TwoPotionsAndHurt();
		var icon = player.GetComponent<ExplorePotionManagerScr>();
		var life = player.GetComponent<PlayerHeatlhScript>();
		var bag = player.GetComponent<PlayerInventory>();
		Assert.Equal(7, life.CurrentHealth);
		Assert.Equal(ExplorePotionManagerScr.FadeStates.Faded, icon.FadeState);
		Assert.False(CountDrawn("2"));

		// the first press only shows the icon and the count
		PressHud(0.2f);
		Assert.Equal(ExplorePotionManagerScr.FadeStates.Holding, icon.FadeState);
		Assert.Equal(1f, icon.GuiColort.a);
		Assert.True(CountDrawn("2"));
		Assert.Equal(2, bag.CheckHowManyOfId(0));

		// press, release and press again within half a second: a potion is drunk
		PressHud(0.1f);
		PressHud(0.1f);
		Assert.Equal(10, life.CurrentHealth);
		Assert.Equal(1, bag.CheckHowManyOfId(0));
		Assert.True(CountDrawn("1"));
		Assert.NotNull(GameObject.Find("Healing Particles(Clone)"));

		// three seconds after the last use it fades out and stops drawing
		StepUntil(() => icon.FadeState == ExplorePotionManagerScr.FadeStates.Faded, 4);
		Host.Step(2);
		Assert.False(CountDrawn("1"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ASlowSecondPressDrinksNothingAtFullHealthThePotionIsKeptAndWithNoneLeftNothingHappens()
	{
		GameObject player = TwoPotionsAndHurt();
		var life = player.GetComponent<PlayerHeatlhScript>();
		var bag = player.GetComponent<PlayerInventory>();
		PressHud(0.2f);
		PressHud(0.7f);
		PressHud(0.2f);
		Assert.Equal(7, life.CurrentHealth);
		Assert.Equal(2, bag.CheckHowManyOfId(0));

		life.CurrentHealth = 10;
		PressHud(0.1f);
		PressHud(0.1f);
		Assert.Equal(2, bag.CheckHowManyOfId(0));
		Assert.NotNull(GameObject.Find("FullHp Word(Clone)"));

		life.CurrentHealth = 2;
		bag.Inventory.Clear();
		PressHud(0.1f);
		PressHud(0.1f);
		Assert.Equal(2, life.CurrentHealth);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void OutsideExploringTheIconFollowsTheHudAlphaAndTheLowHealthMarkKeepsItUp()
	{
		GameObject player = TwoPotionsAndHurt();
		var icon = player.GetComponent<ExplorePotionManagerScr>();
		var hud = player.GetComponent<HudAlphaManager>();

		// in the inventory (the game slowed down) the icon copies the HUD's alpha, and the potion key does nothing
		Host.Press("i");
		Host.Step(2);
		Assert.Equal(ExplorePotionManagerScr.ControlStates.MimickingAlpha, icon.ControlState);
		hud.CallHudM();
		Host.Step(10);
		Assert.InRange(hud.AlphaColor.a, 0.001f, 0.1f);
		Assert.Equal(hud.AlphaColor.a, icon.GuiColort.a);
		PressHud(0.1f);
		Assert.Equal(ExplorePotionManagerScr.PressStates.Null, icon.PressState);
		Host.Press("escape");
		Host.Step(2);

		// with the low-health mark on, the icon fades in by itself and a double press drinks
		player.GetComponent<LowHealthScript>().enabled = true;
		Host.Step();
		Assert.Equal(ExplorePotionManagerScr.ControlStates.Active, icon.ControlState);
		StepUntil(() => icon.FadeState == ExplorePotionManagerScr.FadeStates.Holding, 1);
		PressHud(0.1f);
		PressHud(0.1f);
		Assert.Equal(10, player.GetComponent<PlayerHeatlhScript>().CurrentHealth);
		Host.StepSeconds(4);
		Assert.Equal(ExplorePotionManagerScr.FadeStates.Holding, icon.FadeState);
		Assert.Empty(Host.Exceptions);
	}
}
