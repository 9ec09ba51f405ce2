using UnityEngine;

/// <summary>
/// Pooled stone of the player's sling (Explore_Movement.SlingStoneThrowM spawns it at the sling). It flies level at
/// Speed toward the enemy the throw faces, as big as the pellet size upgrades bought make it (Sizes, by the number of
/// SlingshotSizeUpgrade1-3 owned). An enemy it meets takes the player's power through the player's projectile hit
/// (the sling's particles; El Duro only while he lies tired), an enemy's shield through ShieldHittingMethod; El Duro's
/// eye makes El Duro fall and Volcarilla's rear makes it turn. A Masked Kid ducking under it lets it pass. A hit sends
/// it back to the pool.
/// </summary>
public class SlingStoneScr : MonoBehaviour {
	public float Speed;
	public Vector3[] Sizes;
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnEnable () {
		if (Explorer == null) {
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		int SizeUpgrades = 0;
		for (int i = 1; i <= 3; i++) {
			if (PlayerPrefs.GetInt("SlingshotSizeUpgrade" + i.ToString()) == 1) {
				SizeUpgrades++;
			}
		}
		transform.localScale = Sizes[SizeUpgrades];
		// The same side SlingStoneThrowM put it on.
		GetComponent<Rigidbody>().velocity = new Vector3(Explorer.EnemyRight ? Speed : -Speed, 0f, 0f);
	}

	void OnTriggerEnter(Collider CollDetekt) {
		if (CollDetekt.GetComponent<ElDuroEyeBallScr>()) {
			CollDetekt.GetComponent<ElDuroEyeBallScr>().MakeElDuroFallM();
			ObjectPool.Recycle(this);
		} else if (CollDetekt.GetComponent<VolcarillaAssTriggerScr>()) {
			CollDetekt.GetComponent<VolcarillaAssTriggerScr>().MakeVolcarillaTurnM();
			ObjectPool.Recycle(this);
		} else if (CollDetekt.gameObject.tag == "Enemy") {
			EnemyHealthPointsScript EnemScr = CollDetekt.GetComponent<EnemyHealthPointsScript>();
			if (EnemScr) {
				// The duck the Masked Kid answers the sling with (MaskedKidDuckedM) lets the stone fly over it.
				if (EnemScr.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.MaskedKid && EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle) {
					return;
				}
				// As the sword, it hurts El Duro only while he lies tired (SecondaryIdle) and sparks off him otherwise.
				if (EnemScr.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ElDuro && EnemScr.CurrCombatState != EnemyHealthPointsScript.CombatStates.SecondaryIdle) {
					Explorer.SparksHitsMethod(CollDetekt.gameObject, Explorer.CharacterSounds[6].Clip);
				} else {
					Explorer.DeflectedProjectileDamagerM(CollDetekt.gameObject, Explorer.PlayerPower, transform.position);
				}
			}
			ObjectPool.Recycle(this);
		} else if (CollDetekt.gameObject.tag == "Shield") {
			Explorer.ShieldHittingMethod(CollDetekt.gameObject, Explorer.CharacterSounds[6].Clip, Explorer.PlayerPower);
			ObjectPool.Recycle(this);
		}
	}
}
