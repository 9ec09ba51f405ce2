/*
 * Keeps a separate collider beside an enemy and exposes MakeVolcarillaTurnM, which forwards to the
 * enemy's hurt method. Each frame while the enemy is in combat, it moves to the enemy position
 * plus an offset whose x is mirrored by the player's side. It enables its collider only in certain
 * combat states. It deactivates itself once the enemy is destroyed, inactive, dead or in
 * conversation.
 */
using UnityEngine;

public class VolcarillaAssTriggerScr : MonoBehaviour
{
	[SerializeField]
	private EnemyHealthPointsScript EnemScr;
	private GameObject Enemt;
	public Vector3 Offset;

	private void Start()
	{
		Enemt = EnemScr.gameObject;
		// With no parent, localPosition below is a world position that follows the enemy directly.
		base.transform.parent = null;
	}

	public void MakeVolcarillaTurnM()
	{
		EnemScr.MakeVolcarillaAssHurtM();
	}

	private void Update()
	{
		if (Enemt == null)
		{
			base.gameObject.SetActive(false);
		}
		else if (!Enemt.GetComponent<DeadEnemyScript>().enabled && !Enemt.GetComponent<NpcConversationScript>().enabled)
		{
			if (Enemt.activeInHierarchy)
			{
				if (EnemScr.InCombat)
				{
					// With Offset (1,0,0) and the enemy at x 5, the collider sits at x 6 when
					// PlayerLeft is true and at x 4 otherwise.
					if (EnemScr.PlayerLeft)
					{
						base.transform.localPosition = Enemt.transform.position + Offset;
					}
					else
					{
						base.transform.localPosition = Enemt.transform.position + new Vector3(0f - Offset.x, Offset.y, Offset.z);
					}
					// The collider is on only during Prepping, Hinting or Tired; it is toggled
					// only when its state differs from the one needed.
					if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Prepping || EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hinting || EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Tired || (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hinting && EnemScr.AttackNumber <= 1))
					{
						if (!GetComponent<Collider>().enabled)
						{
							GetComponent<Collider>().enabled = !GetComponent<Collider>().enabled;
						}
					}
					else if (GetComponent<Collider>().enabled)
					{
						GetComponent<Collider>().enabled = !GetComponent<Collider>().enabled;
					}
				}
			}
			else
			{
				base.gameObject.SetActive(false);
			}
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}
}
