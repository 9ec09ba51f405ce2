/*
 * Animates one fan of an enemy by swinging its z rotation around the starting angle along Curver,
 * picking a new random duration and amplitude whenever the previous swing ends. A stunned enemy
 * swings through only the first half of the curve and shows the stun animation, while a broken
 * state shows the broken animation and disables the component. It also mirrors the fan's local z
 * so the left and right fans swap depth when the parent sprite is flipped horizontally.
 */
using UnityEngine;

public class PoladroidFanScr : MonoBehaviour
{
    public enum Sides { LeftFan, RightFan }

    private tk2dSpriteAnimator Minator;
    private EnemyHealthPointsScript EnemScr;
    private ItormonHelperScr DeadScr;

    private float BaseRott;

    public string NormalAnim;
    public string StunAnim;
    public string BrokenAnim;

    public float MinRottTime;
    public float MaxRottTime;

    private float Tir;
    private float StartTimeHolder;
    private float MaxTimeHolder;
    private float RottOffset;

    public float MinRottOffset;
    public float MaxRottOffset;

    public AnimationCurve Curver;

    public Sides FanSide;

    private void Start()
    {
        // Rest angle captured once; every swing is an offset from it.
        BaseRott = transform.localRotation.eulerAngles.z;
        Minator = GetComponent<tk2dSpriteAnimator>();

        EnemScr = GetComponentInParent<EnemyHealthPointsScript>();
        DeadScr = GetComponentInParent<ItormonHelperScr>();
    }

    void Update()
    {
        bool Right = true;

        // Broken takes priority over stun; disabling the component stops later Updates, so the fan
        // keeps its last angle.
        if (DeadScr.CurrOverState == ItormonHelperScr.OverStaters.BrokenIdle || DeadScr.CurrOverState == ItormonHelperScr.OverStaters.BrokenTalking)
        {
            EnemScr.Trackington.MakeAnimPlay(Minator, BrokenAnim);
            enabled = false;
        }
        else if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Stunned)
        {
            SlowWorkM();
            EnemScr.Trackington.MakeAnimPlay(Minator, StunAnim);
        }
        else
        {
            NormalWorkM();
            EnemScr.Trackington.MakeAnimPlay(Minator, NormalAnim);
        }

        bool Flipped = DeadScr.GetComponent<tk2dSprite>().FlipX;

        // Unflipped, the left fan keeps z at or below 0 and the right fan at or above 0; flipped
        // swaps these, negating z only when it has the wrong sign.
        if (!Flipped)
        {
            switch (FanSide)
            {
                case Sides.LeftFan:
                    if (transform.localPosition.z > 0f)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z * -1f);
                    }
                    break;
                case Sides.RightFan:
                    if (transform.localPosition.z < 0f)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z * -1f);
                    }
                    break;
            }
        }
        else if (Flipped == Right)
        {
            switch (FanSide)
            {
                case Sides.LeftFan:
                    if (transform.localPosition.z < 0f)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z * -1f);
                    }
                    break;
                case Sides.RightFan:
                    if (transform.localPosition.z > 0f)
                    {
                        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z * -1f);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Same timing as NormalWorkM but samples the curve at half the normalised time, so midway
    /// through a swing it reads Curver at 0.25 and a stun swing covers only the curve's first half.
    /// </summary>
    private void SlowWorkM()
    {
        Tir = Time.time;
        // On the frame a swing ends the fan keeps its last rotation while a new duration and
        // offset are drawn; MaxTimeHolder starts at 0, so the first frame always draws.
        if (Tir > MaxTimeHolder)
        {
            StartTimeHolder = Tir;
            MaxTimeHolder = StartTimeHolder + UnityEngine.Random.Range(MinRottTime, MaxRottTime);
            RottOffset = UnityEngine.Random.Range(MinRottOffset, MaxRottOffset);
        }
        else
        {
            transform.localRotation = Quaternion.Euler(0f, 0f, BaseRott + (RottOffset * Curver.Evaluate(Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir) * 0.5f)));
        }
    }
    
    private void NormalWorkM()
    {
        Tir = Time.time;
        if (Tir > MaxTimeHolder)
        {
            StartTimeHolder = Tir;
            MaxTimeHolder = StartTimeHolder + UnityEngine.Random.Range(MinRottTime, MaxRottTime);
            RottOffset = UnityEngine.Random.Range(MinRottOffset, MaxRottOffset);
        }
        else
        {
            // Offset is RottOffset times Curver at the swing's progress from 0 to 1; 2 s into a 4
            // s swing with offset 20 and a curve value of 1 at 0.5, the fan sits 20 degrees off
            // rest.
            transform.localRotation = Quaternion.Euler(0f, 0f, BaseRott + (RottOffset * Curver.Evaluate(Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir))));
        }
    }
}
