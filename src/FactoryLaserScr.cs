/*
 * Drives a pooled laser shot through three states: growing in flight, shrinking after an impact,
 * and a timed fade before it goes back to ObjectPool. OnEnable resets it on each reuse and can
 * take its angle and direction from the nearest turret within 0.5 units. Trigger hits on the
 * player apply damage and push through the mode-dependent PlayerHittingM. Other hits go to
 * ImpactM, which uses the IgnoredCollisions flags to let the shot pass through some obstacles
 * before it stops. Update passes each frame to the current state's handler.
 */
using System.Collections.Generic;
using UnityEngine;

public class FactoryLaserScr : MonoBehaviour {
    public enum LaserStates { Moving, Hitted,Faded};
    /// <summary>
    /// Normal damages the player only while exploring; the Jetting modes treat a player swimming in
    /// rapid water differently.
    /// </summary>
    public enum CollisionModes { Normal,JettingEvades,JettingNoHinder};
    public float RottVal;
    public float ReSizerSpeed;
    public Vector3 MoveVect;
    public float Speed;
    public float ImpactDrag;
    public int Damage;
    public float PushForce;
    /// <summary>
    /// Recycle time for the Faded state, set WaitToFade seconds after the shrink ends.
    /// </summary>
    float MaxTime;
    public float DieTime;
    /// <summary>
    /// The first light's intensity, captured on the first enable; the lights fade toward it while
    /// the shot is moving.
    /// </summary>
    float LightsIntent;
    public Light[] Lights;
    /// <summary>
    /// One flag per obstacle the shot may pass through; ImpactM sets them true in order.
    /// </summary>
    public bool[] IgnoredCollisions;
    bool HittedPlayer;
    public LaserStates CurrState;
    public CollisionModes CollsMode;
    /// <summary>
    /// Absolute time after which a shot that is still moving is recycled, set to the enable time
    /// plus FailsafeTime.
    /// </summary>
    float FailsafeTimeHolder;
    public float FailsafeTime;
    public AudioClip ImpactSound;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    float WaitToFade = 2f;

    void OnTriggerEnter(Collider Detektor) {
        if (CurrState == LaserStates.Moving) {
            if (Detektor.gameObject.tag == "Player") {
                PlayerHittingM(Detektor.gameObject);
                HittedPlayer = true;
                ImpactM();
            } else if (Detektor.gameObject.tag != "Explosion") {
                if (!Detektor.gameObject.GetComponent<WaterJetScr>()) {
                    ImpactM();
                }
            }
        }
    }

    /// <summary>
    /// The push direction is the shot's normalized velocity. A player who is not exploring is still
    /// pushed, but with 0 damage.
    /// </summary>
    void PlayerHittingM(GameObject Detektor) {
        switch (CollsMode) {
            case CollisionModes.Normal:
                if (Detektor.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring) {
                    Trackingtong.PlayerDamageAndToss(Detektor, Damage, GetComponent<Rigidbody>().velocity.normalized, PushForce);
                } else {
                    Trackingtong.PlayerDamageAndToss(Detektor, 0, GetComponent<Rigidbody>().velocity.normalized, PushForce);
                }
                break;
            case CollisionModes.JettingEvades:
                if (Detektor.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring) {
                    // In JettingEvades, a player swimming in rapid water takes no effect at all.
                    if (Detektor.GetComponent<Explore_Movement>().Exp_State == Explore_Movement.Exploring_States.Swinming && Detektor.GetComponent<Explore_Movement>().InRapidWater) {

                    } else {
                        Trackingtong.PlayerDamageAndToss(Detektor, Damage, GetComponent<Rigidbody>().velocity.normalized, PushForce);
                    }
                } else {
                    Trackingtong.PlayerDamageAndToss(Detektor, 0, GetComponent<Rigidbody>().velocity.normalized, PushForce);
                }
                break;
            case CollisionModes.JettingNoHinder:
                if (Detektor.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring) {
                    if (Detektor.GetComponent<Explore_Movement>().Exp_State == Explore_Movement.Exploring_States.Swinming && Detektor.GetComponent<Explore_Movement>().InRapidWater) {
                        // In JettingNoHinder, a player swimming in rapid water loses health
                        // directly, with no push.
                        Detektor.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
                    } else {
                        Trackingtong.PlayerDamageAndToss(Detektor, Damage, GetComponent<Rigidbody>().velocity.normalized, PushForce);
                    }
                } else {
                    Trackingtong.PlayerDamageAndToss(Detektor, 0, GetComponent<Rigidbody>().velocity.normalized, PushForce);
                }
                break;
        }
    }

    void OnEnable() {
        HittedPlayer = false;
        GetComponent<Collider>().enabled = true;
        transform.rotation = Quaternion.Euler(0, 0, RottVal);
        // A zero value means the intensity has not been captured yet, so the lights' starting
        // intensity is read only once, before they are switched off below.
        if (LightsIntent == 0) {
            LightsIntent = Lights[0].intensity;
        }
        InstantLightsMakerM(0f);
        transform.localScale = Vector3.zero;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().drag = 0;
        // Among overlapping turrets, the closest one supplies the rotation and shot direction,
        // because Gopher keeps the shortest distance found so far.
        Collider[] Ooster = Physics.OverlapSphere(transform.position, 0.5f);
        if (Ooster.Length > 0) {
            List<GameObject> Collsers = new List<GameObject>();
            for (int i = 0; i < Ooster.Length; i++) {
                if (Ooster[i].gameObject.GetComponent<FactoryTurrestScr>()) {
                    Collsers.Add(Ooster[i].gameObject);
                }
            }
            if (Collsers.Count > 0) {
                float Clip = 0;
                float Gopher = 1000;
                for (int i = 0; i < Collsers.Count; i++) {
                    Clip = Vector3.Distance(transform.position, Collsers[i].transform.position);
                    if (Clip < Gopher) {
                        RottVal = Collsers[i].GetComponent<FactoryTurrestScr>().RottValuert;
                        transform.rotation = Quaternion.Euler(0, 0, RottVal);
                        MoveVect = Collsers[i].GetComponent<FactoryTurrestScr>().ShootVect;
                        Gopher = Clip;
                    }
                }
            }
        }
        // Velocity is set once here; after that only drag, set on impact, slows the shot.
        GetComponent<Rigidbody>().velocity = new Vector3(MoveVect.x * Speed, MoveVect.y * Speed, 0);
        FailsafeTimeHolder = Time.time + FailsafeTime;
		CurrState = LaserStates.Moving;
    }
	
	void Update () {
        UberM();
    }

    void UberM() {
        switch (CurrState) {
            case LaserStates.Moving:
                MovingM();
                break;
            case LaserStates.Hitted:
                HittedM();
                break;
            case LaserStates.Faded:
                FadedM();
                break;
        }
    }

    void FadedM() {
        if (Time.time >= MaxTime) {
            MoveVect = Vector3.zero;
            ObjectPool.Recycle(this);
        }
    }

    void HittedM() {
        LightsMakerM(0f);
        // Shrinks while the lights dim; once the scale reaches zero, the shot stops, bursts
        // particles and waits WaitToFade seconds.
        if (ReSizerShrinkM(0f)) {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<ParticleSystem>().Play();
            MaxTime = Time.time + WaitToFade;
            CurrState = LaserStates.Faded;
        }
    }

    void ImpactM() {
        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject,ImpactSound);
        if (!HittedPlayer) {
            // Each impact that does not stop the shot uses the first unused flag. For example,
            // with two false flags the first hit makes them [true, false], the second makes them
            // [true, true], and the third finds every flag set and switches to Hitted.
            if (IgnoredCollisions.Length > 0) {
                for (int i = 0; i < IgnoredCollisions.Length; i++) {
                    if (!IgnoredCollisions[i]) {
                        IgnoredCollisions[i] = true;
                        break;
                    } else if (i == IgnoredCollisions.Length - 1) {
                        GetComponent<Rigidbody>().drag = ImpactDrag;
                        CurrState = LaserStates.Hitted;
                    }
                }
            } else {
                GetComponent<Rigidbody>().drag = ImpactDrag;
                CurrState = LaserStates.Hitted;
            }
        } else {
            GetComponent<Rigidbody>().drag = ImpactDrag;
            CurrState = LaserStates.Hitted;
        }
        // A pass-through leaves the collider on; only a stopping impact turns it off.
        GetComponent<Collider>().enabled = CurrState == LaserStates.Moving;
    }

    void MovingM() {
        // Growth is per frame, not scaled by time, so the shot reaches full size after about 1 /
        // ReSizerSpeed frames.
        ReSizerGrowM(1f);
        LightsMakerM(LightsIntent);
        if (Time.time > FailsafeTimeHolder ) {
            ObjectPool.Recycle(transform);
        }
    }

    /// <summary>
    /// Shrinks 1.5 times faster than ReSizerGrowM grows; the last step can carry the scale below
    /// zero before it reports done.
    /// </summary>
    bool ReSizerShrinkM(float TargetSize) {
        bool Finished = false;
        if (transform.localScale.z > TargetSize) {
            float Plecterum = (ReSizerSpeed * 1.5f);
            transform.localScale = new Vector3(transform.localScale.x - Plecterum, transform.localScale.y - Plecterum, transform.localScale.z - Plecterum);
        } else {
            Finished = true;
        }
        return Finished;
    }

    bool ReSizerGrowM(float TargetSize) {
        bool Finished = false;
        if (transform.localScale.z < TargetSize) {
            transform.localScale = new Vector3(transform.localScale.x + ReSizerSpeed, transform.localScale.y + ReSizerSpeed, transform.localScale.z + ReSizerSpeed);
        } else {
            Finished = true;
        }
        return Finished;
    }

    void InstantLightsMakerM(float Intent) {
        for (int i = 0; i < Lights.Length; i++) {
            Lights[i].intensity = Intent;
        }
    }

    /// <summary>
    /// Only the last light is compared with the target. Speed also serves as the lerp factor: with
    /// Speed 0.2, an intensity of 0 moving toward 5 becomes 1, then 1.8, and so on, and a Speed of
    /// 1 or more sets it in one step.
    /// </summary>
    void LightsMakerM(float Intent) {
        if (Lights[Lights.Length - 1].intensity != Intent) {
            for (int i = 0; i < Lights.Length; i++) {
                Lights[i].intensity = Mathf.Lerp(Lights[i].intensity, Intent, Speed);
            }
        }
    }
}
