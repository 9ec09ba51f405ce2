/*
 * Serializable entry linking an enemy name and boss type to an offset.
 */
using System;
using UnityEngine;

[Serializable]
public class NumberesBossesOffsetsBuilder
{
    public string Enemy;
    public Vector3 Offset;
    public BossHealthPointsScript.TypesOfBosses Type;
}
