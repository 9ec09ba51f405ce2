using UnityEngine;

/// <summary>
/// Marks an enemy's bonus values. DeadEnemyScript and EnemyHealthPointsScript only fetch it with
/// GetComponent; no member of it is read.
/// </summary>
public class BonusValues : MonoBehaviour {
}
