/*
 * A full-screen white flash: OnGUI draws WhiteFilter over the whole screen tinted by Colort, whose
 * alpha rises by a fixed step each frame to MaxOppacity, holds for a random time and falls back to
 * zero, after which the object returns to ObjectPool. Crossing half of MaxOppacity on the way up
 * makes one damage attempt, and if the player was not hurt by it and is still fighting, the end of
 * the fade grants StaminaRegen stamina.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoladroidFlashFabScr : MonoBehaviour
{
    public enum Staters { FadingIn = 0, Holding = 2, FadingOut = 3 }

    private GameObject PlayerS;
    private Explore_Movement Explorer;

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public Texture2D WhiteFilter;
    private Color Colort = Color.white;

    public int Damage;

    /// <summary>
    /// Hitted marks that the damage attempt has been made; HittedPlayer that it actually hurt the
    /// player.
    /// </summary>
    private bool Hitted;
    private bool HittedPlayer;

    public float StaminaRegen;

    [Range(0f, 1f)]
    public float MaxOppacity;

    public Staters CurrState;

    private void OnEnable()
    {
        if (Explorer == null)
        {
            PlayerS = GameObject.FindGameObjectWithTag("Player");
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        Colort.a = 0f;
        Hitted = false;
        HittedPlayer = false;
        CurrState = Staters.FadingIn;
    }

    void Update()
    {
        UberM();
    }

    private void OnGUI()
    {
        // Sets the draw order against other OnGUI drawing; lower depths draw on top.
        GUI.depth = 6;
        GUI.color = Colort;
        GUI.DrawTexture(new Rect(0f, 0f, (float)Screen.width, (float)Screen.height), WhiteFilter);
    }

    private void UberM()
    {
        switch (CurrState)
        {
            case Staters.FadingIn:
                FadingInM();
                break;
            case Staters.Holding:
                HoldingM();
                break;
            case Staters.FadingOut:
                FadingOutM();
                break;
        }
    }

    private void DamagePlayerM()
    {
        // Skipped when Damage is not positive or the player is already hurting, damaged, bursting
        // or ducking, so ducking dodges the flash.
        if (Damage > 0 &&
            !HittedPlayer &&
            Explorer.Fight_States != Explore_Movement.Fighting_States.Hurting &&
            Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting &&
            Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Ducking &&
            Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
        {
            PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
            if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
            {
                Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting;
                Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                HittedPlayer = true;
            }
        }
    }

    private void FadingOutM()
    {
        float NowAlpha = Colort.a;
        if (NowAlpha <= 0f)
        {
            // Stamina goes to the player only when the flash could hurt, Damage above 0, but did
            // not.
            if (!HittedPlayer && Damage > 0 && Explorer.Over_State == Explore_Movement.Player_States.Fighting)
            {
                PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRegen);
            }
            ObjectPool.Recycle<Transform>(transform);
        }
        else
        {
            // Falls by Values[6] per frame; the first frame at or below zero recycles the object.
            NowAlpha -= Values[6].ParamValue;
            Colort.a = NowAlpha;
        }
    }

    private void HoldingM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            CurrState = Staters.FadingOut;
        }
    }

    private void FadingInM()
    {
        float NowAlpha = Colort.a;
        if (NowAlpha >= MaxOppacity)
        {
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            // The hold lasts a random Values[4] to Values[5] seconds from the moment full opacity
            // is reached.
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[4].ParamValue, Values[5].ParamValue);
            CurrState = Staters.Holding;
        }
        else
        {
            NowAlpha += Values[3].ParamValue;
            // With MaxOppacity 1 and a step of 0.2, alpha runs 0.2, 0.4, 0.6, so the single
            // attempt happens on the third frame.
            if (!Hitted && NowAlpha > (MaxOppacity / 2f))
            {
                DamagePlayerM();
                Hitted = true;
            }
            Colort.a = NowAlpha;
        }
    }
}
