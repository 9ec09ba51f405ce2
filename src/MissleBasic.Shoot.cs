/*
 * Aims at the mouse and fires pooled bullets on left click; Start must pool both the bullet and
 * its explosion prefab first.
 */
using UnityEngine;

public class Turret : MonoBehaviour
{
	public Bullet bulletPrefab;
	public Transform gun;

	void Start ()
	{
		bulletPrefab.CreatePool ();
		bulletPrefab.explosionPrefab.CreatePool ();
	}

	void Update ()
	{
		// Horizontal plane through the turret, so the aim point stays at turret height.
		Plane playerPlane = new Plane (Vector3.up, transform.position);
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		float hitdist = 0.0f;

		if (playerPlane.Raycast (ray, out hitdist)) 
		{
			Vector3 targetPoint = ray.GetPoint (hitdist);
			Quaternion targetRotation = Quaternion.LookRotation (targetPoint - transform.position);
			// Moves a fraction of 10 times the frame time toward the target each frame, so turning
			// eases rather than snaps.
			transform.rotation = Quaternion.Lerp (transform.rotation, targetRotation, 10f * Time.deltaTime);

			if (Input.GetMouseButtonDown (0)) 
			{
				bulletPrefab.Spawn(gun.position,gun.rotation);

			}
		}
	}
}
