using UnityEngine;

/// <summary>
/// The sack boss's ShotsAnchor: a ring of MrProjectileScr children. MrStitchesSackFigthScr sets
/// AttackMode and turns it on; every projectile comes back at its start spot, moving in and out for
/// Movers and MoverRotters, and the ring spins at RottSpeed for Rotters and MoverRotters. Set to
/// Shrinking, the projectiles shrink away and the anchor turns itself off once none is left, which
/// the boss waits for. Projectiles that finish shrinking spawn BreakParts through SpawnBreakPartsM.
/// </summary>
public class StitchesShootingSphereSCr : MonoBehaviour
{
	public enum Staters { Shooting, Shrinking }
	public Staters CurrState;

	public enum AttackModes { Wallers, Movers, Rotters, MoverRotters }
	public AttackModes AttackMode;

	public float RottSpeed;
	public Component BreakParts;

	MrProjectileScr[] Projectiles;
	Vector3[] StartPoosers;

	void Awake()
	{
		Projectiles = GetComponentsInChildren<MrProjectileScr>(true);
		StartPoosers = new Vector3[Projectiles.Length];
		for (int i = 0; i < Projectiles.Length; i++)
		{
			StartPoosers[i] = Projectiles[i].transform.localPosition;
		}
		ObjectPool.CreatePool(BreakParts);
	}

	void OnEnable()
	{
		for (int i = 0; i < Projectiles.Length; i++)
		{
			Projectiles[i].transform.localPosition = StartPoosers[i];
			if (AttackMode == AttackModes.Movers || AttackMode == AttackModes.MoverRotters)
			{
				Projectiles[i].ProjectileType = MrProjectileScr.ProjectileTypes.Mover;
			}
			else
			{
				Projectiles[i].ProjectileType = MrProjectileScr.ProjectileTypes.Static;
			}
			Projectiles[i].gameObject.SetActive(true);
		}
		CurrState = Staters.Shooting;
	}

	void Update()
	{
		switch (CurrState)
		{
			case Staters.Shooting:
				if (AttackMode == AttackModes.Rotters || AttackMode == AttackModes.MoverRotters)
				{
					transform.Rotate(Vector3.forward * RottSpeed * Time.deltaTime);
				}
				break;
			case Staters.Shrinking:
				ShrinkingM();
				break;
		}
	}

	void ShrinkingM()
	{
		bool AnyLeft = false;
		for (int i = 0; i < Projectiles.Length; i++)
		{
			if (Projectiles[i].gameObject.activeInHierarchy)
			{
				AnyLeft = true;
				if (Projectiles[i].CurrState != MrProjectileScr.Staters.Shrinking)
				{
					Projectiles[i].Hitted = true;
					Projectiles[i].CurrState = MrProjectileScr.Staters.Shrinking;
				}
			}
		}
		if (!AnyLeft)
		{
			gameObject.SetActive(false);
		}
	}

	public void SpawnBreakPartsM(Vector3 Pooser)
	{
		ObjectPool.Spawn(BreakParts, Pooser);
	}
}
