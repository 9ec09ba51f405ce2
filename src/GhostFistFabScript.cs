using UnityEngine;

/// <summary>
/// Ghost fist projectile prefab. The enemy that pools it writes itself in as Shooter
/// (EnemyHealthPointsScript, on start and on re-enable).
/// </summary>
public class GhostFistFabScript : MonoBehaviour
{
	public GameObject Shooter;
}
