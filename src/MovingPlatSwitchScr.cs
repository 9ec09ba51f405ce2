/*
 * Runs the lever as a three-state machine that never returns to Idle. While Idle, it shows the
 * action icon whenever the player is inside the trigger, and starts the use when
 * CheckIfCanInteract allows. Using hides the icon and waits until EndTime passes. AtDest is final
 * and keeps the icon hidden. The trigger callbacks keep PlayerHere and the cached PlayerS/Explorer
 * pair current. Both EnterPressM and StartPlatsM switch the sprite and set Active on every
 * controlled platform.
 */
using UnityEngine;

/// <summary>
/// Lever that sets ControlledPlats moving (their MovingPlatformScript made Active). Using it holds
/// the player in Interacting for UseTime seconds, then frees them and reports AtDest, which
/// Nameles5AfterLeverScr waits for. StartPlatsM starts the platforms straight away, for a lever
/// already used in an earlier visit.
/// </summary>
public class MovingPlatSwitchScr : MonoBehaviour
{
    public enum Staters { Idle, Using, AtDest }
    public Staters CurrState;

    public GameObject[] ControlledPlats;
    public GameObject ActionIcon;
    public string IdleSprite;
    public string UsedSprite;
    public AudioClip UsingSound;
    public float UseTime;

    /// <summary>
    /// Absolute Time.time at which Using ends. For example, a lever used at 12.0 with UseTime 1.5
    /// gets 13.5, and the player is freed on the first frame after that.
    /// </summary>
    float EndTime;
    bool PlayerHere;
    GameObject PlayerS;
    Explore_Movement Explorer;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // The player reference is cached on first contact and never replaced, so a second
            // object tagged Player would leave it pointing at the first.
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }

    void OnTriggerStay(Collider Detektor)
    {
        // Does the same work as OnTriggerEnter on each physics step, so PlayerHere stays true for
        // as long as the player remains inside.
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
            // Only the flag is cleared. PlayerS and Explorer stay cached, and Update still uses
            // Explorer when Using ends.
            PlayerHere = false;
        }
    }

    // Awake, so the platforms are held before Nameles5AfterLeverScr's Start may call StartPlatsM.
    void Awake()
    {
        // Every entry of ControlledPlats needs a MovingPlatformScript, or PlatsActiveM throws here
        // on the first frame.
        PlatsActiveM(false);
        GetComponent<tk2dSprite>().SetSprite(IdleSprite);
        CurrState = Staters.Idle;
    }

    void Update()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
                // Both trigger callbacks set Explorer before they set PlayerHere, and the && keeps
                // CheckIfCanInteract from running while the player is away.
                if (PlayerHere && Trackingtong.CheckIfCanInteract(Explorer))
                {
                    EnterPressM();
                }
                break;
            case Staters.Using:
                Trackingtong.ActionIconEnabler(ActionIcon, false);
                if (Time.time > EndTime)
                {
                    // This is the only place the player is returned to Exploring, so the
                    // Interacting lock set in EnterPressM lifts only once Using reaches its end.
                    Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                    CurrState = Staters.AtDest;
                }
                break;
            case Staters.AtDest:
                Trackingtong.ActionIconEnabler(ActionIcon, false);
                break;
        }
    }

    void EnterPressM()
    {
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, UsingSound);
        GetComponent<tk2dSprite>().SetSprite(UsedSprite);
        PlatsActiveM(true);
        EndTime = Time.time + UseTime;
        CurrState = Staters.Using;
    }

    public void StartPlatsM()
    {
        // Skips the sound, the Using wait and the player lock. It never touches Explorer or
        // EndTime, so it works before any player has entered the trigger.
        GetComponent<tk2dSprite>().SetSprite(UsedSprite);
        PlatsActiveM(true);
        CurrState = Staters.AtDest;
    }

    void PlatsActiveM(bool Actives)
    {
        for (int i = 0; i < ControlledPlats.Length; i++)
        {
            ControlledPlats[i].GetComponent<MovingPlatformScript>().Active = Actives;
        }
    }
}
