/*
 * Drives a pooled projectile fired at the player. Each enable records which side of the player it
 * starts on and sends it straight at the player at Speed. Update watches for it passing the
 * player's edge from that side, then grants stamina and turns its collider off. Any collision
 * spawns the explosion prefab and recycles the projectile, and a hit on the player also applies
 * the effect for the projectile's type.
 */
using UnityEngine;

[System.Serializable]
public class MonkanProjectileScr : MonoBehaviour
{
    [System.Serializable]
    public enum Typers
    {
        Banana,
        Shit
    }
    [System.Serializable]
    public enum Staters
    {
        Launched,
        Impacted
    }
    [System.Serializable]
    public enum LaunchSide
    {
        FromCenter,
        FromLeft,
        FromRight
    }


    GameObject PlayerS;
    Explore_Movement Explorer;

    public int Damage;
    public float Speed;

    public Component ExplodeFab;
    public Component ShitAuxFab;

    public float CenterDetectOffset;

    public float StaminaRegenAmount;

    public AudioClip SpawnSound;
    public AudioClip ImpactSound;

    public Typers ProjectileType;
    public Staters CurrState;
    public LaunchSide Sider;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnCollisionEnter(Collision Detektor)
    {
        // Collisions with anything else skip the effects but still explode and recycle below.
        if (Detektor.gameObject == PlayerS)
        {
            Trackingtong.PlayOneShotOnSecondary(ImpactSound);
            Trackingtong.CheckIfWasTryingToParryUnParryableM(Explorer);
            switch (ProjectileType)
            {
                case Typers.Shit:
                    // Ducking or bursting avoids being covered and grants StaminaRegenAmount
                    // instead.
                    if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Ducking && Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting)
                    {
                        ObjectPool.Spawn(ShitAuxFab, PlayerS.transform.position);
                        Explorer.MakeShitCoveredM();
                    }
                    else
                    {
                        PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRegenAmount);
                    }
                    break;

                case Typers.Banana:
                    BananaImpactM();
                    break;
            }
        }
        ObjectPool.Spawn(ExplodeFab, transform.position);
        ObjectPool.Recycle(transform);
    }

    void BananaImpactM()
    {
        // Countering and defending both cost shield durability equal to Damage and play character
        // sound 8; only an undefended hit reaches health.
        if (Explorer.Countering)
        {
            PlayerShieldScr ModdaShield = Explorer.PlayerShield.GetComponent<PlayerShieldScr>();
            ModdaShield.ShieldDuability -= Damage;

            Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[8].Clip);
        }
        else if (!Explorer.Defending)
        {
            // Health loss and the fall are skipped while the player is already damaged, bursting
            // or in the OtherFigthing fight state.
            if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged && Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting &&
                Explorer.Fight_States != Explore_Movement.Fighting_States.OtherFigthing)
            {
                PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
                Explorer.MakeCombatFallM();
            }
        }
        else
        {
            PlayerShieldScr ModdaShield = Explorer.PlayerShield.GetComponent<PlayerShieldScr>();
            ModdaShield.ShieldDuability -= Damage;

            Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[8].Clip);
        }
    }

    void OnEnable()
    {
        // Explorer is null only on this instance's first enable, so the pools are created and the
        // player is looked up once; later re-enables from the pool reuse them.
        if (Explorer == null)
        {
            ObjectPool.CreatePool<Component>(ExplodeFab);
            if (ShitAuxFab != null)
            {
                ObjectPool.CreatePool<Component>(ShitAuxFab);
            }

            PlayerS = GameObject.FindGameObjectWithTag("Player");
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }

        SideSettingM();
        // Velocity is set once, toward where the player is at launch, and is not updated
        // afterward.
        GetComponent<Rigidbody>().velocity = (PlayerS.transform.position - transform.position).normalized * Speed;
        Trackingtong.PlayOneShotOnSecondary(SpawnSound);
        CurrState = Staters.Launched;
    }

    void SideSettingM()
    {
        Vector3 PlayerPos = PlayerS.transform.position;
        Vector3 ThisPos = transform.position;
        // Example: with CenterDetectOffset 0.5 and the player at x 3, a projectile at x 1 is
        // FromLeft, at x 3.4 FromCenter and at x 5 FromRight.
        if (ThisPos.x >= PlayerPos.x - CenterDetectOffset && ThisPos.x <= PlayerPos.x + CenterDetectOffset)
        {
            Sider = LaunchSide.FromCenter;
        }
        else if (ThisPos.x < PlayerPos.x - CenterDetectOffset)
        {
            Sider = LaunchSide.FromLeft;
        }
        else if (ThisPos.x > PlayerPos.x + CenterDetectOffset)
        {
            Sider = LaunchSide.FromRight;
        }

        // Re-enabling the collider undoes CollKillerM's shutdown from this pooled object's
        // previous launch.
        GetComponent<Collider>().enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        CollKillerM();
    }

    void CollKillerM()
    {
        if (GetComponent<Collider>().enabled)
        {
            bool KillBool = false;
            // FromCenter never triggers. From the left it triggers once the projectile's left edge
            // is past the player's left edge, and from the right once its right edge is past the
            // player's right edge.
            switch (Sider)
            {
                case LaunchSide.FromCenter:
                    break;

                case LaunchSide.FromLeft:
                    if (GetComponent<Collider>().bounds.min.x > PlayerS.GetComponent<Collider>().bounds.min.x)
                    {
                        KillBool = true;
                    }
                    break;

                case LaunchSide.FromRight:
                    if (GetComponent<Collider>().bounds.max.x < PlayerS.GetComponent<Collider>().bounds.max.x)
                    {
                        KillBool = true;
                    }
                    break;
            }
            if (KillBool)
            {
                // Because the check above requires an enabled collider, turning it off makes this
                // reward happen only once per launch.
                PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRegenAmount);
                GetComponent<Collider>().enabled = false;
            }
        }
    }
}
