/*
 * A trigger-driven state machine. The trigger callbacks record whether the player is inside and
 * keep its movement component from first contact. Update lets the chest open only in ClosedIdle,
 * once the player can interact. OpenM saves the pref, plays the sound and the opening clip, and
 * grants the health. The animator's completion callback then moves the chest to OpenIdle. Start
 * picks the first state from the pref and fetches the animator that OpenM and the callback rely
 * on.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A chest the player opens with the action button. ChestUsePref 0 means opened (the chest then
/// loads open); any other value means still closed, so new games must seed it. Opening gives a
/// max-health upgrade, as PlayerTrackingFunctions.HowManyHealthUpgradesM counts opened chests.
/// Anims: 0 closed idle, 1 opening, 2 open idle.
/// </summary>
public class NeoChestScr : MonoBehaviour
{
    public enum Staters { ClosedIdle, Opening, OpenIdle }
    public Staters CurrState;
    public string ChestUsePref;
    public GameObject ActionIcon;
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    public AudioClip OpeningSound;

    bool PlayerHere;
    GameObject PlayerS;
    Explore_Movement Explorer;
    tk2dSpriteAnimator Minator;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }

    /// <summary>
    /// Repeats the enter check on every physics step, so PlayerHere turns true again for a player
    /// who stays inside.
    /// </summary>
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }

    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }

    void Start()
    {
        Minator = GetComponent<tk2dSpriteAnimator>();
        if (PlayerPrefs.GetInt(ChestUsePref) == 0)
        {
            Minator.Play(Anims[2].Text);
            CurrState = Staters.OpenIdle;
        }
        else
        {
            Minator.Play(Anims[0].Text);
            CurrState = Staters.ClosedIdle;
        }
    }

    void Update()
    {
        switch (CurrState)
        {
            case Staters.ClosedIdle:
                Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
                // Only ClosedIdle checks for interaction, so the upgrade is given once per closed
                // chest; Opening and OpenIdle just hide the icon.
                if (PlayerHere && Trackingtong.CheckIfCanInteract(Explorer))
                {
                    OpenM();
                }
                break;
            case Staters.Opening:
                Trackingtong.ActionIconEnabler(ActionIcon, false);
                break;
            case Staters.OpenIdle:
                Trackingtong.ActionIconEnabler(ActionIcon, false);
                break;
        }
    }

    void OpenM()
    {
        // Saved before the animation, so leaving mid-opening still loads the chest open.
        PlayerPrefs.SetInt(ChestUsePref, 0);
        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, OpeningSound);
        Minator.Play(Anims[1].Text);
        // Assigning rather than adding replaces any earlier completion handler on this animator.
        Minator.AnimationCompleted = OpeningDelgator;
        Trackingtong.UpgradePlayerHpM();
        CurrState = Staters.Opening;
    }

    void OpeningDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        // Cleared first so that the open idle clip finishing never calls this handler again.
        Minator.AnimationCompleted = null;
        Minator.Play(Anims[2].Text);
        CurrState = Staters.OpenIdle;
    }
}
