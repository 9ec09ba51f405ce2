/*
 * Toggles a set of blue and yellow gates when the player interacts with this lever inside its
 * trigger. The trigger callbacks record the player's presence and cache its movement component.
 * Update then drives two states: Idle waits for an interaction, and Using holds the player in the
 * Interacting state until a timer runs out. An interaction reverses each blocker found under
 * GatesParent, starts a looping gate sound that SoundingDetectM stops once the blockers settle,
 * shakes the camera, and flips the sprite colour, copying it to every sprite under the lever's
 * parent.
 */
using System.Collections.Generic;
using UnityEngine;

public class BandY_LeversScr : MonoBehaviour
{

    //tracking variables
    List <BandY_LeversScr> Levers = new List<BandY_LeversScr>();
    public GameObject GatesParent;
    /// <summary>
    /// Filled once in IniM from GatesParent's children. BlockersSetterM and SoundingDetectM both
    /// walk it, so GatesParent must be assigned before Start.
    /// </summary>
    BlueYellowBlockerScr[] Blockers;
    /// <summary>
    /// Holds every tk2dSprite under this lever's parent, including this lever's own sprite, so the
    /// colour set in EnterPressM is copied to the whole group.
    /// </summary>
    List<tk2dSprite> OtherSpritters = new List<tk2dSprite>();
    tk2dSprite Spritter;
    public GameObject Icon;
    /// <summary>
    /// Set only by the trigger callbacks, which also cache Explorer; IdleM relies on that before it
    /// reads Explorer.
    /// </summary>
    bool PlayerHere;
    public string YellowSprite;
    public string BlueSprite;

    GameObject PlayerS;
    Explore_Movement Explorer;

    public float ShakeOffset;
    public float ShakeTime;
    public AnimationCurve ShakeCurve;

    //sounds
    public bool Sounding;
    public AudioClip UsingSound;
    public AudioClip UnUsingSound;
    public AudioClip ShakingSound;
    public AudioClip GatesMovingSound;
    public AudioClip GatesStoppingSound;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //misc
    public bool Different;

    public enum Staters
    {
        Idle,
        Using,
    };

    public Staters CurrState;

    private void OnTriggerEnter(Collider Detektor)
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
    /// Repeats the enter logic on every physics step while the player overlaps, so the flag and
    /// cached components are also set for a player who is already inside.
    /// </summary>
    private void OnTriggerStay(Collider Detektor)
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
    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }


    // Use this for initialization
    void Start ()
    {
        IniM();
        Spritter = GetComponent<tk2dSprite>();
        // Different picks the starting colour; EnterPressM later toggles from whichever colour is
        // shown.
        if (Different == true)
        {
            Spritter.SetSprite(YellowSprite);
        }
        else
        {
            Spritter.SetSprite(BlueSprite);
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        UberM();
	}

    /// <summary>
    /// Time.time at which the Using state ends, set by EnterPressM.
    /// </summary>
    float  Maxtime;
    void UberM ()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                // The action icon shows only while the lever is idle and the player is inside the
                // trigger.
                Trackingtong.ActionIconEnabler(Icon, PlayerHere);
                IdleM();

            break;
            case Staters.Using:
                Trackingtong.ActionIconEnabler(Icon, false);
                UsingM();
                break;
        }
        // Runs in both states, so the gate sound can still be stopped after the lever has returned
        // to Idle.
        SoundingDetectM();
    }

    void SoundingDetectM ()
    {
        if (Sounding == true)
        {
            bool Done = true;
            // Done stays true only if every blocker is Hidden or Outside. With an empty Blockers
            // array, the stop sound plays on the same frame the lever is pulled.
            for (int i = 0;  i < Blockers.Length; i++)
            {
                if (Blockers[i].CurrState != BlueYellowBlockerScr.Staters.Hidden &&
                    Blockers[i].CurrState != BlueYellowBlockerScr.Staters.Outside
                    )
                {
                    Done = false;
                    break;
                }
            }
            if (Done == true)
            {
                Trackingtong.StopLoopedInSecondary();
                Trackingtong.PlayOneShotOnSecondary(GatesStoppingSound);
                // Clearing the flag makes the stop sound play once per pull.
                Sounding = false;
            }
        }
    }
    void UsingM()
    {

        if (Time.time > Maxtime)
        {
            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, UnUsingSound);
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            CurrState = Staters.Idle;
        }
    }
    void IdleM()
    {
        if (PlayerHere == true)
        {
            if (Trackingtong.CheckIfCanInteract(Explorer) == true)
            {
                EnterPressM();
            }
        }
    }

    void EnterPressM ()
    {
        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, UsingSound);
        Trackingtong.PlayLoopedInSecondary(GatesMovingSound);
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        // Example: a pull at Time.time 10 with ShakeTime 2 gives Maxtime 13, and UsingM releases
        // the player on the first frame after that.
        Maxtime = ShakeTime + 1 + Time.time;
        CurrState = Staters.Using;
        // BlockersSetterM also sets Sounding, and SoundingDetectM runs later in this same UberM
        // call.
        BlockersSetterM();
        Trackingtong.ShakeTheCamM(ShakeOffset, ShakeTime, ShakeCurve);
        // If the current sprite matches neither name, it is left unchanged, and that name is still
        // copied to the group below.
        if (Spritter.CurrentSprite.name == YellowSprite)
        {
            Spritter.SetSprite(BlueSprite);
        }
        else if (Spritter.CurrentSprite.name == BlueSprite)
        {
            Spritter.SetSprite(YellowSprite);
        }
        MakeLeversSpritters(Spritter.CurrentSprite.name);
    }
    /// <summary>
    /// The parameter is a sprite name and hides the Spritter field inside this method.
    /// </summary>
    void MakeLeversSpritters (string Spritter)
    {
        for (int i = 0; i < OtherSpritters.Count; i++)
        {
            OtherSpritters[i].SetSprite(Spritter);
        }
    }

    void BlockersSetterM()
    {
        for (int i = 0; i < Blockers.Length; i++)
        {
            // Each blocker is sent the opposite way. Hidden and Hidding become UnHidding, while
            // Outside and UnHidding become Hidding, so a pull during motion reverses it. Other
            // states are left as they are.
            switch (Blockers[i].CurrState)
            {
                case BlueYellowBlockerScr.Staters.Hidden:
                    Blockers[i].MakeState(BlueYellowBlockerScr.Staters.UnHidding);
                    break;
                case BlueYellowBlockerScr.Staters.Hidding:
                    Blockers[i].MakeState(BlueYellowBlockerScr.Staters.UnHidding);
                    break;
                case BlueYellowBlockerScr.Staters.Outside:
                    Blockers[i].MakeState(BlueYellowBlockerScr.Staters.Hidding);
                    break;
                case BlueYellowBlockerScr.Staters.UnHidding:
                    Blockers[i].MakeState(BlueYellowBlockerScr.Staters.Hidding);
                    break;
            }
        }
        Sounding = true;
    }

    void IniM()
    {
        Blockers = GatesParent.GetComponentsInChildren<BlueYellowBlockerScr>();
        // GetComponentsInChildren includes the parent itself and this lever, so Levers contains
        // this script and OtherSpritters contains this lever's own sprite. transform.parent must
        // exist.
        Transform[] KidsS = transform.parent.GetComponentsInChildren<Transform>();
        for (int i = 0; i < KidsS.Length; i++)
        {
            if(KidsS[i].GetComponent<BandY_LeversScr>())
            {
                Levers.Add(KidsS[i].GetComponent<BandY_LeversScr>());
            }
            if (KidsS[i].GetComponent<tk2dSprite>())
            {
                OtherSpritters.Add(KidsS[i].GetComponent<tk2dSprite>());
            }
        }
    }
}
