/*
 * Damages and knocks back the player when this object's particles hit them. It then ignores
 * further hits until the player has landed and a safe time has passed. In BossBack mode it counts
 * hits, and once MaxHits is reached, the next hit asks SalserissimoManagerScr to end the spew.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SalseroSpewScr : MonoBehaviour
{
    public enum Staters
    {
        Normal,
        EyeFraming
    };

    public enum SystemTypes
    {
        Normal,
        BossBack
    };

    public int MaxHits;
    public int Counter;

    public int DamagePerParticle;
    public float PushForce;
    private float DamageTimeHolder;
    public float DamageSafeTime;
    public Staters CurrState;
    public SystemTypes SystemType;
    private Explore_Movement Explorer;
    private ParticleSystem Particler;

    private IEnumerator Numerator;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnParticleCollision(GameObject Player)
    {
        // The collided object must carry Explore_Movement; other objects hit by particles are
        // ignored.
        if(CurrState == Staters.Normal && Player.GetComponent<Explore_Movement>())
        {
            if (Explorer == null)
            {
                Explorer = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
            }

            if (Explorer.Over_State != Explore_Movement.Player_States.Tossed)
            {

                // The knockback points away from this object, with a small upward component of
                // 0.2.
                if (Player.transform.position.x > this.transform.position.x)
                {
                    Trackingtong.PlayerDamageAndToss(Player, DamagePerParticle, new Vector3(1, 0.2f, 0), PushForce);
                }
                else
                {
                    Trackingtong.PlayerDamageAndToss(Player, DamagePerParticle, new Vector3(-1, 0.2f, 0), PushForce);
                }
                switch (SystemType)
                {
                    case SystemTypes.Normal: CurrState = Staters.EyeFraming;
                        break;
                    case SystemTypes.BossBack: 
                        // With MaxHits 3, hits one to three raise Counter to 3 and each opens a
                        // safe window. The fourth hit calls EndTheSpewM and leaves the state at
                        // Normal. Counter is not reset here.
                        if(Counter >= MaxHits)
                        {
                            if(GameObject.Find("Salserissimo Manager") && GameObject.Find("Salserissimo Manager").GetComponent<SalserissimoManagerScr>())
                            {
                                GameObject.Find("Salserissimo Manager").GetComponent<SalserissimoManagerScr>().EndTheSpewM();
                            }
                        }
                        else
                        {
                            Counter++;
                            CurrState = Staters.EyeFraming;
                        }
                        break;
                }
            }
        }
    }

    void Start()
    {

    }

    void Update()
    {
        CheckForActive();
    }

    void CheckForActive()
    {
        if (CurrState == Staters.EyeFraming)
        {
            if (Explorer == null)
            {
                Explorer = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
            }
            // While the player is tossed the deadline keeps moving, so the DamageSafeTime window
            // counts from the frame the toss ends.
            if(Explorer.Over_State == Explore_Movement.Player_States.Tossed)
            {
                DamageTimeHolder = Time.time + DamageSafeTime;
            }
            else if (Time.time > DamageTimeHolder)
            {
                CurrState = Staters.Normal;
            }
        }
    }
    
}
