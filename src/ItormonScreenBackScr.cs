/*
 * Drives a backdrop sprite behind an enemy fight. Each frame it first matches its facing to the
 * enemy or the player's side, then picks a state from the enemy's combat state. While the enemy is
 * hurting or attacking, the sprite flickers through random BlinkColors at random intervals, and
 * during the attack OnGUI also lays Filter over the whole screen in that colour; otherwise the
 * sprite is held black.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItormonScreenBackScr : MonoBehaviour
{

    public tk2dSprite EnemSpritter;
    tk2dSprite Spritter;
    public EnemyHealthPointsScript EnemScr;
    public ItormonHelperScr HelperScr;
    public Color[] BlinkColors;
    public Texture2D Filter;
    public float ScreenOppacity;
    /// <summary>
    /// Timing slots for the flicker, which needs at least five entries: 0 is the next switch time,
    /// 1 the last switch time, 2 the current time, and 3 and 4 the lower and upper bounds of the
    /// random gap.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public Staters CurrState;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public enum Staters
    {
        Black, Epilepsing
    }



    // Use this for initialization
    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
    }

    // Update is called once per frame
    void Update()
    {
        SpritterManagerM();
        StatesSetterM();
        switch (CurrState)
        {
            case Staters.Black:
                BlackScreenM();
                break;
            case Staters.Epilepsing:
                EpilepsingM();
                break;
        }
    }

    private void OnGUI()
    {
        // The filter takes the sprite's current flicker colour with its alpha replaced by
        // ScreenOppacity, and GUI.depth 4 sets its order among other OnGUI draws.
        if (CurrState == Staters.Epilepsing && EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.OtherAttacking)
        {
            GUI.depth = 4;
            Color Ploucc = Spritter.color;
            Ploucc.a = ScreenOppacity;
            GUI.color = Ploucc;
            GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), Filter);
        }
    }

    void StatesSetterM()
    {
        if(EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hurting || EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.OtherAttacking)
        {
            if(CurrState != Staters.Epilepsing)
            {
                CurrState = Staters.Epilepsing;
            }
        }else if(CurrState != Staters.Black)
        {
            CurrState = Staters.Black;
        }
    }

    void EpilepsingM()
    {
        Values[2].ParamValue = Time.time;
        // Example: with a gap range of 0.05 to 0.2, a switch at time 10 sets the next one
        // somewhere between 10.05 and 10.2, and the colour holds until then.
        if( Values[2].ParamValue > Values[0].ParamValue)
        {
            int Ploucc = Trackingtong.RandomizerMethod(BlinkColors.Length, 0, BlinkColors.Length * 2000, 0);
            MakeColorM(BlinkColors[Ploucc]);
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue);
        }

    }

    void BlackScreenM()
    {
        MakeColorM(Color.black);
    }


    void MakeColorM(Color ToMake)
    {
        // The comparison includes alpha, but the applied colour always forces alpha to 1, so the
        // sprite stays fully opaque whatever alpha the requested colour carries.
        Color ColorHolder = Spritter.color;
        if (ColorHolder != ToMake)
        {
            ColorHolder = new Color(ToMake.r, ToMake.g, ToMake.b, 1f);
            Spritter.color = ColorHolder;
        }
    }

    void SpritterManagerM()
    {

        if (HelperScr.CurrOverState != ItormonHelperScr.OverStaters.BrokenIdle && HelperScr.CurrOverState != ItormonHelperScr.OverStaters.BrokenTalking)
        {
            // While hurting, the backdrop faces the player's side; otherwise it copies the enemy
            // sprite's flip.
            if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hurting)
            {
                if (EnemScr.PlayerLeft)
                {
                    Spritter.FlipX = true;
                }
                else
                {
                    Spritter.FlipX = false;
                }
            }
            else
            {
                Spritter.FlipX = EnemSpritter.FlipX;
            }
        }
        else
        {
            if (HelperScr.FacesLeftBroken)
            {
                Spritter.FlipX = true;
            }
            else
            {
                Spritter.FlipX = false;
            }
            // Disabling the component stops later Update and OnGUI calls, so the facing set here
            // stays put and neither the flicker nor the filter runs until something enables it
            // again.
            this.enabled = false;
        }
     

    }

}
