using UnityEngine;

/// <summary>
/// Counts the coins the player has given this enemy. A bribe (Explore_Movement.CombatBribeInputPressM)
/// takes one coin and puts the player's Fight_States into Bribing, so each change into Bribing while the
/// player's TouchedEnemy is this enemy adds one to BribeSoFar.
/// </summary>
public class EnemyBribeScr : MonoBehaviour {

	public int BribeSoFar;
	Explore_Movement Explorer;
	Explore_Movement.Fighting_States PrevFightState;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Update () {
		if (Explorer == null) {
			Explorer = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
		} else {
			if (Explorer.Fight_States == Explore_Movement.Fighting_States.Bribing && PrevFightState != Explore_Movement.Fighting_States.Bribing
			    && Explorer.TouchedEnemy == gameObject) {
				BribeSoFar++;
			}
			PrevFightState = Explorer.Fight_States;
		}
	}
}
