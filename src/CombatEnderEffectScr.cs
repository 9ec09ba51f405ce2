using UnityEngine;

/// <summary>
/// The victory effect on the main camera. A fight's end enables it (ItormonHelperScr) and it turns
/// itself off EffectTime seconds later; until then PlayerTrackingFunctions.CheckIfVictoryEffectDoneM
/// reads false and the player cannot open the inventory.
/// </summary>
public class CombatEnderEffectScr : MonoBehaviour {

	public float EffectTime;
	float EndTimeHolder;

	void OnEnable () {
		EndTimeHolder = Time.time + EffectTime;
	}

	void Update () {
		if (Time.time > EndTimeHolder) {
			enabled = false;
		}
	}
}
