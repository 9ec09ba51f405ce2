using UnityEngine;

/// <summary>
/// One of the sack boss's two zig-zag anchors, holding MrProjectileScr children. The boss aims it
/// (its z rotation) and turns it on; it goes back to its start spot and flies along its own right
/// at Speed, mirroring its angle every ZigTime seconds, for FlyTime seconds. Then, or when
/// MakeRecedeM is called, its projectiles shrink away, and it is Done once none of them is left.
/// </summary>
public class StitchesZigZagAnchorScr : MonoBehaviour
{
	public enum Staters { Flying, Receding, Done }
	public Staters CurrState;

	public float Speed;
	public float ZigTime;
	public float FlyTime;

	Vector3 StartPooser;
	float EndTime;
	float NextZigTime;
	MrProjectileScr[] Projectiles;

	void Awake()
	{
		StartPooser = transform.localPosition;
		Projectiles = GetComponentsInChildren<MrProjectileScr>(true);
	}

	void OnEnable()
	{
		transform.localPosition = StartPooser;
		for (int i = 0; i < Projectiles.Length; i++)
		{
			Projectiles[i].gameObject.SetActive(true);
		}
		EndTime = Time.time + FlyTime;
		NextZigTime = Time.time + ZigTime;
		CurrState = Staters.Flying;
	}

	void Update()
	{
		switch (CurrState)
		{
			case Staters.Flying:
				if (Time.time > NextZigTime)
				{
					// Mirroring the angle over the horizontal turns the climb into a dive and back.
					transform.rotation = Quaternion.Euler(0, 0, -transform.rotation.eulerAngles.z);
					NextZigTime = Time.time + ZigTime;
				}
				transform.Translate(transform.right * Speed * Time.deltaTime, Space.World);
				if (Time.time > EndTime)
				{
					MakeRecedeM();
				}
				DoneCheckM();
				break;
			case Staters.Receding:
				DoneCheckM();
				break;
			case Staters.Done:
				break;
		}
	}

	void DoneCheckM()
	{
		for (int i = 0; i < Projectiles.Length; i++)
		{
			if (Projectiles[i].gameObject.activeInHierarchy)
			{
				return;
			}
		}
		CurrState = Staters.Done;
	}

	public void MakeRecedeM()
	{
		for (int i = 0; i < Projectiles.Length; i++)
		{
			if (Projectiles[i].gameObject.activeInHierarchy)
			{
				Projectiles[i].Hitted = true;
				Projectiles[i].CurrState = MrProjectileScr.Staters.Shrinking;
			}
		}
		CurrState = Staters.Receding;
	}
}
