/*
 * A lock on a side door: when the player interacts while holding ItemId, it consumes the item,
 * plays an opening animation, spawns a random burst of pooled explosion effects, plays a boom
 * animation, then enables the door and deactivates itself. Without the item it runs a dialog and
 * returns to Idle when that ends. The door's CastleSideDoorScr, its icon and collider stay
 * disabled from Start until DoneM. Animation-driven steps advance through tk2d AnimationCompleted
 * callbacks rather than in Update. LockPref is saved on success, so on later Starts the lock just
 * deactivates.
 */
using System.Collections.Generic;
using UnityEngine;

public class SideDoorLockScr : MonoBehaviour
{
    public PrefsBuilderScript LockPref;
    public int ItemId;

    public enum Staters
    {
        Idle,
        Exploding,
        Done,
        Opening,
        Booming,
        Talking
    }

    public Staters CurrState;
    /// <summary>
    /// Read by fixed index: 0 boom end time, 1 next spawn time, 2-3 boom length range, 4-5 spawn
    /// interval range, 6 running z offset, 7 z step, 8-9 x and y spread; at least ten entries are
    /// needed.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    private tk2dSpriteAnimator Minator;
    public string IdleAnim;
    public string OpeningAnim;
    public string BoomAnim;

    public GameObject DoorObjt;
    private CastleSideDoorScr DoorScr;
    private GameObject DoorIcon;
    private BoxCollider DoorColl;

    public GameObject ActionIcon;
    private bool PlayerHere;
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private PlayerInventory Invent;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    //Hard Booming Sounders
    public AudioClip OpeningSound;
    public AudioClip BoomSound;

    public Component BoomsFab;

    private void OnTriggerEnter(Collider Detektor)
    {
        // Components are cached on the first Player contact; OnTriggerStay repeats this so
        // PlayerHere is restored each physics step while the player is inside.
        if(Detektor.gameObject.tag == "Player")
        {
            if(Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Invent = PlayerS.GetComponent<PlayerInventory>();
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }

            PlayerHere = true;
        }
    }

    private void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Invent = PlayerS.GetComponent<PlayerInventory>();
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

    private void Start()
    {
        if(PlayerPrefs.GetInt(LockPref.PrefName) == LockPref.PrefValue)
        {
            // An already-unlocked lock skips pooling and leaves the door untouched.
            gameObject.SetActive(false);
        }
        else
        {
            ObjectPool.CreatePool<Component>(BoomsFab);

            CurrState = Staters.Idle;
            Minator = gameObject.GetComponent<tk2dSpriteAnimator>();
            Minator.Play(IdleAnim);
            DoorScr = DoorObjt.GetComponent<CastleSideDoorScr>();
            DoorIcon = DoorScr.ActionIcon;
            DoorColl = DoorObjt.GetComponentInChildren<BoxCollider>();
            // The door is held inactive until DoneM re-enables it.
            DoorScr.CurrState = CastleSideDoorScr.TeleporterStates.Inactive;
            DoorScr.enabled = false;
            DoorIcon.SetActive(false);
        }
    }

    private void Update()
    {
        UberM();
    }

    private void UberM()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                {
                    IdleM();
                }
                break;

            case Staters.Talking:
                {
                    TalkingM();
                }
                break;

            case Staters.Opening:
                {
                    OpeningM();
                }
                break;

            case Staters.Booming:
                {
                    BoomingM();
                }
                break;

            case Staters.Exploding:
                {
                    ExplodingM();
                }
                break;

            case Staters.Done:
                {
                    DoneM();
                }
                break;
        }
    }

    private void TalkingM()
    {
        // Once the dialog is disabled the lock is back in Idle and can be used again.
        if(gameObject.GetComponent<DialogScript>().enabled == false)
        {
            CurrState = Staters.Idle;
        }
    }

    private void BoomingM()
    {
        float Waitor = Time.time;

        // The end time is checked first; until then an effect spawns whenever the time passes
        // Values[1], which is not reset when booming starts, so a past value spawns one on the
        // first Booming frame.
        if(Waitor > Values[0].ParamValue)
        {
            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, BoomSound);

            Minator.Play(BoomAnim);

            CurrState = Staters.Exploding;
        }
        else if(Waitor > Values[1].ParamValue)
        {
            // Each spawn sits Values[7] further along negative z than the last, e.g. step 0.01
            // gives offsets 0.01, 0.02, 0.03.
            Values[6].ParamValue += Values[7].ParamValue;

            //Just spawns the boom thingies
            ObjectPool.Spawn<Component>(BoomsFab, new Vector3(transform.position.x + Random.Range(-Values[8].ParamValue, Values[8].ParamValue),
                transform.position.y + Random.Range(-Values[9].ParamValue, Values[9].ParamValue), transform.position.z - Values[6].ParamValue));

            // The next spawn comes a random interval between Values[4] and Values[5] later.
            Values[1].ParamValue = Waitor + Random.Range(Values[4].ParamValue, Values[5].ParamValue);
        }
    }

    private void OpeningM()
    {
        ActionIcon.SetActive(false);

        // AnimationCompleted is a single assigned delegate, re-set every frame while Opening; the
        // state changes only when the opening clip finishes.
        Minator.AnimationCompleted = OpeningDelgator;
    }

    private void OpeningDelgator(tk2dSpriteAnimator Minatora, tk2dSpriteAnimationClip Clipper)
    {
        // The boom phase lasts a random time between Values[2] and Values[3] from the end of the
        // opening clip, and the z offset restarts at zero.
        Values[0].ParamValue = Time.time + Random.Range(Values[2].ParamValue, Values[3].ParamValue);
        Values[6].ParamValue = 0; //Zer0ing The Boom Fab Ting
        CurrState = Staters.Booming;
    }

    private void DoneM()
    {
        Trackingtong.PlayEureka();
        DoorScr.CurrState = CastleSideDoorScr.TeleporterStates.Idling;
        DoorScr.enabled = true;
        DoorIcon.SetActive(false);
        DoorColl.enabled = true;
        // DoneM runs once because the object is deactivated at the end of it.
        gameObject.SetActive(false);
    }

    private void ExplodingM()
    {
        ActionIcon.SetActive(false);

        // The callback is swapped so that the end of the boom clip, not the opening clip, leads to
        // Done.
        Minator.AnimationCompleted = ExplodingDelgator;
    }

    private void ExplodingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        CurrState = Staters.Done;
    }

    private void IdleM()
    {
        ActionIcon.SetActive(PlayerHere);

        if(PlayerHere && Trackingtong.CheckIfCanInteract(Explorer) == true)
        {
            EnterPressM();
        }
    }

    private void EnterPressM()
    {
        // The item is removed and LockPref saved at once, before any animation plays.
        if(Invent.CheckIfInventoryContains(ItemId) == true)
        {
            Trackingtong.PlayOneShotOnSecondary(OpeningSound);

            Invent.RemoveItem(ItemId);
            PlayerPrefs.SetInt(LockPref.PrefName, LockPref.PrefValue);

            Minator.Play(OpeningAnim);
            // The lock's own collider is turned off so it stops taking trigger events.
            gameObject.GetComponent<Collider>().enabled = false;

            CurrState = Staters.Opening;
        }
        else
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            // Strict comparison: a player at the same x is turned right.
            if (PlayerS.transform.position.x > gameObject.transform.position.x)
            {
                Explorer.left = true;
                Explorer.right = false;
            }
            else
            {
                Explorer.left = false;
                Explorer.right = true;
            }

            gameObject.GetComponent<DialogScript>().enabled = true;
            ActionIcon.SetActive(false);

            CurrState = Staters.Talking;
        }
    }
}
