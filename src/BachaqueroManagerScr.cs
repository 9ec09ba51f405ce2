/*
 * Runs a shopkeeper encounter as a four-state machine that advances by checking, each frame,
 * whether the dialog and store components are enabled. While idle with the player inside the
 * trigger, it shows an icon and, on interaction, turns the two characters to face each other and
 * starts a greeting dialog. When that dialog turns itself off, the store opens. When the store
 * closes, a purchase leads to a closing dialog, and no purchase returns the player to exploring.
 */
using System.Collections.Generic;
using UnityEngine;

public class BachaqueroManagerScr : MonoBehaviour
{
    public GameObject PlayerS;
    public Explore_Movement Explorer;
    public GameObject Bachaco;
    tk2dSprite BachacoSpritter;
    bool PlayerHere;
    public GameObject TalkIcon;
    public GameObject TransTalkIcon;

    /// <summary>
    /// Its stored int marks that the first-time greeting has been shown.
    /// </summary>
    public PrefsBuilderScript FirstTalkPref;

    public GameObject DialogObjt;
    DialogScript Dialogger;
    /// <summary>
    /// Index 0 is the first-time greeting, 1 the repeat greeting and 2 the after-purchase dialog,
    /// so at least three entries are needed.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

    public BachaqueroStoreScr StoreScr;

    public Staters CurrState;

    public PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    
    void OnTriggerEnter(Collider Boxer)
    {
        if (Boxer.gameObject.tag == "Player")
        {
            PlayerHere = true;
        }
    }

    void OnTriggerExit(Collider Boxer)
    {
        if (Boxer.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }

    void Start ()
    {
        PlayerHere = false;
        TalkIcon.SetActive(false);
        TransTalkIcon.SetActive(false);
        BachacoSpritter = Bachaco.GetComponent<tk2dSprite>();
        Dialogger = DialogObjt.GetComponent<DialogScript>();
    }

    void Update ()
    {
        UberM();        
    }

    void UberM()
    {
        // States update only while this call returns true; PlayerS and Explorer are passed by
        // reference so it can fill them.
        if (Trackingtong.PlayerAndExploreFillerM(ref PlayerS, ref Explorer))
        {
            switch (CurrState)
            {
                case Staters.Idle:
                    IdleM();
                    break;

                case Staters.PreStoreTalking:
                    PreStoreTalkingM();
                    break;

                case Staters.StoreActive:
                    ActiveStoreM();
                    break;

                case Staters.PostStoreTalking:
                    PostStoreTalkingM();
                    break;
            }
        }       
    }

    /// <summary>
    /// Goes back to Idle once the closing dialog has turned itself off.
    /// </summary>
    void PostStoreTalkingM()
    {
        if(!Dialogger.enabled)
        {
            CurrState = Staters.Idle;
        }
    }

    void ActiveStoreM()
    {
        if (!StoreScr.enabled)
        {
            if (StoreScr.Purchased == true)
            {
                Dialogger.Dialogs = Dialogs[2].Dialogs;
                Dialogger.enabled = true;
                CurrState = Staters.PostStoreTalking;
            }
            else
            {
                Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                CurrState = Staters.Idle;
            }
        }
    }

    void PreStoreTalkingM()
    {
        // When the greeting has ended, locks the player into interacting, faces both characters
        // again and opens the store; while it runs, both icons stay hidden.
        if (!Dialogger.enabled)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            SprittesPreppingM();
            StoreScr.enabled = true;
            CurrState = Staters.StoreActive;
        }
        else
        {
            Trackingtong.ActionIconEnabler(TalkIcon, false);
            Trackingtong.ActionIconEnabler(TransTalkIcon, false);
        }
    }

    void StartTheStoreM()
    {
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        SprittesPreppingM();

        DialogObjt.transform.position = PlayerS.transform.position;
        // The first-time greeting plays once; the pref is written at once, so every later visit
        // gets the repeat greeting.
        if (PlayerPrefs.GetInt(FirstTalkPref.PrefName) != FirstTalkPref.PrefValue)
        {
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            PlayerPrefs.SetInt(FirstTalkPref.PrefName, FirstTalkPref.PrefValue);
        }
        else
        {
            Dialogger.Dialogs = Dialogs[1].Dialogs;
        }
        Dialogger.enabled = true;
        CurrState = Staters.PreStoreTalking;
    }

    void SprittesPreppingM()
    {
        // Turns the player toward the shopkeeper and flips the shopkeeper's sprite to match, based
        // on which side the player stands on.
        if (PlayerS.transform.position.x < Bachaco.transform.position.x)
        {
            Explorer.left = false;
            Explorer.right = true;
            BachacoSpritter.FlipX = true;
        }
        else
        {
            Explorer.left = true;
            Explorer.right = false;
            BachacoSpritter.FlipX = false;
        }
    }

    void IdleM()
    {
        // Exactly one of the two icons is active: TalkIcon while the player is inside the trigger,
        // TransTalkIcon while outside.
        Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);
        Trackingtong.ActionIconEnabler(TransTalkIcon, !PlayerHere);

        if (PlayerHere)
        {
            if (Trackingtong.CheckIfCanInteract(Explorer))                
            {
                StartTheStoreM();
            }
        }
    }

    public enum Staters
    {
        Idle,
        PreStoreTalking,           
        StoreActive,
        PostStoreTalking,
    }
}
