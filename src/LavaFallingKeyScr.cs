/*
 * Drives a pooled falling pickup that drops until a platform is under it, snaps on top, and then
 * copies that platform's horizontal velocity so it rides along. Touching a ForestLeaves trigger
 * makes it splash, play its sounds and return to the pool. Landing is detected in three ways:
 * physics collisions, short downward casts in SpeedCopyM, and a LateUpdate scan in PlatCheckerM
 * that catches the key after it has already passed below the nearest platform. Falter holds the
 * ridden platform and is cleared when the key drops below it or leaves a platform collision.
 */
using UnityEngine;
using System.Collections.Generic;

public class LavaFallingKeyScr : MonoBehaviour {

	public GameObject Falter;
	public GameObject FallPlat;
	public float FallingDetectRayDistance;
	public float FallingDetectPlatformDistance;
    public AudioClip SpawnSound;
    public AudioClip LandingSound;
    public AudioClip SplashingSound;
    public AudioClip WrongSound;
    /// <summary>
    /// Set by any cast-based landing and cleared only in OnEnable. After the first landing,
    /// SpeedCopyM skips the raycast check and the horizontal zeroing until the object is enabled
    /// again.
    /// </summary>
    private bool CastedHit;
    private RaycastHit Hitters;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnCollisionEnter(Collision Detektor)
	{
		if(Detektor.gameObject.tag == "Platform" && Falter == null)
		{
			Falter = Detektor.gameObject;
            Trackingtong.PlayOneShotOnSecondary(LandingSound);
		}
	}

	void OnCollisionExit(Collision Detektor)
	{
		if(Detektor.gameObject.tag == "Platform" && Falter != null)
		{
            Falter = null;
		}
	}

    void OnTriggerEnter(Collider Detektor)
    {
        if(Detektor.gameObject.tag == "ForestLeaves")
        {
            Trackingtong.SpawnSalsaSplashFab(transform.position);
            Trackingtong.PlayOneShotOnSecondary(SplashingSound);
            Trackingtong.PlayOneShotOnSecondary(WrongSound);

            ObjectPool.Recycle(transform);
        }
    }

	void OnEnable()
	{
        // This writes a global physics setting. Every enable sets 7 and every disable sets 6, so
        // disabling one key resets it to 6 even while other keys are still active.
        if(Physics.defaultSolverIterations != 7)
        {
            Physics.defaultSolverIterations = 7;
        }

        CastedHit = false;
        Trackingtong.PlayOneShotOnSecondary(SpawnSound);
        GetComponent<Rigidbody>().velocity = Vector3.zero;

		Falter = null;
	}
    void OnDisable()
    {
        if (Physics.defaultSolverIterations != 6)
        {
            Physics.defaultSolverIterations = 6;
        }
    }

	void Update()
	{
		SpeedCopyM();
		FalterEraserM();
	}
	void FixedUpdate()
	{
	    SpeedCopyM();
		FalterEraserM();
	}

	void LateUpdate()
	{
		if(Falter == null)
		{
			PlatCheckerM();
		}
	}

	void FalterEraserM()
	{
		if(Falter != null)
		{
			if(transform.position.y < Falter.transform.position.y)
			{
				Falter = null;
			}
		}
	}

	void SpeedCopyM()
	{
		if(Falter != null)
		{
			if(Physics.Linecast(transform.position, transform.position + Vector3.down*3, out Hitters))
			{
				FallPlat = null;

				if(Hitters.collider.gameObject == Falter)
				{
					// Rides the platform by taking its x velocity and zeroing y and z; a platform
					// moving at (2, -1, 0) gives the key (2, 0, 0).
					GetComponent<Rigidbody>().velocity = new Vector3(Falter.GetComponent<Rigidbody>().velocity.x, 0, 0);
				}
				else
				{
                    GetComponent <Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
				}
			}
		}
		else
		{
			// Landing: on a Platform hit within FallingDetectRayDistance, the key stops, its y is
			// set to the platform's y plus FallingDetectPlatformDistance, the platform becomes
			// Falter and the landing clip plays.
			if(Physics.Linecast(transform.position, transform.position + Vector3.down*FallingDetectRayDistance, out Hitters) && Hitters.collider.gameObject.tag == "Platform" && Falter == null)
			{
                FallPlat = null;
				GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
				transform.position = new Vector3(transform.position.x, Hitters.collider.gameObject.transform.position.y + FallingDetectPlatformDistance, transform.position.z);

				Falter = Hitters.collider.gameObject;
                Trackingtong.PlayOneShotOnSecondary(LandingSound);

				CastedHit = true;
            }

			if(Physics.Raycast(transform.position, Vector3.down, out Hitters, FallingDetectRayDistance)
           && !CastedHit && Hitters.collider.gameObject.tag == "Platform" && Falter == null)
			{
                FallPlat = null;
				GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
				transform.position = new Vector3(transform.position.x, Hitters.collider.gameObject.transform.position.y + FallingDetectPlatformDistance, transform.position.z);

				Falter = Hitters.collider.gameObject;
                Trackingtong.PlayOneShotOnSecondary(LandingSound);

				CastedHit = true;
			}

            // Until the first cast landing, the key falls straight down with its horizontal
            // velocity removed.
            if (!CastedHit)
            {
                GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
            }
            else if (!Physics.Raycast(transform.position, Vector3.down, out Hitters, FallingDetectRayDistance))
			{
				CastedHit = true;
			}
		}
	} 

	void PlatCheckerM()
	{
		GameObject[] PlatsInScene = GameObject.FindGameObjectsWithTag("Platform");

		if(PlatsInScene.Length > 0)
		{
			List<GameObject> WithXPosition = new List<GameObject>();

			for(int i = 0; i < PlatsInScene.Length; i++)
			{
				// Candidates must lie within 0.2 of the key in x and below it in y; with the key
				// at x = 5, a platform at 5.15 qualifies and one at 5.25 does not.
				if(PlatsInScene[i].transform.position.x >= transform.position.x - 0.2f 
				&& PlatsInScene[i].transform.position.x <= transform.position.x + 0.2f)
				{
					if(PlatsInScene[i].transform.position.y < transform.position.y)
					{
						WithXPosition.Add(PlatsInScene[i]);
					}
				}
			}

			if(WithXPosition.Count > 0)
			{
				// Picks the nearest candidate by full 3D distance and ignores any 1000 or more
				// units away; FallPlat keeps its last value when no candidate qualifies.
				float ClosestDistance = 1000;
				for(int i = 0; i < WithXPosition.Count; i++)
				{
					if(Vector3.Distance(transform.position, WithXPosition[i].transform.position) < ClosestDistance)
					{
						FallPlat = WithXPosition[i];
						ClosestDistance = Vector3.Distance(transform.position, WithXPosition[i].transform.position);
					}
				}
			}
		}

		if(FallPlat != null)
		{
			// The key has already dropped below FallPlat without landing, so it is pulled back up
			// on top and treated as landed.
			if(transform.position.y < FallPlat.transform.position.y)
			{
				GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
				transform.position = new Vector3(transform.position.x, FallPlat.transform.position.y + FallingDetectPlatformDistance, transform.position.z);
				
				Falter = FallPlat;
                Trackingtong.PlayOneShotOnSecondary(LandingSound);

				CastedHit = true;
			}
		}
	}
}
