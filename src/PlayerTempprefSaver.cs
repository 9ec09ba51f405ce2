using UnityEngine;

/// <summary>
/// The player's own values that live on its components are kept in "Temp" prefs: PrefSaver writes
/// them when the player leaves a scene (doors, elevators, cutscene exits) or saves, and PrefSetter
/// puts them on the player prefab before a fresh player is spawned, so upgrades survive a respawn or
/// a load. TempMaxHealth and TempMaxPotions are also written by the upgrades themselves
/// (PlayerTrackingFunctions.UpgradePlayerHpM, EvilStoreManagerScript), TempMaxRunners is what the
/// store refills up to, TempShieldDurability the shield's wear (read back by the shield on arrival),
/// and the two burst energy floats are the ones FileGameSaverFabScr saves.
/// Mr Handy's candle goes in "MrHandyLife", which MrHandyManagerScript lights him with on arrival.
/// </summary>
public static class PlayerTempprefSaver {

	static PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public static void PrefSaver () {
		GameObject PlayerS = Trackingtong.PlayerFindingMethod3();

		PlayerPrefs.SetInt("TempMaxHealth", PlayerS.GetComponent<PlayerHeatlhScript>().MaxHealth);
		PlayerPrefs.SetInt("TempMaxPotions", PlayerS.GetComponent<PotionHandlerScript>().MaxPotions);
		PlayerPrefs.SetInt("TempMaxRunners", PlayerS.GetComponent<PotionHandlerScript>().MaxRunners);
		PlayerPrefs.SetInt("TempShieldDurability", PlayerS.GetComponent<Explore_Movement>().Shielder.ShieldDuability);
		PlayerPrefs.SetFloat("TempMaxBurstEnergy", PlayerS.GetComponent<Explore_Movement>().MaxBurstEnergy);
		PlayerPrefs.SetFloat("TempCurrBurstEnergy", PlayerS.GetComponent<Explore_Movement>().CurrBurstEnergy);
		GameObject Handier = Trackingtong.FindHandyManager();
		if (Handier != null && Handier.GetComponent<MrHandyManagerScript>() != null) {
			PlayerPrefs.SetInt("MrHandyLife", Handier.GetComponent<MrHandyManagerScript>().HandyManScript.CandleLifeTime);
		}
	}

	/// <summary>
	/// A temp pref never written reads 0 and leaves the prefab's own value; a fresh player starts
	/// with full health.
	/// </summary>
	public static void PrefSetter (Component PlayerFab) {
		PlayerHeatlhScript Lifer = PlayerFab.GetComponent<PlayerHeatlhScript>();
		PotionHandlerScript Potter = PlayerFab.GetComponent<PotionHandlerScript>();
		Explore_Movement Explorer = PlayerFab.GetComponent<Explore_Movement>();

		if (PlayerPrefs.GetInt("TempMaxHealth") > 0)
		{
			Lifer.MaxHealth = PlayerPrefs.GetInt("TempMaxHealth");
			Lifer.CurrentHealth = Lifer.MaxHealth;
		}
		if (PlayerPrefs.GetInt("TempMaxPotions") > 0)
		{
			Potter.MaxPotions = PlayerPrefs.GetInt("TempMaxPotions");
		}
		if (PlayerPrefs.GetInt("TempMaxRunners") > 0)
		{
			Potter.MaxRunners = PlayerPrefs.GetInt("TempMaxRunners");
		}
		if (PlayerPrefs.GetFloat("TempMaxBurstEnergy") > 0)
		{
			Explorer.MaxBurstEnergy = PlayerPrefs.GetFloat("TempMaxBurstEnergy");
		}
		if (PlayerPrefs.GetFloat("TempCurrBurstEnergy") > 0)
		{
			Explorer.CurrBurstEnergy = PlayerPrefs.GetFloat("TempCurrBurstEnergy");
		}
	}
}
