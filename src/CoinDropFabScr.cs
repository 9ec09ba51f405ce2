using UnityEngine;

/// <summary>
/// The coin a beaten enemy drops (NumberersSpawnerScr.SpawnCoinDropM, pooled). It takes the value being
/// dropped, plays the clip PlayerTrackingFunctions.GetCoinColorM gives that value, and the player who
/// touches it gets the money, with the gold numbers over them; then it goes back to the pool.
/// </summary>
public class CoinDropFabScr : MonoBehaviour {

	public int CoinValue;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnEnable () {
		CoinValue = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().CoinValueHolder;
		GetComponent<tk2dSpriteAnimator>().Play(Trackingtong.GetCoinColorM(CoinValue));
	}

	void OnTriggerEnter (Collider Detektor) {
		if (Detektor.gameObject.tag == "Player") {
			Detektor.gameObject.GetComponent<PlayerPurseScript>().PlayerMoney += CoinValue;
			Trackingtong.MakeGoldNumbers(Detektor.gameObject, CoinValue.ToString());
			ObjectPool.Recycle(this);
		}
	}
}
