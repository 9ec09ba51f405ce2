/*
 * Pooled projectile that flies at the player and ends as a hit, a deflection or a miss. OnEnable
 * resets the reused instance and aims it at the player, and trigger contacts call PlayerDamagerM,
 * which applies the FabType effect to health or shield. If the player is countering, DeflectItM
 * turns the shot toward the enemy the player is touching and switches Hitting, so later contacts
 * damage enemies instead. A shot that passes the player unhit gives stamina once, and every ending
 * goes through KillTheProjectileM, which hides the object and returns it to the pool.
 */
using UnityEngine;

public class ItzySpitFabScr : MonoBehaviour
{

    public float Speed;
    public int Damage;
    public float PoisonChance;
    public float StaminaRecovery;
    /// <summary>
    /// Set once the stamina reward has been given for this flight, and cleared on each OnEnable so
    /// a reused instance can reward again.
    /// </summary>
    bool FeededPlayer;
    public float LifeTime;
    public float ImpactTime;
    private float TimeHolder;
    public UnityEngine.Component ImpactParticler;
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    /// <summary>
    /// Player battle states in which a contact counts as a hit; in any other state the projectile
    /// passes through without effect.
    /// </summary>
    public Explore_Movement.PlayerBattleStates[] HitAreas;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public bool ItzyHitted;
    public Typers FabType;

    public Staters CurrState;
    public Directions GoingDir;
    public enum Staters
    {
        Starting, Shooted, Impacted
    }

    public enum Typers
    {
        Poison, Web, Fire
    }

    public enum Directions
    {
        GoingLeft, GoingRight
    }

    public HittingForms Hitting;
    public enum HittingForms
    {
        HittingPlayer, HittingEnemy
    }

    private void OnTriggerEnter(Collider CollDetekt)
    {
        switch (Hitting)
        {
            case HittingForms.HittingPlayer:
                if (CollDetekt.gameObject == PlayerS)
                {
                    PlayerDamagerM();
                }
                break;
            case HittingForms.HittingEnemy:
                // After a deflection, any Enemy-tagged object ends the shot, but damage goes
                // through the player's handler only when the object carries a health script;
                // Shield-tagged objects lose Hp equal to Damage instead.
                if (CollDetekt.gameObject.tag == "Enemy")
                {
                    if (CollDetekt.gameObject.GetComponent<EnemyHealthPointsScript>())
                    {
                        Explorer.DeflectedItzyProjectileDamagerM(CollDetekt.gameObject, Damage, FabType, this.transform.position);
                    }
                    KillTheProjectileM(true);
                }
                else if(CollDetekt.gameObject.tag == "Shield")
                {
                    if(CollDetekt.gameObject.GetComponent<ShieldScript>())
                    {
                        CollDetekt.gameObject.GetComponent<ShieldScript>().Hp -= Damage;
                    }
                    KillTheProjectileM(true);
                }
                break;
        }

    }

    /// <summary>
    /// Solid collisions end a deflected shot against an enemy with the impact effect but deal no
    /// damage.
    /// </summary>
    private void OnCollisionEnter(Collision CollDetekt)
    {
        switch (Hitting)
        {
            case HittingForms.HittingPlayer:
                if (CollDetekt.gameObject == PlayerS)
                {
                }
                break;
            case HittingForms.HittingEnemy:
                if (CollDetekt.gameObject.tag == "Enemy")
                {
                    KillTheProjectileM(true);
                }
                break;
        }
    }


    // Use this for initialization
    void OnEnable()
    {
        // Explorer is null only on the first enable, so pool creation and the player lookup happen
        // once per instance rather than on every reuse from the pool.
        if (Explorer == null)
        {
            ObjectPool.CreatePool(ImpactParticler);
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        FeededPlayer = false;
        CurrState = Staters.Starting;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Collider>().enabled = true;
        GetComponent<Renderer>().enabled = true;
        GetComponent<tk2dSpriteAnimator>().Play();
        // The direction is fixed at launch from the x positions; a projectile starting exactly
        // level with the player counts as going left.
        if (this.transform.position.x >= PlayerS.transform.position.x)
        {
            GoingDir = Directions.GoingLeft;
        }else
        {
            GoingDir = Directions.GoingRight;
        }
        float Catt = PlayerS.transform.position.x - this.transform.position.x;
        float ike = PlayerS.transform.position.y - this.transform.position.y;
        // The angle toward the player is shifted into 0 to 360 and turned a further 90 degrees; a
        // player straight below gives -90, then 270, then 360, and a player straight left gives
        // 180, then 270.
        float ro = Mathf.Atan2(ike, Catt) * Mathf.Rad2Deg;
        if (ro < 0)
        {
            ro = ro + 360;
        }
        ro = ro + 90;
        this.transform.rotation = Quaternion.Euler(0, 0, ro);
        GetComponent<ParticleSystem>().Play();
        TimeHolder = Time.time + LifeTime;


        // Speed is applied along the unit vector to the player, so the travel speed does not
        // depend on how far away the player is.
        GetComponent<Rigidbody>().velocity = (PlayerS.transform.position - this.transform.position).normalized * Speed;
        Hitting = HittingForms.HittingPlayer;
        CurrState = Staters.Shooted;
    }

    // Update is called once per frame
    void Update()
    {
        switch (CurrState)
        {
            case Staters.Shooted:
                // A shot that outlives LifeTime is recycled without the impact effect; the miss
                // check runs only while the shot still targets the player, so deflected shots
                // never give stamina.
                if (Time.time > TimeHolder)
                {
                    KillTheProjectileM(false);
                }
                else if (Hitting == HittingForms.HittingPlayer)
                {
                    StaminaFeederM();
                }

                break;
            case Staters.Impacted:
                if (Time.time > TimeHolder)
                {
                    ObjectPool.Recycle(this.transform);
                }
                break;
        }
    }

    /// <summary>
    /// A miss is detected when the projectile's x crosses past the player's x in its travel
    /// direction; going left from x 5 toward a player at x 2, the reward fires on the first frame x
    /// drops below 2.
    /// </summary>
    void StaminaFeederM()
    {
        if (FeededPlayer == false)
        {
            bool Feedthepolloc = false;
            switch (GoingDir)
            {
                case Directions.GoingLeft:
                    if (this.transform.position.x < PlayerS.transform.position.x)
                    {
                        Feedthepolloc = true;
                    }
                    break;
                case Directions.GoingRight:
                    if (this.transform.position.x > PlayerS.transform.position.x)
                    {
                        Feedthepolloc = true;
                    }
                    break;
            }

            if (Feedthepolloc == true)
            {
                AttackMissPlayerStaminaRegenM();
                FeededPlayer = true;
            }
        }
    }

    void PlayerDamagerM()
    {
        if(Hitting == HittingForms.HittingPlayer && CurrState == Staters.Shooted)
        {
            if (Explorer.Countering)
            {
                DeflectItM();
            }
            else
            {
                foreach (Explore_Movement.PlayerBattleStates player in HitAreas)
                {
                    if (Explorer.CurrBattleState == player)
                    {
                        PlayerHeatlhScript Lifert = PlayerS.GetComponent<PlayerHeatlhScript>();
                        switch (FabType)
                        {
                            case Typers.Poison:
                                StatusProjectileHittingM(Lifert, PlayerHeatlhScript.Statuses.Poisoned);
                                break;
                            case Typers.Fire:
                                StatusProjectileHittingM(Lifert, PlayerHeatlhScript.Statuses.Burnt);
                                break;
                            case Typers.Web:
                                // Web hits skip players already in the Damaged state; others take
                                // Damage from health or shield and then get stuck in web.
                                if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                                {
                                    if (Explorer.Defending == false)
                                    {
                                        Lifert.CurrentHealth -= Damage;
                                    }
                                    else
                                    {
                                        ShieldDamagingM(Damage);
                                    }
                                    Explorer.MakeWebStuckM();
                                    Trackingtong.SoundPlayerDamageM();
                                   
                                }
                                break;
                        }
                        // ShieldDamagingM has already ended the shot and disabled the collider, so
                        // this check stops the impact effect from spawning, and the instance from
                        // being recycled, a second time.
                        if (GetComponent<Collider>().enabled)
                        {
                            KillTheProjectileM(true);
                        }
                    }
                }
            }
        }
    }

    void StatusProjectileHittingM(PlayerHeatlhScript Lifert, PlayerHeatlhScript.Statuses ToGive)
    {
        if (Explorer.Defending == false)
        {
            if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
            {
                Lifert.CurrentHealth -= Damage;
                // PoisonChance reads as a percentage: 25 gives 250 against a roll between 0 and
                // 1000, about one chance in four, and the status is not given again when the
                // player already has it.
                if (UnityEngine.Random.Range(0f, 1000f) < PoisonChance * 10f
                && Lifert.CurrStatus != ToGive)
                {
                    Trackingtong.GivePlayerStatus(ToGive);
                }
                // Marking the player Damaged also makes later status and web hits skip damage
                // until that state changes.
                Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting;
                Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
            }
        }
        else
        {
            ShieldDamagingM(Damage);
        }
    }

    void ShieldCounterPartsM()
    {
        PlayerShieldScr PlayerShieldScrt = Explorer.PlayerShield.GetComponent<PlayerShieldScr>();
        PlayerShieldScrt.MakeCounterEffects();
    }

    void DeflectItM()
    {
        // Deflection needs an enemy the player is touching as its new target; without one the shot
        // simply ends with its impact effect.
        if (Explorer.TouchedEnemy != null)
        {
            ShieldCounterPartsM();
            Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[11].Clip);
            float Catt = Explorer.TouchedEnemy.transform.position.x - this.transform.position.x;
            float ike = Explorer.TouchedEnemy.transform.position.y - this.transform.position.y;
            float ro = Mathf.Atan2(ike, Catt) * Mathf.Rad2Deg;
            if (ro < 0)
            {
                ro = ro + 360;
            }
            ro = ro + 90;
            this.transform.rotation = Quaternion.Euler(0, 0, ro);
            Hitting = HittingForms.HittingEnemy;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().velocity = (Explorer.TouchedEnemy.transform.position - this.transform.position).normalized * Speed;
            TimeHolder = Time.time + LifeTime;
        }
        else
        {
            KillTheProjectileM(true);
        }
    }

    /// <summary>
    /// Shield hits cost durability equal to the damage, play a character sound and end the shot;
    /// web shots also stick the player.
    /// </summary>
    void ShieldDamagingM(int Damager)
    {
        PlayerShieldScr Sheildo = PlayerS.GetComponentInChildren<PlayerShieldScr>();
        Sheildo.ShieldDuability -= Damager;
        Trackingtong.PlayOneShotOnSecondary(PlayerS.GetComponent<Explore_Movement>().CharacterSounds[8].Clip);
        if (FabType == Typers.Web)
        {
            Explorer.MakeWebStuckM();
        }
        KillTheProjectileM(true);
    }

    void KillTheProjectileM(bool Impacted)
    {
        // Collider, renderer and velocity are switched off here and restored in OnEnable, so a
        // recycled instance stays inert until it is spawned again.
        GetComponent<Collider>().enabled = false;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Renderer>().enabled = false;
        GetComponent<ParticleSystem>().Stop();
        if (Impacted)
        {
            ObjectPool.Spawn(ImpactParticler, transform.position);
        }
        ObjectPool.Recycle(this.transform);
    }

    void AttackMissPlayerStaminaRegenM()
    {
        PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRecovery);
    }
}
