using UnityEngine;

/// <summary>
/// Pooled slash that flies straight left or right at Speed. On the player it does Damage and pushes
/// along PushVector with PushForce, then returns to the pool; it also returns after LifeTime
/// seconds. GrayKidFightScript writes the direction, push, damage and speed on the prefab.
/// </summary>
public class HorizontalProjectile : MonoBehaviour
{
	public enum Directions { Left, Right }
	public Directions Directon;

	public Vector3 PushVector;
	public float PushForce;
	public float Speed;
	public int Damage;
	public float LifeTime;
	float DeathTime;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnEnable()
	{
		DeathTime = Time.time + LifeTime;
	}

	void Update()
	{
		if (Directon == Directions.Right)
		{
			transform.Translate(Vector3.right * Speed * Time.deltaTime, Space.World);
		}
		else
		{
			transform.Translate(Vector3.left * Speed * Time.deltaTime, Space.World);
		}
		if (Time.time > DeathTime)
		{
			ObjectPool.Recycle(this);
		}
	}

	void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			Trackingtong.PlayerDamageAndToss(Detektor.gameObject, Damage, PushVector, PushForce);
			ObjectPool.Recycle(this);
		}
	}
}
