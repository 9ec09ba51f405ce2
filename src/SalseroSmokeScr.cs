/*
 * Drives one pooled smoke sprite. On enable it randomizes flips, scale, drift speed, fade speed
 * and free opacity. Each frame it moves sideways, eases its alpha toward a target picked by state
 * and scene type, and recycles itself after fading. SalseroDependent smokes watch
 * SalserissimoManagerScr: they go see-through while the boss is in certain back states and fade
 * out at FinalFalling. When a smoke fades for any other reason, it asks the matching smoke manager
 * to spawn a replacement, which keeps the cloud population steady.
 */
using UnityEngine;

public class SalseroSmokeScr : MonoBehaviour
{
    public tk2dSprite Spritter;
    public Vector3 BaseSizeVect;
    public float SizerOffset;
    public float MinSpeed;
    public float MaxSpeed;
    private float ActSpeed;
    public float MinFadeSpeed;
    public float MaxFadeSpeed;
    private float ActFadeSpeed;
    public float MinFreOppacity;
    public float MaxFreeOppacity;
    private float CurrFreeOppacity;

    public enum Directions
    {
        GoingLeft,
        GoingRight
    };
    public enum SmokeStates
    {
        Normal,
        SeeThrough,
        Fading
    };
    public enum ScenesTypes
    {
        SalseroDependent,
        FreeSmoker,
        SalseroDependent2
    };

    public SmokeStates CurrSmokeState;
    public Directions Direction;

    public float MinX;
    public float MaxX;

    private SalserissimoManagerScr Manager;
    private SalserissimoManagerScr.BackCombatStates PreCombatter;

    public int FinalSMokeIntLayer;
    public ScenesTypes Type;

    private bool Goner;

    void OnEnable()
    {
        // Random.Range with ints excludes the max, so 1000 of the 2000 values pass: a 50% chance
        // for each flip.
        if(Random.Range(0, 2000) < 1000)
        {
            Spritter.FlipX = true;
        }
        else
        {
            Spritter.FlipX = false;
        }

        if (Random.Range(0, 2000) < 1000)
        {
            Spritter.FlipY = true;
        }
        else
        {
            Spritter.FlipY = false;
        }
        CurrSmokeState = SmokeStates.Normal;
        PreCombatter = SalserissimoManagerScr.BackCombatStates.Inactive;
        // The same offset goes on x and y. With base 1 and SizerOffset 0.2, each side lands
        // between 0.8 and 1.2 and z is unchanged.
        float RandSizer = Random.Range(-SizerOffset, SizerOffset);
        this.transform.localScale = new Vector3(BaseSizeVect.x + RandSizer, BaseSizeVect.y + RandSizer, BaseSizeVect.z);
        ActSpeed = Random.Range(MinSpeed, MaxSpeed);
        ActFadeSpeed = Random.Range(MinFadeSpeed, MaxFadeSpeed);
        CurrFreeOppacity = Random.Range(MinFreOppacity, MaxFreeOppacity);
    }

    void Update()
    {
        UberM();
    }

    void UberM()
    {
        // State is updated before movement and opacity, so a transition takes effect on the same
        // frame.
        StaterM();
        MoverM();
        switch (CurrSmokeState)
        {
            case SmokeStates.Normal:
                switch (Type)
                {
                    case ScenesTypes.SalseroDependent: MakeOppacityM(0.35f);
                        break;
                    case ScenesTypes.SalseroDependent2: MakeOppacityM(0.05f);
                        break;
                    case ScenesTypes.FreeSmoker: MakeOppacityM(CurrFreeOppacity);
                        break;
                }
                NormalM();
                break;
            case SmokeStates.SeeThrough:
                // FreeSmoker has no see-through case, so its alpha stays where it was while in
                // SeeThrough.
                switch (Type)
                {
                    case ScenesTypes.SalseroDependent: MakeOppacityM(0.1f);
                        break;
                    case ScenesTypes.SalseroDependent2: MakeOppacityM(0.02f);
                        break;
                }
                break;
            // Alpha eases toward 0, and FadingM recycles the smoke once it drops to 0.1 or below.
            case SmokeStates.Fading: MakeOppacityM(0f);
                FadingM();
                break;
        }
    }

    void StaterM()
    {
        // Only SalseroDependent consults the boss manager. FreeSmoker and SalseroDependent2 change
        // state only through NormalM's edge checks.
        switch (Type)
        {
            case ScenesTypes.SalseroDependent: SalseroDependentSmokerStaterM();
                break;
            case ScenesTypes.FreeSmoker:
                break;
        }
    }

    void SalseroDependentSmokerStaterM()
    {
        // The manager is looked up by name on the first call, and its state is read from the next
        // frame on.
        if(Manager == null)
        {
            Manager = GameObject.Find("Salserissimo Manager").GetComponent<SalserissimoManagerScr>();
        }
        else if(Manager.OverCombatState == SalserissimoManagerScr.OverCombatStates.FinalFalling)
        {
            // Goner marks a smoke ended by the boss's fall, so FadingM recycles it without
            // spawning a replacement.
            if(Goner == false)
            {
                Goner = true;
                CurrSmokeState = SmokeStates.Fading;
            }
        }
        else if (Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.Dancing ||
            Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.Eating ||
            Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.Enterable ||
            Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.Falling ||
            Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.Hurting)
        {
            // PreCombatter records the last state applied, with Dancing standing for see-through
            // and Inactive for normal. This makes the switch happen once per change of the boss
            // state instead of every frame.
            if(PreCombatter != SalserissimoManagerScr.BackCombatStates.Dancing)
            {
                CurrSmokeState = SmokeStates.SeeThrough;
                PreCombatter = SalserissimoManagerScr.BackCombatStates.Dancing;
            }
        }
        else
        {
            if(PreCombatter != SalserissimoManagerScr.BackCombatStates.Inactive)
            {
                CurrSmokeState = SmokeStates.Normal;
                PreCombatter = SalserissimoManagerScr.BackCombatStates.Inactive;
            }
        }
    }

    void MoverM()
    {
        switch (Direction)
        {
            case Directions.GoingLeft: this.transform.Translate(Vector3.left * ActSpeed * Time.deltaTime);
                break;
            case Directions.GoingRight: this.transform.Translate(Vector3.right * ActSpeed * Time.deltaTime);
                break;
        }
    }

    void MakeOppacityM(float TargetOpp)
    {
        // Eases alpha by a fixed fraction per frame: from 1 toward 0.35 with ActFadeSpeed 0.1, the
        // first frame gives 0.935.
        float OppNew = Mathf.Lerp(Spritter.color.a, TargetOpp, ActFadeSpeed);
        Spritter.color = new Color(Spritter.color.r, Spritter.color.g, Spritter.color.b, OppNew);
    }

    void FadingM()
    {
        if(Spritter.color.a <= 0.1f)
        {
            if (Goner == false)
            {
                switch (Type)
                {
                    case ScenesTypes.SalseroDependent:
                        if (GameObject.Find("Back Smoke Manager"))
                        {
                            GameObject.Find("Back Smoke Manager").GetComponent<SalseroSmokeManagerScr>().SpawnSmokeOnDispM();
                        }
                        break;
                    case ScenesTypes.SalseroDependent2:
                        if (GameObject.Find("Front Smoke Manager"))
                        {
                            GameObject.Find("Front Smoke Manager").GetComponent<SalseroSmokeManagerScr>().SpawnSmokeOnDispM();
                        }
                        break;
                    case ScenesTypes.FreeSmoker:
                        if (FinalSMokeIntLayer != 0)
                        {
                            // FreeSmoker finds its manager by name, appending FinalSMokeIntLayer
                            // when it is not 0.
                            GameObject.Find("Pseudo Clouds Manager " + FinalSMokeIntLayer).GetComponent<SalseroSmokeManagerScr>().SpawnSmokeOnDispM();
                        }
                        else
                        {
                            GameObject.Find("Pseudo Clouds Manager").GetComponent<SalseroSmokeManagerScr>().SpawnSmokeOnDispM();
                        }
                        break;
                }
            }
            // Hands the smoke back to ObjectPool.
            ObjectPool.Recycle(this.transform);
        }
    }

    void NormalM()
    {
        switch (Direction)
        {
            case Directions.GoingLeft: 
                // Leaving the drift range starts the fade; this check runs only in the Normal
                // state.
                if(this.transform.position.x <= MinX)
                {
                    CurrSmokeState = SmokeStates.Fading;
                }
                break;
            case Directions.GoingRight: 
                if(this.transform.position.x >= MaxX)
                {
                    CurrSmokeState = SmokeStates.Fading;
                }
                break;
        }
    }

}
