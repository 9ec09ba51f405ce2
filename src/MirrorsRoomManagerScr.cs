/*
 * Runs a room encounter as a per-frame state machine. It waits for the player reference, activates
 * an intro object and waits for that object's manager to finish, then waits until a helper
 * character's candle is lit. After that, whenever the player is outside every unsmoked lamp's zone
 * and fewer kids are defeated than lamps are smoked, a delay starts. When the delay ends, the
 * first undefeated kid fades in at the lamp midpoint nearest the player, then chases and fights.
 * Entering a lamp zone fades the kid back out, and DoneDetectingM, run before every state step,
 * ends the encounter once all lamps are smoked.
 */
using PixelCrushers.DialogueSystem;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MirrorsRoomManagerScr : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Cached once because DoppelingM polls this manager's state every frame, so DoppelObjt
        // must carry that component.
        DoppelScr = DoppelObjt.GetComponent<MirrorsRoomIntroDoppelManagerScr>();
        // The three per-kid arrays follow NegaKids' indexing, so index i in each refers to the
        // same kid, and ActiveKidNumber indexes all of them.
        NegaSpritters = new tk2dSprite[NegaKids.Length];
        NegaScrs = new EnemyHealthPointsScript[NegaKids.Length];
        NegaDefeats = new bool[NegaKids.Length];

        for (int i = 0; i < NegaKids.Length; i ++)
        {
            NegaSpritters[i] = NegaKids[i].GetComponent<tk2dSprite>();
            NegaScrs[i] = NegaKids[i].GetComponent<EnemyHealthPointsScript>();
            NegaDefeats[i] = false;

            // Kids start fully transparent in NegaColor's tint so FadingNegaInM can raise alpha
            // from zero; the health script stays off until MakeFadeInM enables it.
            NegaSpritters[i].color = new Color(NegaColor.r, NegaColor.g, NegaColor.b, 0);
            NegaScrs[i].enabled = false;
            NegaKids[i].SetActive(false);
        }
        // LampScrs mirrors LampObjts by index: CheckObjtForOutOfBoundsM reads the state from one
        // and the position from the other.
        LampScrs = new GhostLampScript[LampObjts.Length];
        for (int k = 0; k < LampObjts.Length; k ++)
        {
            LampScrs[k] = LampObjts[k].GetComponent<GhostLampScript>();
        }

        CurrState = Staters.FindingPlayer;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    void UberM()
    {
        // Runs ahead of the state step on every frame, so a room with every lamp smoked overrides
        // whatever the current state would do.
        DoneDetectingM();
        switch (CurrState)
        {
            case Staters.FindingPlayer:
                FindingPlayerM();
                break;

            case Staters.Doppeling:
                DoppelingM();
                break;

            case Staters.AwaitingFirstBella:
                AwaitingFirstBellaM();
                break;

            case Staters.AwaitingOutOfBounds:
                AwaitingOutOfBoundsM();
                break;

            case Staters.OutOfBoundsWaiting:
                OutOfBoundsWaitingM();
                break;

            case Staters.FadingNegaIn:
                FadingNegaInM();
                break;

            case Staters.NegaChasing:
                NegaChasingM();
                break;

            case Staters.NegaFighting:
                NegaFightingM();
                break;

            case Staters.NegaFadingOut:
                FadingNegaOutM();
                break;

            case Staters.DoneFading:
                DoneFadingNegaOutM();
                break;

            case Staters.Done:
                break;
        }
    }

    void DoneDetectingM()
    {
        // Skipped in the first two states, so lamps can't end the room before the intro manager
        // has finished.
        if (CurrState != Staters.Doppeling && CurrState != Staters.FindingPlayer)
        {
            bool TorchCheck = true;
            // TorchCheck stays true only if every lamp is Smoked; with an empty lamp array it is
            // true at once.
            for (int k = 0; k < LampScrs.Length; k ++)
            {
                if (LampScrs[k].CurrLampState != GhostLampScript.LampStates.Smoked)
                {
                    TorchCheck = false;
                    break;
                }
            }
            if (TorchCheck)
            {
                Trackingtong.ObjectCheckEnabler(LaughObject);
                bool NegaCheck = false;
                for (int n = 0; n < NegaKids.Length; n ++)
                {
                    if (NegaKids[n] != null && NegaKids[n].activeInHierarchy)
                    {
                        NegaCheck = true;
                        break;
                    }
                }

                // Because Done and DoneFading also pass the checks above, these prefs and the
                // laugh-object call are repeated on every frame once all lamps are smoked.
                for (int m = 0; m < ClearedRoomPrefs.Length; m ++)
                {
                    PlayerPrefs.SetInt(ClearedRoomPrefs[m].PrefName, ClearedRoomPrefs[m].PrefValue);
                }

                // A still-active kid is stopped and handed to DoneFading; the inner guard keeps a
                // fading or finished room from being reset each frame. With no active kid the room
                // goes straight to Done.
                if (NegaCheck)
                {
                    if (CurrState != Staters.Done && CurrState != Staters.DoneFading)
                    {
                        NegaScrs[ActiveKidNumber].CanChase = false;
                        NegaScrs[ActiveKidNumber].enabled = false;
                        CurrState = Staters.DoneFading;
                    }
                }
                else
                {
                    CurrState = Staters.Done;
                }
            }
        }
    }

    void DoneFadingNegaOutM()
    {
        // Fades the kid to zero alpha but, unlike FadingNegaOutM, leaves it active in the
        // hierarchy.
        if (FadeSpritterToM(ref NegaSpritters[ActiveKidNumber], 0))
        {
            CurrState = Staters.Done;
        }
    }

    void FadingNegaOutM()
    {
        // Once the kid is transparent it is fully shut down and the next step is chosen: Done if
        // every kid is defeated, back to waiting if the player is inside an unsmoked lamp zone,
        // otherwise the next undefeated kid fades in at once.
        if (FadeSpritterToM(ref NegaSpritters[ActiveKidNumber], 0))
        {
            NegaScrs[ActiveKidNumber].CanChase = false;
            NegaScrs[ActiveKidNumber].enabled = false;
            NegaKids[ActiveKidNumber].SetActive(false);

            bool DefeatCheck = true;
            for (int k = 0; k < NegaDefeats.Length; k ++)
            {
                if (!NegaDefeats[k])
                {
                    DefeatCheck = false;
                }
            }
            if (DefeatCheck)
            {
                CurrState = Staters.Done;
            }
            else if (CheckObjtForOutOfBoundsM(PlayerS))
            {
                CurrState = Staters.AwaitingOutOfBounds;
            }
            else
            {
                MakeFadeInM();
            }
        }
    }

    void NegaFightingM()
    {
        // A destroyed kid object and a disabled health script are both treated as the end of the
        // fight.
        if (NegaKids[ActiveKidNumber] == null)
        {
            DetectedFightEndM();
        }
        else if (!NegaScrs[ActiveKidNumber].enabled)
        {
            DetectedFightEndM();
        }
    }

    void DetectedFightEndM()
    {
        bool DefeatCheck = true;
        // The kid is marked before the scan, so the last remaining kid finishes the room here.
        // Example: with three kids and the first two already true, marking index 2 leaves no false
        // entry and the state becomes Done.
        NegaDefeats[ActiveKidNumber] = true;
        for (int k = 0; k < NegaDefeats.Length; k ++)
        {
            if (!NegaDefeats[k])
            {
                DefeatCheck = false;
            }
        }
        if (DefeatCheck)
        {
            CurrState = Staters.Done;
        }
        else
        {
            CurrState = Staters.AwaitingOutOfBounds;
        }
    }

    void NegaChasingM()
    {
        // The player is checked first, so the kid fades out even mid-approach. Combat is checked
        // before the kid's own position, so a fight in progress isn't cut short when the kid
        // reaches a lamp zone.
        if (CheckObjtForOutOfBoundsM(PlayerS))
        {
            MakeFadeOutM();
        }
        else if (NegaScrs[ActiveKidNumber].InCombat)
        {
            CurrState = Staters.NegaFighting;
        }
        else if (CheckObjtForOutOfBoundsM(NegaKids[ActiveKidNumber]))
        {
            MakeFadeOutM();
        }
    }

    void FadingNegaInM()
    {
        if (CheckObjtForOutOfBoundsM(PlayerS))
        {
            MakeFadeOutM();
        }
        else if (FadeSpritterToM(ref NegaSpritters[ActiveKidNumber], Values[6].ParamValue))
        {
            ActivateFadedKidM();
        }
        else if (NegaKids[ActiveKidNumber] != null)
        {
            // Until the fade completes, the kid's height is held at PosYHolder. On a fade-in
            // started from FadingNegaOutM that is the previously recorded value.
            if (NegaKids[ActiveKidNumber].transform.position.y != PosYHolder)
            {
                NegaKids[ActiveKidNumber].transform.position = new Vector3(NegaKids[ActiveKidNumber].transform.position.x,
                    PosYHolder, NegaKids[ActiveKidNumber].transform.position.z);
            }
        }
    }

    void ActivateFadedKidM()
    {
        NegaScrs[ActiveKidNumber].CanChase = true;
        NegaScrs[ActiveKidNumber].enabled = true;
        // While chasing, the kid no longer offers conversation, is tagged "Enemy" and is moved to
        // layer 10.
        NegaKids[ActiveKidNumber].GetComponent<NpcConversationScript>().enabled = false;
        NegaKids[ActiveKidNumber].GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
        NegaKids[ActiveKidNumber].tag = "Enemy";
        NegaKids[ActiveKidNumber].layer = 10;
        CurrState = Staters.NegaChasing;
    }

    void MakeFadeOutM()
    {
        // Chasing stops immediately; the sprite fade and the deactivation happen later in
        // FadingNegaOutM.
        NegaScrs[ActiveKidNumber].CanChase = false;
        NegaScrs[ActiveKidNumber].enabled = false;
        CurrState = Staters.NegaFadingOut;
    }

    /// <summary>
    /// SmoothDamp only approaches its goal, so the goal is pushed past Target by FadeDetectOffset
    /// in the fade's direction to make alpha enter the window around the real target. Example:
    /// alpha 0.5 fading to 0 aims at -0.0075 and returns true once alpha is at most 0.0075.
    /// Values[5] holds the velocity shared by every fade and Values[4] the smoothing time.
    /// </summary>
    bool FadeSpritterToM(ref tk2dSprite ModSpritter, float Target)
    {
        bool ReturningBool = false;
        float CompareTarget = Target;
        Color Clr = ModSpritter.color;
        if (Target > Clr.a)
        {
            Target += FadeDetectOffset;
        }
        else
        {
            Target -= FadeDetectOffset;
        }
        Clr.a = Mathf.SmoothDamp(Clr.a, Target, ref Values[5].ParamValue, Values[4].ParamValue);
        ModSpritter.color = Clr;
        if (Clr.a >= CompareTarget - FadeDetectOffset && Clr.a <= CompareTarget + FadeDetectOffset)
        {
            ReturningBool = true;
        }
        return ReturningBool;
    }

    void OutOfBoundsWaitingM()
    {
        // Stepping back into an unsmoked lamp zone cancels the delay, and AwaitingOutOfBoundsM
        // restarts it when the player leaves again.
        if (CheckObjtForOutOfBoundsM(PlayerS))
        {
            CurrState = Staters.AwaitingOutOfBounds;
        }
        else if (Time.time > Values[0].ParamValue)
        {
            int DefeatCount = 0;
            for (int k = 0; k < LampScrs.Length; k ++)
            {
                if (LampScrs[k].CurrLampState == GhostLampScript.LampStates.Smoked)
                {
                    DefeatCount += 1;
                }
            }
            // Marks the current kid defeated when its index is not below the smoked-lamp count.
            // Example: with two smoked lamps, ActiveKidNumber 2 gives 2 > 1, so that kid is marked
            // and MakeFadeInM picks another; ActiveKidNumber 1 gives 1 > 1, which is false.
            if (ActiveKidNumber > DefeatCount - 1)
            {
                NegaDefeats[ActiveKidNumber] = true;
            }
            if (NegaKids[ActiveKidNumber] != null)
            {
                // The height comes from the kid at the old index, before MakeFadeInM picks the
                // next one.
                PosYHolder = NegaKids[ActiveKidNumber].transform.position.y;
            }
            MakeFadeInM();
        }
    }

    void MakeFadeInM()
    {
        // NegaKids.Length serves as a sentinel for "no undefeated kid", and that case ends the
        // room.
        ActiveKidNumber = NegaKids.Length;
        for (int k = 0; k < NegaKids.Length; k ++)
        {
            if (!NegaDefeats[k])
            {
                ActiveKidNumber = k;
                break;
            }
        }

        if (ActiveKidNumber == NegaKids.Length)
        {
            CurrState = Staters.Done;
        }
        else
        {
            // Candidate spawn x values are midpoints between lamps adjacent in LampObjts order.
            // Because y and z are copied from the player, the distance is just the x gap. Example:
            // lamps at x 0, 10 and 20 give midpoints 5 and 15; a player at x 12 is 7 and 3 away,
            // so the kid spawns at x 15.
            List<float> MidPoints = new List<float>();
            for (int k = 0; k < LampObjts.Length - 1; k ++)
            {
                MidPoints.Add(Mathf.Lerp(LampObjts[k].transform.position.x, LampObjts[k + 1].transform.position.x, 0.5f));
            }
            int IndBase = 0;
            // Midpoints 100 or more away never replace this start value, so if none is closer the
            // first midpoint is used.
            float MinDist = 100;
            float ModDist = 0;
            for (int n = 0; n < MidPoints.Count; n ++)
            {
                ModDist = Vector3.Distance(new Vector3(MidPoints[n], PlayerS.transform.position.y, PlayerS.transform.position.z),
                    PlayerS.transform.position);

                if (ModDist < MinDist)
                {
                    MinDist = ModDist;
                    IndBase = n;
                }
            }

            NegaKids[ActiveKidNumber].transform.position = new Vector3(MidPoints[IndBase], NegaKids[ActiveKidNumber].transform.position.y,
                NegaKids[ActiveKidNumber].transform.position.z);
            // Rotation and z are frozen to keep the kid on the room's plane, and its flags are
            // reset so a reused kid starts without chase, combat or shield state.
            NegaKids[ActiveKidNumber].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation |
                RigidbodyConstraints.FreezePositionZ;
            NegaScrs[ActiveKidNumber].CanChase = false;
            NegaScrs[ActiveKidNumber].InCombat = false;
            NegaScrs[ActiveKidNumber].SpawnedShield = false;
            NegaScrs[ActiveKidNumber].enabled = true;
            NegaKids[ActiveKidNumber].SetActive(true);
            NegaKids[ActiveKidNumber].GetComponent<tk2dSprite>().FlipX = false;
            NegaKids[ActiveKidNumber].GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
            NegaKids[ActiveKidNumber].GetComponent<CapsuleCollider>().enabled = true;
            NegaKids[ActiveKidNumber].GetComponent<BoxCollider>().enabled = true;
            CurrState = Staters.FadingNegaIn;
        }
    }

    void AwaitingOutOfBoundsM()
    {
        // A new kid is scheduled only when the player is outside every unsmoked lamp zone and
        // fewer kids are defeated than lamps are smoked. Example: two smoked lamps and one defeat
        // give 1 <= 1, so the wait starts; with two defeats it does not.
        if (!CheckObjtForOutOfBoundsM(PlayerS))
        {
            int DefeatCount = 0;
            int KidsDefeat = 0;
            for (int k = 0; k < LampScrs.Length; k ++)
            {
                if (LampScrs[k].CurrLampState == GhostLampScript.LampStates.Smoked)
                {
                    DefeatCount += 1;
                }
            }
            for (int n = 0; n < NegaDefeats.Length; n ++)
            {
                if (NegaDefeats[n])
                {
                    KidsDefeat += 1;
                }
            }
            if (KidsDefeat <= DefeatCount - 1)
            {
                MakeOutOfBoundsWaitM();
            }
        }
    }

    void MakeOutOfBoundsWaitM()
    {
        // Values[1] records when the wait started, and Values[0] becomes the deadline, Values[2]
        // seconds later.
        Values[1].ParamValue = Time.time;
        Values[0].ParamValue = Values[1].ParamValue + Values[2].ParamValue;
        CurrState = Staters.OutOfBoundsWaiting;
    }

    /// <summary>
    /// Returns true when the object is active, has an enabled collider and lies within Values[3] of
    /// an unsmoked lamp on both x and y; smoked lamps no longer count. The lamp position takes the
    /// object's z, so only x and y are compared.
    /// </summary>
    bool CheckObjtForOutOfBoundsM(GameObject ToCheck)
    {
        bool ReturningBool = false;

        for (int k = 0; k < LampScrs.Length; k ++)
        {
            if (LampScrs[k].CurrLampState != GhostLampScript.LampStates.Smoked && ToCheck.activeInHierarchy && ToCheck.GetComponent<Collider>().enabled)
            {
                Vector3 ModVect = LampObjts[k].transform.position;
                ModVect.z = ToCheck.transform.position.z;
                if (Trackingtong.IfObjectInBounds(false, ToCheck.transform.position, 
                    ModVect.x - Values[3].ParamValue, ModVect.x + Values[3].ParamValue,
                    ModVect.y - Values[3].ParamValue, ModVect.y + Values[3].ParamValue
                    ))
                {
                    ReturningBool = true;
                    break;
                }
            }
        }
        return ReturningBool;
    }


    void AwaitingFirstBellaM()
    {
        // The helper object and its script are resolved on separate frames; after that the state
        // waits for CandleLifeTime to become positive.
        if (HandyScr == null)
        {
            if (MrHandy == null)
            {
                MrHandy = Trackingtong.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy;
            }
            else
            {
                HandyScr = MrHandy.GetComponent<MrHandyCharacterScript>();
            }
        }
        else if (HandyScr.CandleLifeTime > 0)
        {
            Trackingtong.PlayOneShotOnSecondary(HandyScr.LittingSound);
            CurrState = Staters.AwaitingOutOfBounds;
        }
    }

    void DoppelingM()
    {
        if (DoppelScr.CurrState == MirrorsRoomIntroDoppelManagerScr.Staters.Done)
        {
            CurrState = Staters.AwaitingFirstBella;
        }
    }

    void FindingPlayerM()
    {
        // Polls every frame until the helper fills the player references, and only then activates
        // the intro object.
        if (Trackingtong.PlayerAndExploreFillerM(ref PlayerS, ref Explorer))
        {
            DoppelObjt.SetActive(true);
            CurrState = Staters.Doppeling;
        }
    }




    /// <summary>
    /// Listed in the order the encounter normally moves through; Done performs no step in UberM.
    /// </summary>
    [System.Serializable]
    public enum Staters
    {
        FindingPlayer,
        Doppeling,
        AwaitingFirstBella,
        AwaitingOutOfBounds,
        OutOfBoundsWaiting,
        FadingNegaIn,
        NegaChasing,
        NegaFighting,
        NegaFadingOut,
        DoneFading,
        Done
    }

    /// <summary>
    /// Indexes used here: 0 wait deadline, 1 wait start, 2 wait length, 3 lamp-zone half-size, 4
    /// fade smoothing time, 5 shared fade velocity, 6 fade-in alpha, so at least seven entries are
    /// needed.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public PrefsBuilderScript[] ClearedRoomPrefs;

    public GameObject PlayerS;
    public Explore_Movement Explorer;
    public GameObject MrHandy;
    public MrHandyCharacterScript HandyScr;
    public GameObject DoppelObjt;
    public MirrorsRoomIntroDoppelManagerScr DoppelScr;
    public GameObject[] LampObjts;
    public GhostLampScript[] LampScrs;
    public GameObject LaughObject;
    /// <summary>
    /// Index into NegaKids and its parallel arrays for the kid currently fading, chasing or
    /// fighting.
    /// </summary>
    public int ActiveKidNumber;

    public GameObject[] NegaKids;
    tk2dSprite[] NegaSpritters;
    EnemyHealthPointsScript[] NegaScrs;
    /// <summary>
    /// One flag per kid, set when its fight ends or when OutOfBoundsWaitingM skips it; MakeFadeInM
    /// spawns the first kid whose flag is still false.
    /// </summary>
    public bool[] NegaDefeats;
    public Color NegaColor;
    public float PosYHolder;

    public Staters CurrState;

    /// <summary>
    /// Alpha tolerance for FadeSpritterToM, and also how far it overshoots the goal.
    /// </summary>
    float FadeDetectOffset = 0.0075f;
}
