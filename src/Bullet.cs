using UnityEngine;

/// <summary>
/// The pooled shot of the Turret sample (MissleBasic.Shoot.cs): flies along its forward axis at
/// speed; on hitting something, or after lifeTime seconds, it spawns explosionPrefab (pooled by
/// Turret) where it is and returns to its own pool.
/// </summary>
public class Bullet : MonoBehaviour
{
	public Component explosionPrefab;
	public float speed = 10f;
	public float lifeTime = 2f;

	float endTime;

	void OnEnable()
	{
		endTime = Time.time + lifeTime;
	}

	void Update()
	{
		transform.position += transform.forward * speed * Time.deltaTime;
		if (Time.time > endTime)
		{
			Explode();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		Explode();
	}

	void Explode()
	{
		explosionPrefab.Spawn(transform.position, transform.rotation);
		this.Recycle();
	}
}
