using UnityEngine;

/// <summary>
/// Counts the coins the player has given this enemy. A bribe (Explore_Movement.CombatBribeInputPressM, and
/// PublicCombatBribeInputPressM that the second tutorial calls) takes one coin and starts the player's bribe
/// clip (Anims[116] or [117]), so each start of that clip while the player's TouchedEnemy is this enemy adds
/// one to BribeSoFar.
/// </summary>
public class EnemyBribeScr : MonoBehaviour {

	public int BribeSoFar;
	Explore_Movement Explorer;
	bool WasBribing;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Update () {
		if (Explorer == null) {
			Explorer = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
		} else {
			bool Bribing = Explorer.Animatrix.IsPlaying(Explorer.Anims[116].Text) || Explorer.Animatrix.IsPlaying(Explorer.Anims[117].Text);
			if (Bribing && !WasBribing && Explorer.TouchedEnemy == gameObject) {
				BribeSoFar++;
			}
			WasBribing = Bribing;
		}
	}
}
