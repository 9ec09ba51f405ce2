/*
 * An NPC that wants a set of inventory items: when the player stands in its trigger and can
 * interact, it picks one of four dialog sets from saved PlayerPrefs and the inventory, starts the
 * DialogScript, and waits in a talking state until that script is disabled. Idle also finds the
 * player and its components over successive frames before any interaction is allowed. Progress is
 * saved in two prefs, FirstTalkPref after the first talk and DonePref after the items are handed
 * over, and DonePref also shows the showcase objects at Start. The reward prefab is pooled at
 * Start and spawned at most once per Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class SideChilliNpcSCr : MonoBehaviour
{
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private PlayerInventory Inventy;
    private tk2dSprite Spritter;
    public PrefsBuilderScript FirstTalkPref;
    public PrefsBuilderScript DonePref;

    /// <summary>
    /// Item IDs that must all be in the inventory; an empty array counts as satisfied.
    /// </summary>
    public int[] IDsOfWant;
    public GameObject[] ShowcaseChillies;

    /// <summary>
    /// Indexed by MakeTalkM: 0 first talk, 1 items missing, 2 items handed over, 3 already done, so
    /// at least four entries are needed.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

    private bool PlayerHere;
    public GameObject TalkIcon;
    public GameObject TransIcon;

    private DialogScript Dialogger;

    public bool YieldedReward;
    public Component RewardFab;

    public enum Staters
    {
        Idle,
        FirstTalking,
        NoChilliesTalking,
        ChilliesTalking,
        DoneTalking
    }

    public Staters CurrState;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void OnTriggerEnter(Collider Detekor)
    {
        // PlayerS stays null until IdleM finds it, so trigger events before that are ignored.
        if(Detekor.gameObject == PlayerS)
        {
            PlayerHere = true;
        }
    }

    private void OnTriggerExit(Collider Detekor)
    {
        if(Detekor.gameObject == PlayerS)
        {
            PlayerHere = false;
        }
    }

    private void Start()
    {
        ObjectPool.CreatePool<Component>(RewardFab);
        YieldedReward = false;
        Spritter = gameObject.GetComponent<tk2dSprite>();
        Dialogger = gameObject.GetComponent<DialogScript>();
        Trackingtong.ActionIconEnabler(TalkIcon, false);
        Trackingtong.ActionIconEnabler(TransIcon, false);

        if(PlayerPrefs.GetInt(DonePref.PrefName) == DonePref.PrefValue)
        {
            Trackingtong.ObjectCheckEnabler(ShowcaseChillies);
        }

        CurrState = Staters.Idle;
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

            case Staters.FirstTalking:
            {
                FirstTalkingM();
            }
            break;

            case Staters.NoChilliesTalking:
            {
                NoChilliesTalkingM();
            }
            break;

            case Staters.ChilliesTalking:
            {
                ChilliesTalkingM();
            }
            break;

            case Staters.DoneTalking:
            {
                DoneTalkingM();
            }
            break;
        }
    }

    private void DoneTalkingM()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, false);
        Trackingtong.ActionIconEnabler(TransIcon, false);

        // The talk ends when the DialogScript has been disabled; until then both icons stay hidden
        // every frame.
        if(Dialogger.enabled == false)
        {
            // FlipX is set to true on return whichever side the player stood on.
            Spritter.FlipX = true;
            CurrState = Staters.Idle;
        }
    }

    private void ChilliesTalkingM()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, false);
        Trackingtong.ActionIconEnabler(TransIcon, false);

        if (Dialogger.enabled == false)
        {
            // Completion is recorded only when this dialog closes; the items were already removed
            // in MakeTalkM.
            Trackingtong.UnlockTrophyM(28);

            PlayerPrefs.SetInt(DonePref.PrefName, DonePref.PrefValue);

            // YieldedReward limits the spawn to once until the next Start resets it.
            if(YieldedReward == false)
            {
                ObjectPool.Spawn<Component>(RewardFab, PlayerS.transform.position);
                YieldedReward = true;
            }
            Spritter.FlipX = true;
            CurrState = Staters.Idle;
        }
    }

    private void NoChilliesTalkingM()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, false);
        Trackingtong.ActionIconEnabler(TransIcon, false);

        if (Dialogger.enabled == false)
        {
            Spritter.FlipX = true;
            CurrState = Staters.Idle;
        }
    }

    private void FirstTalkingM()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, false);
        Trackingtong.ActionIconEnabler(TransIcon, false);

        if(Dialogger.enabled == false)
        {
            // Saving FirstTalkPref after the dialog makes the next talk go on to the item check.
            PlayerPrefs.SetInt(FirstTalkPref.PrefName, FirstTalkPref.PrefValue);
            Spritter.FlipX = true;
            CurrState = Staters.Idle;
        }
    }

    private void IdleM()
    {
        // The player is found on one frame and its components are read on a later one; no
        // interaction happens until Inventy is set.
        if (Inventy == null)
        {
            if (PlayerS == null)
            {
                PlayerS = Trackingtong.PlayerFindingMethod3();
            }
            else { Explorer = PlayerS.GetComponent<Explore_Movement>(); Inventy = PlayerS.GetComponent<PlayerInventory>(); }
        }
        else
        {
            Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);
            // TransIcon is shown exactly when the player is away, the opposite of TalkIcon.
            Trackingtong.ActionIconEnabler(TransIcon, !PlayerHere);

            if(PlayerHere && Trackingtong.CheckIfCanInteract(Explorer) )
            {
                MakeTalkM();
            }
        }
    }

    private void MakeTalkM()
    {
        int DiseIdex = 0;
        Staters Feedor = Staters.Idle;

        // Priority order: done, then first talk, then the item check.
        if(PlayerPrefs.GetInt(DonePref.PrefName) == DonePref.PrefValue)
        {
            DiseIdex = 3;
            Feedor = Staters.DoneTalking;
        }
        else if(PlayerPrefs.GetInt(FirstTalkPref.PrefName) != FirstTalkPref.PrefValue)
        {
            DiseIdex = 0;
            Feedor = Staters.FirstTalking;
        }
        else
        {
            // All or nothing: the loop stops at the first ID not in the inventory.
            bool IsSatisfied = true;
            if(IDsOfWant.Length > 0)
            {
                for (int i = 0; i < IDsOfWant.Length; i++)
                {
                    if(Inventy.CheckIfInventoryContains(IDsOfWant[i]) == false)
                    {
                        IsSatisfied = false;
                        break;
                    }
                }
            }

            if(IsSatisfied == true)
            {
                DiseIdex = 2;

                if(IDsOfWant.Length > 0)
                {
                    for (int i = 0; i < IDsOfWant.Length; i++)
                    {
                        if(Inventy.CheckIfInventoryContains(IDsOfWant[i]) == true)
                        {
                            Inventy.RemoveItem(IDsOfWant[i]);
                        }
                    }
                }
                // The showcase objects appear at once, before the dialog has played.
                Trackingtong.ObjectCheckEnabler(ShowcaseChillies);

                Feedor = Staters.ChilliesTalking;
            }
            else
            {
                DiseIdex = 1;
                Feedor = Staters.NoChilliesTalking;
            }
        }

        //Player Rotting Thingies
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;

        // A player to the right or at the same x is turned left and the NPC flipped toward them;
        // otherwise both face right.
        if(PlayerS.transform.position.x >= gameObject.transform.position.x)
        {
            Explorer.left = true;
            Explorer.right = false;
            Spritter.FlipX = true;
        }
        else
        {
            Explorer.left = false;
            Explorer.right = true;
            Spritter.FlipX = false;
        }

        // The chosen list is handed to the DialogScript before it is enabled.
        Dialogger.Dialogs = Dialogs[DiseIdex].Dialogs;
        Dialogger.enabled = true;

        CurrState = Feedor;
    }
}
