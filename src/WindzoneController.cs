/*
 * Moves WindMain toward a random target speed every frame. After each random wait between MinTime
 * and MaxTime, it picks a new target and ramp rate. A rising or falling wind sound plays whenever
 * the target changes.
 */
using UnityEngine;
using System.Collections;

public class WindzoneController : ScriptableWindzoneInterface
{
	public float MinSpeed;
	public float MaxSpeed;

	public float MinTime;
	public float MaxTime;

	public float MinShifter;
	public float MaxShifter;

	float CurrSpeed;
	float ShifterSpeed;

	public AudioClip UppingWindSound;
	public AudioClip LowingWindSound;
	float TargetSpeed;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


	// Use this for initialization
	void Start () 
	{
		Init();
		StartCoroutine(WindChangerTimer(Random.Range(MinTime,MaxTime)));
	}
	
	// Update is called once per frame
	void Update () 
	{
		WindSpeedSetterMethod();
	}

	void WindSpeedSetterMethod()
	{
		if (CurrSpeed<TargetSpeed)
		{
			// Each step is TargetSpeed divided by ShifterSpeed. For example, target 10 with
			// ShifterSpeed 50 moves 0.2 per frame.
			CurrSpeed += (TargetSpeed/ShifterSpeed);
		}
		if (CurrSpeed>TargetSpeed)
		{
			CurrSpeed -= (TargetSpeed/ShifterSpeed);
		}
		WindMain = CurrSpeed;

	}
	IEnumerator WindChangerTimer(float WaitTimest)
	{
		float TempSpeed = Random.Range(MinSpeed,MaxSpeed);
		if (TempSpeed>=TargetSpeed)
		{
			Trackingtong.PlayOneShotOnSecondary(UppingWindSound);
		}
		else
		{
			Trackingtong.PlayOneShotOnSecondary(LowingWindSound);
		}
		TargetSpeed = TempSpeed;
		ShifterSpeed = Random.Range(MinShifter,MaxShifter);
		yield return new WaitForSeconds(WaitTimest);
		StartCoroutine(WindChangerTimer(Random.Range(MinTime,MaxTime)));
	}

}
