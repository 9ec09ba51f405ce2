/*
 * Serializable camera settings for one boss type: size, height, player offset and fight mode.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraValuesHolder2
{
	public BossHealthPointsScript.TypesOfBosses BossType;

	public float CameraSizer;

	public float CameraHeighter;

	public Vector3 PlayerOffset;

	public Character_Follow.FightCameraModes FightMode;
}
