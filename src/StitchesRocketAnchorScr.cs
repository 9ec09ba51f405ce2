using UnityEngine;

/// <summary>
/// The sack boss's RocketAnchor, holding MrProjectileScr children. Turned on, it goes back to its
/// start spot and flies at Speed toward where the player stood, for FlyTime seconds; then, or when
/// MakeRecedeM is called, its projectiles shrink away. It is Done once none of them is left (a hit
/// on the player shrinks them all), which MrStitchesSackFigthScr waits for before turning it off.
/// </summary>
public class StitchesRocketAnchorScr : MonoBehaviour
{
	public enum Staters { Flying, Receding, Done }
	public Staters CurrState;

	public float Speed;
	public float FlyTime;

	Vector3 StartPooser;
	Vector3 FlyVector;
	float EndTime;
	MrProjectileScr[] Projectiles;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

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
		Vector3 Target = Trackingtong.PlayerFindingMethod3().transform.position;
		FlyVector = new Vector3(Target.x - transform.position.x, Target.y - transform.position.y, 0).normalized;
		EndTime = Time.time + FlyTime;
		CurrState = Staters.Flying;
	}

	void Update()
	{
		switch (CurrState)
		{
			case Staters.Flying:
				transform.Translate(FlyVector * Speed * Time.deltaTime, Space.World);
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
