using UnityEngine;

/// <summary>
/// What each item does when the player uses it from the inventory (PlayerInventory decides when an
/// item may be used and removes it). The player is the object tagged "Player".
/// </summary>
public class UsingItemFunctions {

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	/// <summary>
	/// Potion: "Replenishes 50% health and cures any status effects", as a potion drunk from the
	/// HUD does: half of MaxHealth back (up to the maximum), full stamina, the healing particles
	/// (and the antidote ones on poison), status back to Normal and the potion sound.
	/// </summary>
	public void SmallPotionUseFuntion () {
		GameObject PlayerS = Trackingtong.PlayerFindingMethod3();
		Explore_Movement Explorer = PlayerS.GetComponent<Explore_Movement>();
		PlayerHeatlhScript Lifer = PlayerS.GetComponent<PlayerHeatlhScript>();

		int Healer = Mathf.RoundToInt(Lifer.MaxHealth / 2);
		if (Lifer.CurrentHealth + Healer > Lifer.MaxHealth) {
			Lifer.CurrentHealth = Lifer.MaxHealth;
		} else {
			Lifer.CurrentHealth += Healer;
		}
		Explorer.CurrStamina = Explorer.MaxStamina;

		Explorer.SpawnHealingPaticlesM();
		if (Lifer.CurrStatus == PlayerHeatlhScript.Statuses.Poisoned) {
			Explorer.SpawnAntidotePaticlesM();
		}
		Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Normal);
		Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[3].Clip);
	}

	/// <summary>
	/// Panacea ("It cures poison!") and Cold Water ("It cures burn!"): the status goes back to
	/// Normal, with the antidote particles.
	/// </summary>
	public void PanaceaUseFuntion () {
		Explore_Movement Explorer = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();

		Explorer.SpawnAntidotePaticlesM();
		Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Normal);
	}

	/// <summary>
	/// Run Away, outside a fight: "go back to your last save point". The player's own values are
	/// kept (as on a door) and the scene saved in last is loaded, arriving as from a load, at the
	/// save station. Before any save there is nowhere to go back to: the player is given back control.
	/// </summary>
	public void EscapeItemInventoryUse () {
		string SaveScene = PlayerPrefs.GetString("File" + PlayerPrefs.GetInt("CurrentFilePref") + "SaveScene");

		if (SaveScene != string.Empty) {
			PlayerTempprefSaver.PrefSaver();
			PlayerPrefs.SetString("PastScene", "Load Scene");
			Trackingtong.CheckIfCanLoadM(SaveScene, LaggedSceneLoaderScr.FiltertModes.Black);
		} else {
			Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
		}
	}

	/// <summary>
	/// Magic Anvil: "Fixes a shield to full health, even if your shield is broken!", the way the
	/// store's shield repair does, and tells the shield button it is whole again.
	/// </summary>
	public void MagicAnvilUseM () {
		PlayerShieldScr Shielder = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().Shielder;

		Shielder.ShieldDuability = Shielder.ShieldMaxDura;
		// Kept level with the durability, so the shield does not take the repair for a hit.
		Shielder.CompareDuability = Shielder.ShieldMaxDura;
		Shielder.OverState = PlayerShieldScr.OverStates.Useable;
		PlayerPrefs.SetInt("UnbrokenShield", 1);
		PlayerPrefs.SetInt("TempShieldDurability", Shielder.ShieldMaxDura);
		Shielder.ShieldHudScr.RefreshBoolsM();
	}

	/// <summary>
	/// A cocktail: "Press again to toss it away!" The drink's prefab is thrown from the player.
	/// </summary>
	public void DrinkThatDrinkM (int ItemID) {
		TossItemM(ItemID);
	}

	/// <summary>
	/// A pepper: "Press here to toss it away." The pepper's prefab is thrown from the player.
	/// </summary>
	public void EatThatChilliM (int ItemID) {
		TossItemM(ItemID);
	}

	/// <summary>
	/// A salsa: "Press here to toss it away." The salsa's prefab is thrown from the player.
	/// </summary>
	public void ThrowThatSalsaM (int ItemID) {
		TossItemM(ItemID);
	}

	/// <summary>
	/// Employee Card: "You can check player stats here!" Closes the inventory and opens the
	/// character card; the press that opened it does not close it.
	/// </summary>
	public void UseEmployeeCardM (GameObject PlayerS) {
		PlayerS.GetComponent<PlayerInventory>().DisplayInventory = false;

		PlayerCardScript Carder = PlayerS.GetComponent<PlayerCardScript>();
		Carder.LimitesButt = true;
		Carder.CanDrawCard = true;
	}

	/// <summary>
	/// Journal: "Read about your adventures thus far!" Closes the inventory, holds the player
	/// (interacting, as the map does, until the journal is quit) and opens the journal.
	/// </summary>
	public void UseJournalCardM (GameObject PlayerS) {
		PlayerS.GetComponent<PlayerInventory>().DisplayInventory = false;
		PlayerS.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
		Trackingtong.SpawnJournalFab();
	}

	/// <summary>
	/// Throws the item's prefab (ItemsCompendium is indexed by item id) from the player.
	/// </summary>
	void TossItemM (int ItemID) {
		ItemDatabase Database = GameObject.FindWithTag("Item Database").GetComponent<ItemDatabase>();
		Trackingtong.SpawnThrowFab(Database.ItemsCompendium[ItemID].ItemPrefab);
	}
}
