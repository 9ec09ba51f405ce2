/*
 * Throws a pooled rigidbody object when it is enabled, choosing left or right from the player's
 * Explore_Movement flags, and plays a spawn sound. On the first contact with a Floor-tagged
 * collider it plays a landing sound and spawns an optional impact effect. While it touches the
 * floor, its velocity and spin are damped on every contact step. ItemTyper decides whether the
 * object goes back to ObjectPool after LifeTime seconds, on first landing, or never, and OnEnable
 * resets the landing flag and deadline so a reused instance starts fresh.
 */
using UnityEngine;

public class ThrowedItemScr : MonoBehaviour {
	public enum Directions {
		Left,Right
	}

	public enum Typers {
		DisappearsOnTime,DisappearsOnLand,Remains
	}

	/// <summary>
	/// Makes the landing sound, impact effect and land-recycle happen once per throw; OnEnable
	/// clears it.
	/// </summary>
	private bool TouchedDown;

	public AudioClip SpawnSound;
	public AudioClip LandSound;
	public AudioClip DisableSound;
	public float LerpSpeed;
	public float ThrowSpeed;
	public float TorqueModder;
	public Vector2 ThrowVect;
	public float LifeTime;
	/// <summary>
	/// Absolute Time.time at which a DisappearsOnTime item is recycled, set as enable time plus
	/// LifeTime.
	/// </summary>
	float MaxTimeHolder;

	public Component GroundImpactFab;

	public Directions ThrowDirr;
	public Typers ItemTyper;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnCollisionEnter(Collision Detektor) {
		if (Detektor.gameObject.tag == "Floor") {
			if(!TouchedDown) {
				Trackingtong.PlayOneShotOnSecondary(LandSound);
				TouchedDown = true;
				if(GroundImpactFab != null) {
					// The effect is placed at the first contact point of the collision.
					ObjectPool.Spawn(GroundImpactFab,Detektor.contacts[0].point);
				}
				if(ItemTyper == Typers.DisappearsOnLand) {
					RecycleMeM();
				}
			}
		}
	}
	
	void OnCollisionStay(Collision Detektor) {
		if (Detektor.gameObject.tag == "Floor") {
			// Each call removes the fixed fraction LerpSpeed of the current velocity: with 0.2, a
			// speed of 10 becomes 8, then 6.4. A value of 0 never damps and 1 stops the object at
			// once.
			GetComponent<Rigidbody>().velocity = Vector3.Lerp(GetComponent<Rigidbody>().velocity,Vector3.zero,LerpSpeed);
			GetComponent<Rigidbody>().angularVelocity = Vector3.Lerp(GetComponent<Rigidbody>().angularVelocity,Vector3.zero,LerpSpeed);
		}
	}

	void OnEnable() {
		if(GroundImpactFab != null) {
			ObjectPool.CreatePool(GroundImpactFab);
		}
		Explore_Movement Explorer = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
		// Right is the fallback when both flags or neither flag is set.
		if(Explorer.left && !Explorer.right) {
			ThrowDirr = Directions.Left;
		}
		else {
			ThrowDirr = Directions.Right;
		}
		Trackingtong.PlayOneShotOnSecondary(SpawnSound);
		TouchedDown = false;
		MaxTimeHolder = Time.time + LifeTime;
		// Example: ThrowVect (2, 3), ThrowSpeed 5, thrown Left gives the impulse (-10, 15, 0); the
		// torque below spins in the opposite sign to the direction.
		GetComponent<Rigidbody>().AddForce(new Vector3(ThrowVect.x *(ThrowDirr == Directions.Left ? -1 : 1),ThrowVect.y,0) * ThrowSpeed,ForceMode.Impulse);
		GetComponent<Rigidbody>().AddTorque(new Vector3(0.0f,0.0f,(ThrowDirr == Directions.Left ? 1 : -1) * (ThrowSpeed * TorqueModder)),ForceMode.Impulse);

	}

	void Update() {
		if(ItemTyper == Typers.DisappearsOnTime) {
			// The comparison is strict, so even a LifeTime of 0 recycles on a later frame, not in
			// OnEnable.
			if(Time.time > MaxTimeHolder) {
				RecycleMeM();
			}
		}
	}

	void RecycleMeM() {
		Trackingtong.PlayOneShotOnSecondary(DisableSound);
		ObjectPool.Recycle(transform);
	}
}
