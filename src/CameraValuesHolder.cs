/*
 * Serializable record pairing an enemy type with camera size, height, player offset, fight camera
 * mode and a combat leave distance.
 */
using UnityEngine;

[System.Serializable]
public class CameraValuesHolder
{
    public EnemyHealthPointsScript.TypesOfEnemies EnemyType;
    public float CameraSizer;
    public float CameraHeighter;
    public Vector3 PlayerOffset;
    public Character_Follow.FightCameraModes FightMode;
    public float CombatLeaveDistance;
}
