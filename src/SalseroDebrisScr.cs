/*
 * Runs falling debris dropped on the player. On enable it spins randomly and rises, and after a
 * random delay it jumps to a point above the player's x and falls. FixedUpdate forces the velocity
 * chosen for each phase. On touching the player it deals damage and tosses them away from the
 * debris. On touching floor-like colliders it spawns particles and rolls once for a life drop, and
 * on reaching a lava pit it splashes and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SalseroDebrisScr : MonoBehaviour {
    public enum DebrisStates {Idle, Rising, Falling}

    [SerializeField]
    private GameObject[] Dusters;

    public int Damage;

    /// <summary>
    /// Set on the first floor contact, so the life-drop roll happens at most once per enable.
    /// </summary>
    private bool Lifert = false;

    private RaycastHit Hitts;
    public LayerMask LineDetekMask;

    /// <summary>
    /// Tuning values are read by index: 0 and 1 bound the rise time, 2 is the vertical speed and
    /// horizontal scale, 3 is the spread around the player, 4 is the drift factor, 5 goes to
    /// PlayerDamageAndToss, 6 is the probe length, and 7 is the life-drop chance.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public DebrisStates CurrState;
   
    private Vector3 VelVect;

	void OnTriggerEnter (Collider Detektor) {

        if (Detektor.gameObject.tag == "Player")
        {

           SalserissimoManagerScr ManagerScr = GameObject.Find("Salserissimo Manager").GetComponent<SalserissimoManagerScr>();

            if (Detektor.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Climbing)
            {
                Detektor.GetComponent<Explore_Movement>().GroundJumpingPressMethod3();
            }

            // The toss points away from the debris: a player at or right of it goes toward +x,
            // otherwise toward -x, each with a small upward part.
            if (Detektor.gameObject.transform.position.x >= transform.position.x)
            {
                ManagerScr.PlayerDamageAndToss(Damage, new Vector3(1, 0.2f, 0), Values[5].ParamValue);
            }
            else
            {
                ManagerScr.PlayerDamageAndToss(Damage, new Vector3(-1, 0.2f, 0), Values[5].ParamValue);
            }

            ManagerScr.SpawnDebrisParticlesM(transform.position);
        }
        else if (Detektor.GetComponent<Collider>().tag == "Floor" || Detektor.GetComponent<Collider>().tag == "Platform" || Detektor.GetComponent<Collider>().tag == "BackPlane" || Detektor.GetComponent<Collider>().tag == "BackPlatform")
        {
            // Floor-like colliders that carry a DropSwitchScr are ignored.
            if (Detektor.GetComponent<DropSwitchScr>() == false)
            {
                SalserissimoManagerScr ManagerScr = GameObject.Find("Salserissimo Manager").GetComponent<SalserissimoManagerScr>();
                ManagerScr.SpawnDebrisParticlesM(transform.position);

                if (!Lifert)
                {
                   // Values[7] works as a percentage: 25 gives 2500 out of 10000, a 25% chance.
                   if (Random.Range(0f, 10000f) < Values[7].ParamValue * 100)
                    {
                        ManagerScr.SpawnLifeDrop(transform.position);
                    }

                    Lifert = true;
                }
            }
        }
        else if (Detektor.gameObject.GetComponent<LavaboardingPitfallScr>())
        {
            Detektor.gameObject.GetComponent<LavaboardingPitfallScr>().SpawnSplashPartsM(new Vector3(transform.position.x, Detektor.gameObject.GetComponent<Collider>().bounds.min.y, Detektor.gameObject.transform.position.z + 0.01f));
            Destroy(gameObject);
        }
    }

    void OnEnable () {

        Lifert = false;

        foreach (GameObject i in Dusters)
        {
            // Detaching the dust effects leaves them at the start point instead of letting them
            // travel with the debris.
            i.transform.parent = null;
            i.GetComponent<tk2dSpriteAnimator>().Play();
        }

        transform.rotation = Quaternion.Euler(0, 0, Random.Range(0f, 360f));

        // Rising velocity: y is Values[2] and x is a random factor within ±Values[4] times
        // Values[2]. For example, 4 and 0.5 give x in [-2, 2] and y = 4.
        VelVect = new Vector3(Random.Range(-Values[4].ParamValue, Values[4].ParamValue) * Values[2].ParamValue, Values[2].ParamValue, 0);

        CurrState = DebrisStates.Rising;

        StartCoroutine(RiserWaiterR(Random.Range(Values[0].ParamValue, Values[1].ParamValue)));
    }

    /// <summary>
    /// The velocity is overwritten every physics step, so only VelVect decides the path, not
    /// gravity or collisions.
    /// </summary>
    void FixedUpdate()
    {
        GetComponent<Rigidbody>().velocity = VelVect;
    }
	
	// Update is called once per frame
	void Update () {

        // Only falling debris is destroyed below y 0; rising debris can pass below it.
        if (transform.position.y < 0 && CurrState == DebrisStates.Falling)
        {
            Destroy(gameObject);
        }
        else
        {
           
            // Probes downward Values[6] units from the bottom centre of the collider. A lava pit
            // within that range gets a splash at the hit point before the debris touches it.
            Vector3 LowestPoint = new Vector3(GetComponent<Collider>().bounds.center.x, GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.center.z);

            if (Physics.Linecast(LowestPoint, LowestPoint + Vector3.down * Values[6].ParamValue, out Hitts, LineDetekMask.value))
            {
               
                if (Hitts.collider.gameObject.GetComponent<LavaboardingPitfallScr>())
                {
                    Hitts.collider.gameObject.GetComponent<LavaboardingPitfallScr>().SpawnSplashPartsM(Hitts.point);
                    Destroy(gameObject);
                }
            }
        }
       
	}

    void UberM()
    {
    
        switch (CurrState)
        {
            case DebrisStates.Idle:
                    
                break;

            case DebrisStates.Rising:

     
                break;
            case DebrisStates.Falling:
                break;
        }
    }

    
	
   IEnumerator RiserWaiterR(float Waiter)
    {
        yield return new WaitForSeconds(Waiter);

        GameObject PlayerS = GameObject.FindGameObjectWithTag("Player");       

        // Moves to the player's x plus a random offset within ±Values[3], keeping the height
        // reached while rising and a fixed z.
        transform.position = new Vector3(PlayerS.transform.position.x + Random.Range(-Values[3].ParamValue, Values[3].ParamValue), transform.position.y, -0.092f);

        GetComponent<Collider>().enabled = true;

        // Falls at the same vertical speed with a new random drift.
        VelVect = new Vector3(Random.Range(-Values[4].ParamValue, Values[4].ParamValue) * Values[2].ParamValue, -Values[2].ParamValue, 0);
        CurrState = DebrisStates.Falling;
    }
}
