using UnityEngine;

/// <summary>
/// On the player: fills the burst meter (Explore_Movement.CurrBurstEnergy, up to MaxBurstEnergy)
/// from the damage done to a boss. MeterObjt is the meter on the HUD, which the burst tutorial
/// points at.
/// </summary>
public class PlayerBurstEnergyManagerScr : MonoBehaviour {

	public GameObject MeterObjt;

	private Explore_Movement Explorer;

	void Start () {
		Explorer = GetComponent<Explore_Movement>();
	}

	/// <summary>
	/// Adds the share of the enemy's health that Damage took, as the same share of the meter: a
	/// tenth of its MaxHp fills a tenth of the meter. A heal (negative Damage) takes energy back.
	/// </summary>
	public void EnemyAddingStaminaM (int Damage, int MaxHp) {
		Explorer.CurrBurstEnergy = Mathf.Clamp(Explorer.CurrBurstEnergy + (Explorer.MaxBurstEnergy * Damage / MaxHp), 0f, Explorer.MaxBurstEnergy);
	}
}
