using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on the "Item Database" object and spawns the pooled pop-ups and drops the game asks for through
/// PlayerTrackingFunctions: floating numbers and words, balloons, marks, flashes, splashes, impact effects,
/// potions, life and coin drops, the upgrade screen and the trophy pop-up.
/// A spawned prefab reads what it needs from the holders here in its OnEnable, so each holder is set
/// before the spawn: CurrColor (AnimatedNumbererScr), UpgradeTypeHolder (StoreBoughtUpgradeScr through
/// PlayerTrackingFunctions.UpgradeFinderM), TrophyIdHolder (GameJoltTrophyUnlockFabScr), CoinValueHolder
/// (CoinDropFabScr).
/// </summary>
public class NumberersSpawnerScr : MonoBehaviour {

	/// <summary>
	/// The words spawned by SpawnOtherLettersM; LettersFabs is indexed by these values.
	/// </summary>
	public enum AdditActs {
		BadParry, CantParry, Exp, Finish, FullHp, Gold, Groovy, Saved, Start
	}

	public Color HealColor;
	public Color DamageColor;
	public Color BeatDamageColor;
	public Color ScaryColor;
	public Color ShieldColor;
	public Color ExperienceColor;
	public Color GoldColor;
	public Color NullColor;
	/// <summary>
	/// The colour of the number being spawned now; each numberer takes it in its OnEnable.
	/// </summary>
	public Color CurrColor;

	/// <summary>
	/// Coin clip names by coin value, read by PlayerTrackingFunctions.GetCoinColorM: [0] up to 1,
	/// [1] up to 4, [2] up to 9, [3] up to 19, [4] above.
	/// </summary>
	public List<StringsBuilder> CoinAnims = new List<StringsBuilder>();

	public StoreBoughtUpgradeScr.TypesOfUpgrades UpgradeTypeHolder;
	public int TrophyIdHolder;
	/// <summary>
	/// The value of the coin being dropped now, which the coin (CoinDropFabScr) takes in its OnEnable.
	/// </summary>
	public int CoinValueHolder;

	/// <summary>
	/// One numberer (AnimatedNumbererScr on a tk2dSprite) is spawned per character of the string, its
	/// sprite set to that character, NumbersSpacing apart and centred on the object plus NumbersOffset.
	/// </summary>
	public Component NumbererFab;
	public Vector3 NumbersOffset;
	public float NumbersSpacing;
	public Component[] LettersFabs;
	public Vector3 LettersOffset;
	public Component BallonsFab;
	public Component BribeBallonsFab;
	public Vector3 BallonsOffset;
	public Component WhiteFlashFab;
	public Component ExclamationFab;
	public Component InterrogationFab;
	public Component WaterSplashFab;
	public Component SalsaSplashFab;
	public Component ExplosionsDoerFab;
	public Component BigImpactVfxFab;
	public Component VisualUpgradeFab;
	public Component PotionFab;
	public Component FreePotionFab;
	public Component LifeDropFab;
	public Component PuzzleLifeDropFab;
	public Component CoinDropFab;
	public Component GameJoltTrophyFab;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public void SpawnNumberersM (GameObject BaseObjt, string Stringer, Color Colort) {
		CurrColor = Colort;
		for (int i = 0; i < Stringer.Length; i++) {
			// With spacing 0.1, "123" lands at -0.1, 0 and 0.1 from the centre.
			Vector3 Pooser = BaseObjt.transform.position + NumbersOffset + Vector3.right * ((i - (Stringer.Length - 1) / 2f) * NumbersSpacing);
			Component Numbo = ObjectPool.Spawn(NumbererFab, Pooser);
			Numbo.GetComponent<tk2dSprite>().SetSprite(Stringer[i].ToString());
		}
	}

	/// <summary>
	/// The number plus the word of Additter (Exp, Gold) beside it.
	/// </summary>
	public void SpawnNumberersM (GameObject BaseObjt, string Stringer, Color Colort, AdditActs Additter) {
		SpawnNumberersM(BaseObjt, Stringer, Colort);
		SpawnOtherLettersM(BaseObjt, Additter);
	}

	public void SpawnOtherLettersM (GameObject BaseObjt, AdditActs Additter) {
		ObjectPool.Spawn(LettersFabs[(int)Additter], BaseObjt.transform.position + LettersOffset);
	}

	public void SpawnBallonsM (GameObject BaseObjt) {
		ObjectPool.Spawn(BallonsFab, BaseObjt.transform.position + BallonsOffset);
	}

	public void SpawnBribeBallonsM (GameObject BaseObjt) {
		ObjectPool.Spawn(BribeBallonsFab, BaseObjt.transform.position + BallonsOffset);
	}

	/// <summary>
	/// The flash covers the screen, so it is placed where the prefab is.
	/// </summary>
	public void SpawnWhiteFlashM () {
		ObjectPool.Spawn(WhiteFlashFab);
	}

	public void SpawnExclamation (GameObject Objt, Vector3 Offsit) {
		ObjectPool.Spawn(ExclamationFab, Objt.transform.position + Offsit);
	}

	public void SpawnInterrogation (GameObject Objt, Vector3 Offsit) {
		ObjectPool.Spawn(InterrogationFab, Objt.transform.position + Offsit);
	}

	/// <summary>
	/// Thrown items start at the player; ThrowedItemScr takes the throw direction from the player's
	/// facing when enabled.
	/// </summary>
	public void SpawnThrowItem (Component Fabber) {
		ObjectPool.Spawn(Fabber, Trackingtong.PlayerFindingMethod3().transform.position);
	}

	public void SpawnWaterSplashM (Vector3 Pooser) {
		ObjectPool.Spawn(WaterSplashFab, Pooser);
	}

	public void SpawnSalsaSplashM (Vector3 Pooser) {
		ObjectPool.Spawn(SalsaSplashFab, Pooser);
	}

	public void SpawnExplosionsDoerM (GameObject Parenter) {
		ObjectPool.Spawn(ExplosionsDoerFab, Parenter.transform.position);
	}

	public void SpawnBigImpactVfxM (GameObject Parenter) {
		ObjectPool.Spawn(BigImpactVfxFab, Parenter.transform.position);
	}

	/// <summary>
	/// With Parints the effect is made a child of Parenter, so it moves with it.
	/// </summary>
	public void SpawnBigImpactVfxM (GameObject Parenter, bool Parints) {
		Component Vfx = ObjectPool.Spawn(BigImpactVfxFab, Parenter.transform.position);
		if (Parints) {
			Vfx.transform.parent = Parenter.transform;
		}
	}

	public void SpawnBigImpactVfxM (Vector3 Pooser) {
		ObjectPool.Spawn(BigImpactVfxFab, Pooser);
	}

	public void SpawnVisualUpgradeFabM (StoreBoughtUpgradeScr.TypesOfUpgrades Typer) {
		UpgradeTypeHolder = Typer;
		ObjectPool.Spawn(VisualUpgradeFab);
	}

	public void SpawnPotionM (Vector3 Pooser) {
		ObjectPool.Spawn(PotionFab, Pooser);
	}

	public void SpawnFreePotionM (Vector3 Pooser) {
		ObjectPool.Spawn(FreePotionFab, Pooser);
	}

	/// <summary>
	/// Potions lying in the scene are the active objects tagged "Potion" (PotionHandlerScript picks
	/// them up by that tag and deactivates them).
	/// </summary>
	public int CheckHowManyPotionsInSceneM () {
		return GameObject.FindGameObjectsWithTag("Potion").Length;
	}

	/// <summary>
	/// ResAmount is not kept: nothing in the code reads a life drop's amount.
	/// </summary>
	public void SpawnLifeDropFabM (Vector3 Pooser, int ResAmount) {
		ObjectPool.Spawn(LifeDropFab, Pooser);
	}

	public void SpawnPuzzleLifeDropFabM (Vector3 Pooser, int ResAmount) {
		ObjectPool.Spawn(PuzzleLifeDropFab, Pooser);
	}

	public void SpawnCoinDropM (Vector3 Pooser, int CoinValue) {
		CoinValueHolder = CoinValue;
		ObjectPool.Spawn(CoinDropFab, Pooser);
	}

	public void SpawnGameJoltTrophyFabM (int TrophyId) {
		TrophyIdHolder = TrophyId;
		ObjectPool.Spawn(GameJoltTrophyFab);
	}
}
