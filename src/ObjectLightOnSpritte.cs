/*
 * Moves a tracker object to per-sprite offsets as this object's sprite changes, optionally sets
 * the tracker in front of or behind the sprite on z depending on flip, and drives two lights from
 * it. Start caches the sprite, the tracker's particle system and the two lamp controllers; Update
 * first positions the tracker, then checks boss health. The lamps are lit once, on the first frame
 * a sprite name matches, but only when the tracker carries a LightBackPositionerScript. When an
 * attached boss's HP reaches zero, both lamps are dimmed, the tracker's fire stops and this
 * component switches itself off.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectLightOnSpritte : MonoBehaviour
{
    public GameObject Tracker;
    public ParticleSystem TrackerFire;
    public GameObject FrontLight;
    LightStarterScript FrontStarter;
    public GameObject BackLight;
    LightStarterScript BackStarter;
    tk2dSprite Spritter;
    /// <summary>
    /// OffsetsX and OffsetsY are parallel: entry i of each gives the x and y for the sprite named
    /// in OffsetsX[i].ParamName, so OffsetsY needs at least as many entries as OffsetsX.
    /// </summary>
    public List<FloatsBuilder> OffsetsX = new List<FloatsBuilder>();
    public List<FloatsBuilder> OffsetsY = new List<FloatsBuilder>();
    /// <summary>
    /// Z distance from this object's z, used by FrontOnNormal and BackOnNormal and ignored by
    /// NormalTracking.
    /// </summary>
    public float OffsetZ;
    LightBackPositionerScript BackerLighter;
    BossHealthPointsScript BossLife;
    /// <summary>
    /// True until the first sprite match; it is set only when the tracker has a
    /// LightBackPositionerScript.
    /// </summary>
    bool First;
    
    public enum Modes
    {
        NormalTracking,
        FrontOnNormal,
        BackOnNormal
    }
    public Modes TrackingMode;

    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
        // Overwrites any inspector value, so Tracker must itself have a ParticleSystem.
        TrackerFire = Tracker.GetComponent<ParticleSystem>();

        //  Componentes para las luces
        FrontStarter = FrontLight.GetComponent<LightStarterScript>();
        BackStarter = BackLight.GetComponent<LightStarterScript>();

        //  Si el tracker tiene un comp de lightbackpos, se enciende
        if (Tracker.GetComponent<LightBackPositionerScript>())
        {
            First = true;
            BackerLighter = Tracker.GetComponent<LightBackPositionerScript>();
        }

        if (GetComponent<BossHealthPointsScript>())
        {
            // Stays null without a boss health component, which makes KillerMethod do nothing.
            BossLife = GetComponent<BossHealthPointsScript>();
        }
    }

    private void Update()
    {
        TrackingModeMethod();
        KillerMethod();
    }

    private void KillerMethod()
    {
        if (BossLife != null && BossLife.CurrentHp <= 0)
        {
            FrontStarter.SlowLampKiller();
            BackStarter.SlowLampKiller();
            TrackerFire.Stop();
            // Disabling the component stops Update, so the lamp fade and particle stop happen
            // once.
            enabled = false;
        }
    }

    private void TrackingModeMethod()
    {
        //  Se evalua la lista de sprites offsets
        for (int Numerito = 0; Numerito < OffsetsX.Count; Numerito++)
        {
            //  Si el sprite es el de la evaluacion, se aplican coordenadas y luz trasera
            if (Spritter.CurrentSprite.name == OffsetsX[Numerito].ParamName)
            {
                // X and y come from the lists, while the tracker keeps its current world z, which
                // the mode switch below may replace.
                Tracker.transform.localPosition = new Vector3(OffsetsX[Numerito].ParamValue, OffsetsY[Numerito].ParamValue, Tracker.transform.position.z);

                switch (TrackingMode)
                {
                    case Modes.NormalTracking:
                        break;
                    case Modes.FrontOnNormal:
                        // Example: this z=0 and OffsetZ=0.5 give tracker z -0.5 when unflipped and
                        // 0.5 when flipped; BackOnNormal swaps these.
                        if (!Spritter.FlipX)
                        {
                            Tracker.transform.position
                            = new Vector3(Tracker.transform.position.x, Tracker.transform.position.y, transform.position.z - OffsetZ);
                        }
                        else
                        {
                            Tracker.transform.position
                            = new Vector3(Tracker.transform.position.x, Tracker.transform.position.y, transform.position.z + OffsetZ);
                        }
                        break;
                    case Modes.BackOnNormal:
                        if (!Spritter.FlipX)
                        {
                            Tracker.transform.position
                            = new Vector3(Tracker.transform.position.x, Tracker.transform.position.y, transform.position.z + OffsetZ);
                        }
                        else
                        {
                            Tracker.transform.position
                            = new Vector3(Tracker.transform.position.x, Tracker.transform.position.y, transform.position.z - OffsetZ);
                        }
                        break;
                    default:
                        break;
                }

                if (First)
                {
                    BackerLighter.enabled = true;
                    FrontStarter.LampLitter();
                    BackStarter.LampLitter();
                    First = false;
                }
                // Only the first matching entry is used; with no match the tracker stays where it
                // was.
                break;
            }
        }
    }
}
