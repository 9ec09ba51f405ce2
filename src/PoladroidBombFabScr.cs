/*
 * A pooled bomb used in a fight: on enable it picks a random pattern of laser emitters, waits,
 * falls to the floor, rolls toward the player's x position, waits again, then fires its active
 * lasers and explodes once none is still running, returning itself to ObjectPool. Update drives
 * the state machine through CurrState, OnCollisionEnter moves it from Falling to Rolling, and the
 * laser points call back into PlayRecedingSoundM. The timers share the Values list: index 2 holds
 * the current time, index 1 the phase start and index 0 the phase deadline. FailSafeM runs every
 * frame after the state step and cuts the sequence short when the player leaves the Fighting state
 * or is Bursting. Health is reduced at most once per activation, and an explosion that never
 * reduced it gives the player StaminaRestore stamina if the fight is still on.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoladroidBombFabScr : MonoBehaviour
{
    /// <summary>
    /// Listed in the order the code advances them; FailSafeM and FallingFailsafeM can also jump
    /// straight to Exploding.
    /// </summary>
    public enum Staters { Starting, Falling, Rolling, Arrived, Shooting, Exploding }
    public enum Directions { GoingLeft, GoingRight }
    /// <summary>
    /// Recorded per activation; its position matches the random index that also picks the falling
    /// animation BaseAnims[index + 1].
    /// </summary>
    public enum BombTypes { Top, TopRight, TopBottom, AlmostFull, Full }

    private EnemyHealthPointsScript EnemScr;
    private tk2dSpriteAnimator Minator;

    private GameObject PlayerS;
    private Explore_Movement Explorer;

    /// <summary>
    /// Animation names: entry 0 plays on enable, entries 1 to 5 are the falling animations per bomb
    /// type, and the last entry is the explosion.
    /// </summary>
    public List<StringsBuilder> BaseAnims = new List<StringsBuilder>();

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Shared timers and tuning values, addressed by fixed index throughout the class.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<AudioClipsBuilder> Sound = new List<AudioClipsBuilder>();

    /// <summary>
    /// Each point must carry a PoladroidBombLaserPointScr, and WhichShootersM writes four
    /// ActivePoints entries, so at least four points are required.
    /// </summary>
    public GameObject[] ShootingPoints;
    private PoladroidBombLaserPointScr[] LaserPoints;
    private string BombAnim;

    public int Damage;
    public int StaminaRestore;

    public GameObject HitMeObjt;
    public Vector3 HitMeOffset;

    /// <summary>
    /// Set once health has been reduced in this activation; blocks repeat health loss and the
    /// stamina reward in ExplodeMeM.
    /// </summary>
    private bool DamagedItter;

    private bool[] ActivePoints;

    public Staters CurrState;
    public BombTypes TypeOfBomb;
    public Directions Going;

    /// <summary>
    /// Limits the receding sound to one play per shooting phase, although every active laser point
    /// asks for it; cleared when the lasers are activated.
    /// </summary>
    private bool ReduxSounded;

    /// <summary>
    /// Armed while the player is Selecting and spent by the first nudge during an attack, so each
    /// selection allows one rotation.
    /// </summary>
    private bool CanRott;

    /// <summary>
    /// The collider stays off until StartingM enables it, so floor contact is only seen from the
    /// Falling state on.
    /// </summary>
    private void OnCollisionEnter(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Floor")
        {
            LandItM();
        }
    }

    private void LandItM()
    {
        // The landing clip is a one-shot, and the rolling loop started next plays on the bomb's
        // own AudioSource until ExplodeMeM or the arrival stops it.
        Trackingtong.PlayOneShotOnSecondary(Sound[0].Clip);
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sound[1].Clip);
        CurrState = Staters.Rolling;
    }

    void OnEnable()
    {
        // Explorer doubles as a first-enable flag: the component lookups and per-point arrays are
        // built once and kept across pool reuses.
        if (Explorer == null)
        {
            Minator = GetComponent<tk2dSpriteAnimator>();
            ActivePoints = new bool[ShootingPoints.Length];
            LaserPoints = new PoladroidBombLaserPointScr[ShootingPoints.Length];
            for (int j = 0; j < ShootingPoints.Length; j++)
            {
                LaserPoints[j] = ShootingPoints[j].GetComponent<PoladroidBombLaserPointScr>();
            }
            PlayerS = GameObject.FindWithTag("Player");
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        Trackingtong.ObjectCheckDisabler(HitMeObjt);
        DamagedItter = false;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        // The enemy the player is currently touching becomes the owner, so Explorer.TouchedEnemy
        // must be set when the bomb is spawned.
        EnemScr = Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        // Keeps the bomb from landing during Starting; StartingM turns the collider on.
        GetComponent<Collider>().enabled = false;
        GetComponent<Rigidbody>().useGravity = true;
        // A bomb at or to the right of the player rolls left, so it heads toward the player; equal
        // x counts as left.
        if (transform.position.x >= PlayerS.transform.position.x)
        {
            Going = Directions.GoingLeft;
        }
        else
        {
            Going = Directions.GoingRight;
        }
        transform.rotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0f, 360f));
        int RandIndex = Trackingtong.RandomizerMethod(5, 0, 25000, 0);
        // Point 0 is active in every case; the later cases add points 1, 2 and 3 cumulatively,
        // except TopBottom, which pairs point 0 with point 2.
        switch (RandIndex)
        {
            case 0:
                WhichShootersM(true, false, false, false);
                TypeOfBomb = BombTypes.Top;
                break;
            case 1:
                WhichShootersM(true, true, false, false);
                TypeOfBomb = BombTypes.TopRight;
                break;
            case 2:
                WhichShootersM(true, false, true, false);
                TypeOfBomb = BombTypes.TopBottom;
                break;
            case 3:
                WhichShootersM(true, true, true, false);
                TypeOfBomb = BombTypes.AlmostFull;
                break;
            case 4:
                WhichShootersM(true, true, true, true);
                TypeOfBomb = BombTypes.Full;
                break;
        }
        // Stored now but only played when StartingM moves to Falling; the +1 skips the start
        // animation in slot 0.
        BombAnim = BaseAnims[RandIndex + 1].Text;
        Values[2].ParamValue = Time.time;
        Values[1].ParamValue = Values[2].ParamValue;
        // Starting deadline is now plus Values[3]; enabled at 10.0 s with Values[3] = 0.5, the
        // bomb drops at 10.5 s.
        Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
        // Separate timeout: a bomb still Falling Values[13] seconds after enabling is exploded by
        // FallingFailsafeM.
        Values[14].ParamValue = Time.time + Values[13].ParamValue;
        Trackingtong.MakeAnimPlay(Minator, BaseAnims[0].Text);
        CurrState = Staters.Starting;
    }

    /// <summary>
    /// Writes exactly the first four flags; any points beyond index 3 keep their last values.
    /// </summary>
    private void WhichShootersM(bool Oner, bool Twor, bool Theer, bool Fourer)
    {
        ActivePoints[0] = Oner;
        ActivePoints[1] = Twor;
        ActivePoints[2] = Theer;
        ActivePoints[3] = Fourer;
    }

    void Update()
    {
        // The state step runs first and FailSafeM after it, so in a frame where the fight ends
        // both can act.
        switch (CurrState)
        {
            case Staters.Starting:
                StartingM();
                break;
            case Staters.Falling:
                FallingFailsafeM();
                break;
            case Staters.Rolling:
                RollingM();
                break;
            case Staters.Arrived:
                ArrivedM();
                break;
            case Staters.Shooting:
                ShootingM();
                break;
            case Staters.Exploding:
                ExplodingM();
                break;
        }
        FailSafeM();
    }

    private void FallingFailsafeM()
    {
        if (Time.time > Values[14].ParamValue)
        {
            ExplodeMeM();
        }
    }

    /// <summary>
    /// Acts only when the player is not Fighting or is Bursting: Starting keeps advancing its
    /// timer, Falling, Rolling and Arrived explode at once, and Shooting asks each active laser to
    /// shrink, so ShootingM explodes the bomb once they report Done.
    /// </summary>
    private void FailSafeM()
    {
        if (Explorer.Over_State != Explore_Movement.Player_States.Fighting || (Explorer.Over_State == Explore_Movement.Player_States.Fighting && Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting))
        {
            switch (CurrState)
            {
                case Staters.Starting:
                    StartingM();
                    break;
                case Staters.Falling:
                    ExplodeMeM();
                    break;
                case Staters.Rolling:
                    ExplodeMeM();
                    break;
                case Staters.Arrived:
                    ExplodeMeM();
                    break;
                case Staters.Shooting:
                    for (int i = 0; i < LaserPoints.Length; i++)
                    {
                        if (ActivePoints[i])
                        {
                            LaserPoints[i].DeactivateMeM();
                        }
                    }
                    break;
            }
        }
    }

    private void ExplodingM()
    {
        // Reassigned every frame while Exploding; the callback fires when the explosion animation
        // started in ExplodeMeM ends.
        Minator.AnimationCompleted = ExplodingDelgator;
    }

    private void ExplodingDelgator(tk2dSpriteAnimator Anminator, tk2dSpriteAnimationClip Clipper)
    {
        // A PolaDroid owner is set back to Charging before the bomb goes back to the pool.
        if (EnemScr != null && EnemScr.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PolaDroid)
        {
            EnemScr.Charging = true;
        }
        ObjectPool.Recycle<Transform>(transform);
    }

    public void PlayRecedingSoundM()
    {
        // Called by each laser point as it leaves Holding; only the first call in a shooting phase
        // is audible.
        if (!ReduxSounded)
        {
            Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sound[4].Clip);
            ReduxSounded = true;
        }
    }

    private void ShootingM()
    {
        bool ExplodePending = true;
        bool Damages = false;
        // A laser counts as live while it is neither Inactive nor Done; the bomb explodes in the
        // first frame with no live laser, otherwise it hurts the player whenever any live laser
        // reports PlayerInRange.
        for (int i = 0; i < LaserPoints.Length; i++)
        {
            if (LaserPoints[i].CurrState != PoladroidBombLaserPointScr.Staters.Done && LaserPoints[i].CurrState != PoladroidBombLaserPointScr.Staters.Inactive)
            {
                if (LaserPoints[i].PlayerInRange)
                {
                    Damages = true;
                }
                ExplodePending = false;
            }
        }
        if (ExplodePending)
        {
            ExplodeMeM();
        }
        else
        {
            if (Damages)
            {
                PlayerHeatlhScript Healthiator = PlayerS.GetComponent<PlayerHeatlhScript>();
                // Health drops only on the first hit of this activation, but the player is put
                // back into Damaged on every frame a beam touches them unless already Damaged.
                if (!DamagedItter)
                {
                    Trackingtong.CheckIfWasTryingToParryUnParryableM(Explorer);
                    Healthiator.CurrentHealth -= Damage;
                    DamagedItter = true;
                }
                if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                {
                    Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting;
                    Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                }
            }
        }
    }

    /// <summary>
    /// Shared exit for the falling timeout, the fail-safe and finished lasers: hides the hit
    /// marker, stops the rolling loop, freezes the body and switches to the explosion animation and
    /// sound.
    /// </summary>
    private void ExplodeMeM()
    {
        Trackingtong.ObjectCheckDisabler(HitMeObjt);
        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
        // The stamina reward needs both that this bomb never reduced the player's health and that
        // the fight is still on.
        if (!DamagedItter && Explorer.Over_State == Explore_Movement.Player_States.Fighting)
        {
            PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRestore);
        }
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Collider>().enabled = false;
        Trackingtong.MakeAnimPlay(Minator, BaseAnims[BaseAnims.Count - 1].Text);
        Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sound[5].Clip);
        transform.rotation = Quaternion.Euler(Vector3.zero);
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        CurrState = Staters.Exploding;
    }

    /// <summary>
    /// Waits for the deadline set by RollingM, then hides the hit marker, activates the chosen
    /// lasers and enters Shooting; until then attacks can spin the bomb.
    /// </summary>
    private void ArrivedM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue >= Values[0].ParamValue)
        {
            Trackingtong.ObjectCheckDisabler(HitMeObjt);
            for (int i = 0; i < LaserPoints.Length; i++)
            {
                if (ActivePoints[i])
                {
                    LaserPoints[i].ActivateMeM();
                }
            }
            ReduxSounded = false;
            Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sound[3].Clip);
            CurrState = Staters.Shooting;
        }
        else
        {
            RottMeIfAttackM();
        }
    }

    public void PlayBeepSoundsM()
    {
        // Plays the beep clip, Sound[2], on the bomb's own AudioSource.
        Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sound[2].Clip);
    }

    /// <summary>
    /// Adds a random z rotation, signed by the roll direction, when the player attacks, and spawns
    /// sparks: sword attacks draw from Values[9] to Values[10], any other attack from Values[11] to
    /// Values[12]; going left with a roll of 30 turns the bomb by -30 degrees.
    /// </summary>
    private void RottMeIfAttackM()
    {
        if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
        {
            CanRott = true;
        }
        else if (Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.NoAttack && Explorer.IsAttacking)
        {
            if (Explorer.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Sword)
            {
                if (CanRott)
                {
                    Vector3 BaseRot = transform.rotation.eulerAngles;
                    BaseRot = new Vector3(BaseRot.x, BaseRot.y, BaseRot.z + (UnityEngine.Random.Range(Values[9].ParamValue, Values[10].ParamValue) * ((Going == Directions.GoingLeft) ? -1f : 1f)));
                    transform.rotation = Quaternion.Euler(BaseRot);
                    Explorer.SparksHitsMethod(gameObject, Explorer.CharacterSounds[6].Clip);
                    CanRott = false;
                }
            }
            else
            {
                if (CanRott)
                {
                    Vector3 BaseRot = transform.rotation.eulerAngles;
                    BaseRot = new Vector3(BaseRot.x, BaseRot.y, BaseRot.z + (UnityEngine.Random.Range(Values[11].ParamValue, Values[12].ParamValue) * ((Going == Directions.GoingLeft) ? -1f : 1f)));
                    transform.rotation = Quaternion.Euler(BaseRot);
                    Explorer.SparksHitsMethod(gameObject, Explorer.CharacterSounds[6].Clip);
                    CanRott = false;
                }
            }
        }
    }

    private void RollingM()
    {
        float MeX = transform.position.x;
        float PlayerX = PlayerS.transform.position.x;
        // Arrival window is the player's x plus or minus Values[4]; with the player at 5 and
        // Values[4] = 0.5 the bomb stops anywhere from 4.5 to 5.5.
        if (MeX >= PlayerX - Values[4].ParamValue && MeX <= PlayerX + Values[4].ParamValue)
        {
            // The hit marker sits at the bomb plus HitMeOffset and stays upright regardless of the
            // bomb's spin.
            HitMeObjt.transform.position = transform.position + HitMeOffset;
            HitMeObjt.transform.rotation = Quaternion.Euler(Vector3.zero);
            Trackingtong.ObjectCheckEnabler(HitMeObjt);
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            // The wait before firing is a random Values[7] to Values[8] seconds from the moment of
            // arrival.
            float LoopTime = UnityEngine.Random.Range(Values[7].ParamValue, Values[8].ParamValue);
            Values[0].ParamValue = Values[1].ParamValue + LoopTime;
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            CurrState = Staters.Arrived;
        }
        else
        {
            // Horizontal speed Values[5] toward the player, keeping the vertical velocity so
            // gravity still acts; z velocity is forced to 0.
            GetComponent<Rigidbody>().velocity = new Vector3(Values[5].ParamValue * ((Going == Directions.GoingLeft) ? -1f : 1f), GetComponent<Rigidbody>().velocity.y, 0f);
            // Spins at Values[6] degrees per second about the forward axis, with the sign opposite
            // to the velocity's, scaled by frame time.
            transform.Rotate(Values[6].ParamValue * ((Going == Directions.GoingLeft) ? 1f : -1f) * transform.forward * Time.deltaTime, Space.World);
        }
    }

    /// <summary>
    /// When the start deadline passes, tells a PolaDroid owner to await the bomb, enables the
    /// collider so the floor can be hit and plays the animation chosen in OnEnable.
    /// </summary>
    private void StartingM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue >= Values[0].ParamValue)
        {
            if (EnemScr != null && EnemScr.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PolaDroid)
            {
                EnemScr.MakePoladroidAwaitBombM();
            }
            GetComponent<Collider>().enabled = true;
            Trackingtong.MakeAnimPlay(Minator, BombAnim);
            CurrState = Staters.Falling;
        }
    }
}
