/*
 * Drives a pooled, rolling projectile that bounces off surfaces a random number of times, hurts
 * the player on contact or with a blast, and returns itself to the pool when its explosion
 * animation ends. OnEnable resets each activation with a random spin, an even chance of Normal or
 * Burning, a fresh bounce budget and the Bouncing over-state. While Bouncing, Update spins the
 * ball with its horizontal speed, toggles Normal and Burning on a random timer and watches for
 * contact that lasts too long. Collision callbacks spend the bounce budget through BounceM or
 * AllBounceM and call ExplodeMeM when it runs out or the player is hit. ExplodeMeM switches to
 * Exploding, after which Update only waits for the animation to finish.
 */
using UnityEngine;

public class PicaMeatBallScr : MonoBehaviour
{
    public enum Staters { Normal, Burning}
    public enum OverStaters { Bouncing, Exploding}
    public enum MoveTyper { JustRigidbody, RigidbodyAndBounce, RigidbodyAndAllBouncer, RigidbodyAndBounceNoUp}
    public enum Directions { GoToLeft, GoToRight, Null, Right2, Left2}
    public enum CollStates { Free, Touching}

    public string NormalAnim;
    public string BurningAnim;
    public string ExplosionAnim;
    public int NormalDamage;
    public int BurningDamage;
    /// <summary>
    /// Chance value passed along with the Burnt status when a Burning ball hits the player
    /// directly.
    /// </summary>
    public int StatusChance;
    public float PushForce;
    public int ExplosionDamage;
    public float ExplosionRadius;
    public float ExplosionForce;
    public float ExplosionUpForce;
    /// <summary>
    /// Set once the player has been damaged during this activation, by direct hit or by blast, so
    /// ExplodeMeM skips its area damage; OnEnable clears it.
    /// </summary>
    public bool DamagePloded = false;
    public int MinBounces;
    public int MaxBounces;
    /// <summary>
    /// Remaining bounces. Collisions bounce while it is zero or more, so a budget of N gives N+1
    /// bounces before the next counted collision explodes the ball.
    /// </summary>
    int BouncesLeft;
    /// <summary>
    /// Only Left2 and Right2 change bounce behaviour; the other values leave horizontal speed as it
    /// was reflected.
    /// </summary>
    public Directions Direction = Directions.Null;

    //bounce detection enumz
    public float StuckTime;
    /// <summary>
    /// Deadline for the current contact: if the ball is still touching a surface after this time,
    /// StuckDetectM explodes it.
    /// </summary>
    float MaxTimeHolder;
    public AudioClip BounceSound;
    public AudioClip ExplosionSound;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //pica meat ball changing animation holders
    public float MinWaitTime;
    public float MaxWaitTime;
    public bool UsesUpForce;
    public float AdditUpForce;
    public float MinSpeedX;
    public ParticleSystem Particler;
    /// <summary>
    /// Time at which StateSwitcherM next flips between Normal and Burning.
    /// </summary>
    float TargetSwitchTime;
    public OverStaters OverState = OverStaters.Bouncing;
    public Staters CurrState = Staters.Normal;
    public MoveTyper MoveType;
    public CollStates CurrCollState = CollStates.Free;

    //other stuff
    tk2dSpriteAnimator Minator;
    [SerializeField]
    Collider BallColl;

	/// <summary>
	/// Decides for each collision whether to bounce or explode. In the all-bouncer mode every
	/// collider counts as a bounce surface. In the other modes only the Floor, Platform, BackPlane
	/// and BackPlatform tags bounce. Example: with BouncesLeft 1 the ball bounces on the first hit
	/// (to 0), bounces again (to -1) and explodes on the third.
	/// </summary>
	void OnCollisionEnter(Collision Detektor)
    {
        if (BallColl != null)
        {
            if (MoveType == MoveTyper.RigidbodyAndAllBouncer)
            {
                if (BouncesLeft >= 0)
                {
                    BouncesLeft--;
                    AllBounceM(Detektor.gameObject, Detektor);
                }
                else
                {
                    ExplodeMeM();
                }
                // This check runs after the bounce branch, so a player hit in this mode both
                // bounces the ball and explodes it.
                if (Detektor.collider.tag == "Player")
                {
                    ExplodeMeM();
                }
            }
            else if (Detektor.collider.tag == "Floor" || Detektor.collider.tag == "Platform" || Detektor.collider.tag == "BackPlane" || Detektor.collider.tag == "BackPlatform")
            {
                if (BouncesLeft >= 0)
                {
                    BouncesLeft--;
                    BounceM(Detektor.gameObject, Detektor);
                }
                else
                {
                    ExplodeMeM();
                }
            }
            else if (Detektor.collider.tag == "Player")
            {
                ExplodeMeM();
            }
        }
    }

    /// <summary>
    /// Starts the stuck timer at each bounce: the ball must leave contact within StuckTime seconds
    /// or StuckDetectM explodes it.
    /// </summary>
    void BounceCollDetectM()
    {
        MaxTimeHolder = Time.time + StuckTime;
        CurrCollState = CollStates.Touching;
    }

    /// <summary>
    /// Clearing Touching here is what stops the stuck timer. Outside the all-bouncer mode only the
    /// same four surface tags clear it.
    /// </summary>
    void OnCollisionExit(Collision Detektor)
    {
        if (BallColl != null)
        {
            if(MoveType == MoveTyper.RigidbodyAndAllBouncer)
            {
                CurrCollState = CollStates.Free;
            }
            else if (Detektor.collider.tag == "Floor" || Detektor.collider.tag == "Platform" || Detektor.collider.tag == "BackPlane" || Detektor.collider.tag == "BackPlatform")
            {
                CurrCollState = CollStates.Free;
            }
        }
    }

    /// <summary>
    /// Freezes the body and resets rotation so the explosion animation plays upright in place. It
    /// then deals area damage unless the player was already hurt this activation. Setting Exploding
    /// hands Update over to ExplodingM, which recycles the object once the animation completes.
    /// </summary>
    void ExplodeMeM()
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        transform.rotation = Quaternion.Euler(Vector3.zero);
        CurrState = Staters.Normal;
        Minator.Play(ExplosionAnim);
        Particler.Stop();

        if (!DamagePloded)
        {
            // Only the first Player-tagged collider found in the radius is damaged; the loop stops
            // there.
            Collider[] HitColls = Physics.OverlapSphere(transform.position, ExplosionRadius);
            if (HitColls.Length > 0)
            {
                for (int i = 0; i < HitColls.Length; i++)
                {
                    if (HitColls[i].gameObject.tag == "Player")
                    {
                        Trackingtong.PlayerDamageAndExplosionToss(transform.position, HitColls[i].gameObject, ExplosionDamage, ExplosionForce, ExplosionRadius);
                        break;
                    }
                }
            }
            // Set even when no player was in range, so a later ExplodeMeM call during the same
            // activation does no area damage.
            DamagePloded = true;
        }
        Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), ExplosionSound);
        OverState = OverStaters.Exploding;
    }

    /// <summary>
    /// Bounce used by the all-bouncer mode. Vector3.Reflect mirrors velocity about the first
    /// contact normal: (3, -5, 0) off a floor normal (0, 1, 0) becomes (3, 5, 0). Whenever velocity
    /// is rebuilt, z is set to 0, which keeps the ball in its plane.
    /// </summary>
    void AllBounceM(GameObject Detektor, Collision Sektor)
    {
        BounceCollDetectM();
        GetComponent<Rigidbody>().velocity = Vector3.Reflect(GetComponent<Rigidbody>().velocity, Sektor.contacts[0].normal);
        // An instance with this exact name never leaves a bounce heading downward: a negative y
        // after reflection is flipped to positive.
        if(transform.name == "Pica Meat Ball 4(Clone)")
        {
            if(GetComponent<Rigidbody>().velocity.y < 0f)
            {
                GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, -GetComponent<Rigidbody>().velocity.y, 0f);
            }
        }
        // Adds AdditUpForce to vertical speed after every bounce, so y 5 with AdditUpForce 2
        // becomes 7.
        if (UsesUpForce)
        {
            GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, AdditUpForce + GetComponent<Rigidbody>().velocity.y, 0f);
        }
        switch (Direction)
        {
            case Directions.Left2:
                // A 0.4-unit linecast toward the travel side finds a wall close ahead. On a hit
                // the ball is sent the other way at MinSpeedX and its Direction flips.
                if (Physics.Linecast(transform.position, transform.position + (Vector3.left * 0.4f)))
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(MinSpeedX, GetComponent<Rigidbody>().velocity.y, 0f);
                    Direction = Directions.Right2;
                }
                else
                if (GetComponent<Rigidbody>().velocity.x > -MinSpeedX)
                {
                    // With no wall ahead, horizontal speed is kept at MinSpeedX or faster in the
                    // travel direction. With MinSpeedX 2, x -0.5 becomes -2, while x -4 is kept.
                    GetComponent<Rigidbody>().velocity = new Vector3(-MinSpeedX, GetComponent<Rigidbody>().velocity.y, 0f);
                }
                break;
            case Directions.Right2:
                if (Physics.Linecast(transform.position, transform.position + (Vector3.right * 0.4f)))
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(-MinSpeedX, GetComponent<Rigidbody>().velocity.y, 0f);
                    Direction = Directions.Left2;
                }
                else
                if (GetComponent<Rigidbody>().velocity.x < MinSpeedX)
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(MinSpeedX, GetComponent<Rigidbody>().velocity.y, 0f);
                }
                break;
        }
        Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), BounceSound);
    }

    /// <summary>
    /// Bounce for the surface-tag modes. RigidbodyAndBounce and RigidbodyAndBounceNoUp run the same
    /// steps here: reflect, the upward flip for the named instance, optional extra up speed, a
    /// minimum horizontal speed for Left2 and Right2 without the wall check, and pressing a
    /// LocalLavaSingleSwitchScr on the surface hit. For JustRigidbody only the bounce sound plays,
    /// even though the caller has already spent a bounce.
    /// </summary>
    void BounceM(GameObject Detektor, Collision Sektor)
    {
        switch (MoveType)
        {
            case MoveTyper.RigidbodyAndBounce:
                BounceCollDetectM();
                GetComponent<Rigidbody>().velocity = Vector3.Reflect(GetComponent<Rigidbody>().velocity, Sektor.contacts[0].normal);
                if (transform.name == "Pica Meat Ball 4(Clone)")
                {
                    if (GetComponent<Rigidbody>().velocity.y < 0f)
                    {
                        GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, -GetComponent<Rigidbody>().velocity.y, 0f);
                    }
                }
                if (UsesUpForce)
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, AdditUpForce + GetComponent<Rigidbody>().velocity.y, 0f);
                }
                switch (Direction)
                {
                    case Directions.Left2:
                        if (GetComponent<Rigidbody>().velocity.x > -MinSpeedX)
                        {
                            GetComponent<Rigidbody>().velocity = new Vector3(-MinSpeedX, GetComponent<Rigidbody>().velocity.y, 0f);
                        }
                        break;
                    case Directions.Right2:
                        if (GetComponent<Rigidbody>().velocity.x < MinSpeedX)
                        {
                            GetComponent<Rigidbody>().velocity = new Vector3(MinSpeedX, GetComponent<Rigidbody>().velocity.y, 0f);
                        }
                        break;
                }
                // The struck object, not the ball, is checked for the switch component.
                if(Detektor.GetComponent<LocalLavaSingleSwitchScr>())
                {
                    Detektor.GetComponent<LocalLavaSingleSwitchScr>().PressM();
                }
                break;
            case MoveTyper.RigidbodyAndBounceNoUp:
                BounceCollDetectM();
                GetComponent<Rigidbody>().velocity = Vector3.Reflect(GetComponent<Rigidbody>().velocity, Sektor.contacts[0].normal);
                if (transform.name == "Pica Meat Ball 4(Clone)")
                {
                    if (GetComponent<Rigidbody>().velocity.y < 0f)
                    {
                        GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, -GetComponent<Rigidbody>().velocity.y, 0f);
                    }
                }
                if (UsesUpForce)
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, AdditUpForce + GetComponent<Rigidbody>().velocity.y, 0f);
                }
                switch (Direction)
                {
                    case Directions.Left2:
                        if (GetComponent<Rigidbody>().velocity.x > -MinSpeedX)
                        {
                            GetComponent<Rigidbody>().velocity = new Vector3(-MinSpeedX, GetComponent<Rigidbody>().velocity.y, 0f);
                        }
                        break;
                    case Directions.Right2:
                        if (GetComponent<Rigidbody>().velocity.x < MinSpeedX)
                        {
                            GetComponent<Rigidbody>().velocity = new Vector3(MinSpeedX, GetComponent<Rigidbody>().velocity.y, 0f);
                        }
                        break;
                }
                if (Detektor.GetComponent<LocalLavaSingleSwitchScr>())
                {
                    Detektor.GetComponent<LocalLavaSingleSwitchScr>().PressM();
                }
                break;
        }
        Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), BounceSound);
    }

    /// <summary>
    /// Water makes a splash at the bottom of the ball's collider and recycles the ball at once,
    /// with no explosion. A player trigger counts only while the player's Over_State is Exploring.
    /// </summary>
    void OnTriggerEnter(Collider Detektor)
    {
        if(Detektor.gameObject.tag == "Water")
        {
            Trackingtong.SpawnSalsaSplashFab(new Vector3(transform.position.x, GetComponent<Collider>().bounds.min.y, transform.position.z));
            ObjectPool.Recycle<Transform>(transform);
        }
        else if (Detektor.gameObject.tag == "Player")
        {
            if(Detektor.gameObject.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring)
            {
                // Set before ExplodeMeM so the direct-hit damage below takes the place of the
                // blast damage instead of adding to it.
                DamagePloded = true;
                switch (CurrState)
                {
                    case Staters.Normal:
                        // The push direction is the unit vector from the ball to the player, so
                        // the player is knocked away from the ball.
                        Trackingtong.PlayerDamageAndToss(Detektor.gameObject, NormalDamage, (Detektor.gameObject.transform.position - transform.position).normalized, PushForce);
                        break;
                    case Staters.Burning:
                        // Burning hits use their own damage value and also pass the Burnt status
                        // with StatusChance.
                        Trackingtong.PlayerDamageAndToss(Detektor.gameObject, BurningDamage, (Detektor.gameObject.transform.position - transform.position).normalized, PushForce, PlayerHeatlhScript.Statuses.Burnt, StatusChance);
                        break;
                }
                ExplodeMeM();
            }
        }
        else if (Detektor.GetComponent<Collider>().tag == "Floor" || Detektor.GetComponent<Collider>().tag == "Platform" || Detektor.GetComponent<Collider>().tag == "BackPlane" || Detektor.GetComponent<Collider>().tag == "BackPlatform")
        {
            switch (MoveType)
            {
                case MoveTyper.JustRigidbody:
                    break;
                case MoveTyper.RigidbodyAndBounce:
                    break;
            }
        }
    }

    /// <summary>
    /// Resets state for each activation out of the pool. The stuck deadline of 100 seconds from now
    /// gives a fresh ball plenty of time before any bounce sets a real one.
    /// </summary>
    void OnEnable()
    {
        MaxTimeHolder = Time.time + 100f;
        DamagePloded = false;
        if (Minator == null)
        {
            Minator = GetComponent<tk2dSpriteAnimator>();
        }
        // Only z position and x and y rotation are locked, so the ball moves in its plane and
        // spins about z. This also undoes the FreezeAll set by ExplodeMeM.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, Random.Range(0f, 360f)));
        IncreaseTargetTime();
        // Random.Range(0, 100) returns 0 to 99, so values below 50 give an even chance of starting
        // Burning.
        int RNG = Random.Range(0, 100);
        if (RNG < 50)
        {
            CurrState = Staters.Burning;
            Minator.Play(BurningAnim);
            Particler.Play();
        }
        else
        {
            CurrState = Staters.Normal;
            Minator.Play(NormalAnim);
            Particler.Stop();
        }

        // The integer form of Random.Range excludes its maximum, so MinBounces 2 and MaxBounces 5
        // give a budget of 2, 3 or 4.
        BouncesLeft = Random.Range(MinBounces, MaxBounces);
        OverState = OverStaters.Bouncing;
    }

    // Update is called once per frame
    void Update ()
    {
        
        // Bouncing runs the stuck check, the spin and the state timer each frame. Exploding only
        // hooks the end of the animation.
        switch (OverState)
        {
            case OverStaters.Bouncing:
                StuckDetectM();
                RotterM();
                StateSwitcherM();
                break;
            case OverStaters.Exploding:
                ExplodingM();
                break;
        }
	}

    void StuckDetectM()
    {
        switch (CurrCollState)
        {
            case CollStates.Free:
                break;
            case CollStates.Touching:
                // Explodes only when contact has lasted past the deadline set at the last bounce
                // with no OnCollisionExit in between.
                if(Time.time > MaxTimeHolder)
                {
                    ExplodeMeM();
                }
                break;
        }
    }

    void ExplodingM()
    {
        // Reassigned every frame while Exploding. The callback fires when the clip that is
        // playing, the explosion animation, completes.
        Minator.AnimationCompleted = ExplodingDelgator;
    }

    void ExplodingDelgator(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper)
    {
        // Returns the ball to the pool; the next activation starts again in OnEnable.
        ObjectPool.Recycle<Transform>(transform);
    }

    /// <summary>
    /// Once the random deadline passes, flips between Normal and Burning, swaps the animation,
    /// starts or stops the particles, then schedules the next flip.
    /// </summary>
    void StateSwitcherM()
    {
        if(Time.time >= TargetSwitchTime)
        {
            switch (CurrState)
            {
                case Staters.Normal:
                    CurrState = Staters.Burning;
                    Minator.Play(BurningAnim);
                    Particler.Play();
                    break;
                case Staters.Burning:
                    CurrState = Staters.Normal;
                    Minator.Play(NormalAnim);
                    Particler.Stop();
                    break;
            }
            IncreaseTargetTime();
        }
    }

    void RotterM()
    {
        // The spin rate is -130 degrees per second for each unit of horizontal speed. With x 2 the
        // ball turns -260 degrees per second about z, so the direction of spin follows the
        // direction of travel.
        transform.RotateAround(transform.position, Vector3.forward, GetComponent<Rigidbody>().velocity.x * -130f * Time.deltaTime);
    }

    void IncreaseTargetTime()
    {
        // The next flip falls between MinWaitTime and MaxWaitTime seconds from now.
        TargetSwitchTime = Time.time + Random.Range(MinWaitTime, MaxWaitTime);
    }
}
