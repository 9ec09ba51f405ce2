/*
 * Drives a tk2d-animated factory enemy of one of two kinds through a state machine held in
 * CurrOverState, stepped once per frame by Update through UberM. Start boots into the broken state
 * when the PlayerPrefs key DefeatedPref holds 1, and into the functional state otherwise.
 * InNonCombat and InCombat follow the health script's InCombat flag; zero HP leads to the broken
 * state, and touching a Water-tagged trigger while functional leads to the drowned state. Broken
 * and drowned units fall until a Floor hit, then can be talked to through DialogScript. A drowned
 * unit that ends up above its water's top glides back to its spawn point and boots as functional
 * again; much of the idle motion is tuned by indexed floats in Values.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItormonHelperScr : MonoBehaviour
{
    /// <summary>
    /// Reset to Idle whenever InNonCombatM turns the colliders solid again, and also re-enabled on
    /// reboot; null entries are skipped.
    /// </summary>
    public ItormonHandScr[] Hands;
    /// <summary>
    /// Read by fixed index, so an Itormon needs at least 17 entries: 0 segment end time, 1 segment
    /// start, 2 current time, 3-4 segment length range, 5 base height, 6 float amplitude, 7-8
    /// amplitude range, 9 curve progress, 10 patrol centre x, 11 patrol half-width, 12-13
    /// half-width range, 14 patrol speed, 15-16 speed range.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// Index 0 is looped while a landed broken or drowned unit idles; index 1 is played once on
    /// landing.
    /// </summary>
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

    /// <summary>
    /// Set by FallStopperM on the floor hit and cleared by each broken or drowned boot, so the idle
    /// loop only starts after landing.
    /// </summary>
    private bool LandedSounded;
    private tk2dSprite Spritter;
    private tk2dSpriteAnimator Minator;
    private EnemyHealthPointsScript EnemScr;
    private GameObject PlayerS;
    /// <summary>
    /// Until this is found, UberM runs no state logic at all, so nothing moves or reacts to
    /// triggers in Update.
    /// </summary>
    private Explore_Movement Explorer;
    /// <summary>
    /// Played by a Poladroid always and by an Itormon only when FacesLeftBroken; DefeatedAnim2
    /// covers the other Itormon facing.
    /// </summary>
    public string DefeatedAnim;
    public string DefeatedAnim2;
    public string DrownedAnim;
    /// <summary>
    /// PlayerPrefs key; InCombatM writes 1 on defeat, and Start reads it, so a beaten enemy loads
    /// already broken.
    /// </summary>
    public string DefeatedPref;
    public bool FacesLeftBroken;
    public int DefeatedColliderLayer;
    public GameObject FinalColl;
    public FactoryEnemies EnemType;
    /// <summary>
    /// SmoothDamp smoothing time in seconds for the glide back to StartingPos; larger values make
    /// the return slower.
    /// </summary>
    private float RebootSpeed = 1.4f;
    private CapsuleCollider CapsColl;
    public BoxCollider BoxerColl;
    public GameObject TalkIcon;
    public GameObject FloorColl;
    public GameObject[] ToDisable;
    /// <summary>
    /// Filled in Start from the DialogScript's list; the broken boot installs NormalDialogs, while
    /// the drowned and functional boots both install DrownedDialogs.
    /// </summary>
    public List<DialogBuilder> NormalDialogs = new List<DialogBuilder>();
    public List<DialogBuilder> DrownedDialogs = new List<DialogBuilder>();
    /// <summary>
    /// Fraction passed to Lerp in each contact callback: 0 never brakes, 1 stops the body at once.
    /// </summary>
    public float BrakesLerpSpeed;
    /// <summary>
    /// Sampled at Values[9], the 0 to 1 progress through the current float segment.
    /// </summary>
    public AnimationCurve FloatCurve;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Captured in Start before any boot changes the layer, and restored on reboot in place of
    /// DefeatedColliderLayer.
    /// </summary>
    private int BaseLayer;
    /// <summary>
    /// Spawn position; the reboot glide ends when the unit comes within 0.005 of it in x and y.
    /// </summary>
    private Vector3 StartingPos;
    private Vector3 RebottingPos;
    /// <summary>
    /// SmoothDamp's velocity state, zeroed at each reboot so the glide starts from rest.
    /// </summary>
    private Vector3 RebootRelativeHolder;
    /// <summary>
    /// Only the first water object touched is kept; its collider's top decides when a drowned unit
    /// reboots.
    /// </summary>
    private GameObject WaterObjt;

    /// <summary>
    /// Written on landing, then forced onto the transform every frame while grounded with gravity
    /// off.
    /// </summary>
    public Vector3 AgroundPos = Vector3.zero;

    // Broken verison
    public Vector3 BrokenAtPos;

    public GoingDirs Goer;

    // Über switcher
    public OverStaters CurrOverState;

    public LayerMask RayMask;
    /// <summary>
    /// Length of the downward linecast FallStopperM uses to find the floor.
    /// </summary>
    public float LineDist;
    public bool Aground;
    private RaycastHit Hitts;
    private bool SettedBroken;
    private bool SettedBrokenPos;
    /// <summary>
    /// Latch so the patrol direction flips once per border crossing instead of every frame spent
    /// outside the range.
    /// </summary>
    private bool RanIt;
    /// <summary>
    /// Set by the triggers in the broken or drowned states, and cleared on exit or by
    /// TalkFailsafeM; it drives the talk icon and dialog start.
    /// </summary>
    private bool PlayerHere;

    public enum FactoryEnemies
    {
        Itormon,
        Poladroid,
    }
    public enum GoingDirs
    {
        Left,
        Right,
    }
    public enum OverStaters
    {
        InNonCombat,
        InCombat,
        // Next is broken
        BrokenIdle,
        BrokenTalking,
        // Broken state end
        // Drowned state
        Drowned,
        // Drowned state end
        // Now are rebotting
        Rebotting,
        // Rebotting end
        DrownedTalking
    }

    /// <summary>
    /// Outside the functional states, only contact with the player counts; in the functional
    /// states, a Water-tagged trigger drowns the unit at once.
    /// </summary>
    void OnTriggerEnter(Collider Detektor)     
    {
        if (CurrOverState == OverStaters.BrokenIdle || CurrOverState == OverStaters.Drowned)
        {
            if (Detektor.gameObject == PlayerS)
            {
                PlayerHere = true;
            }
        }
        else
        {
            if (CurrOverState == OverStaters.InNonCombat || CurrOverState == OverStaters.InCombat)
            {
                if (Detektor.gameObject.tag == "Water")
                {
                    if (WaterObjt == null)
                    {
                        WaterObjt = Detektor.gameObject;
                    }
                    DrownedBootM();
                }
            }
        }
    }

    /// <summary>
    /// Repeats the water check on stay, so a unit still overlapping water when it returns to a
    /// functional state drowns without needing a new entry.
    /// </summary>
    void OnTriggerStay(Collider Detektor)
    {
        if (CurrOverState == OverStaters.InNonCombat || CurrOverState == OverStaters.InCombat)
        {
            if (Detektor.gameObject.tag == "Water")
            {
                if (WaterObjt == null)
                {
                    WaterObjt = Detektor.gameObject;
                }
                DrownedBootM();
            }
        }
    }

    void OnTriggerExit(Collider Detektor)
    {
        if (CurrOverState == OverStaters.BrokenIdle || CurrOverState == OverStaters.Drowned)
        {
            // Leaving the water trigger also clears PlayerHere, which hides the talk icon.
            if (Detektor.gameObject == PlayerS || Detektor.gameObject.tag == "Water")
            {
                PlayerHere = false;
            }
        }
    }

    // Stopper
    void OnCollisionStay(Collision Detektor)
    {
        // Each contact callback moves the velocities toward zero by BrakesLerpSpeed; for example,
        // 0.2 keeps 80 percent per callback. It only runs in BrokenIdle.
        if (CurrOverState == OverStaters.BrokenIdle)
        {
            GetComponent<Rigidbody>().velocity = Vector3.Lerp(GetComponent<Rigidbody>().velocity, Vector3.zero, BrakesLerpSpeed);
            GetComponent<Rigidbody>().angularVelocity = Vector3.Lerp(GetComponent<Rigidbody>().angularVelocity, Vector3.zero, BrakesLerpSpeed);

        }
    }

    // Use this for initialization
    void Start()
    {
        LandedSounded = false;
        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();
        EnemScr = GetComponent<EnemyHealthPointsScript>();
        CapsColl = GetComponent<CapsuleCollider>();
        // Both captures happen before a boot can move the unit or change its layer.
        StartingPos = transform.position;
        BaseLayer = gameObject.layer;
        // Must run before either boot, because the boots hand these lists to the DialogScript.
        DialogsFillingM();
        // GetInt returns 0 for a missing key, so a fresh save boots functional.
        if (PlayerPrefs.GetInt(DefeatedPref) == 1)
        {
            BrokenBootM();
        }
        else
        {
            FunctionalBootM();
        }
    }

    private void DialogsFillingM()
    {
        // Drowned dialogs are copied from the DialogScript only when none were set in the
        // inspector; normal dialogs are always appended, so a second call would add duplicates.
        bool GottaRun = false;
        if (DrownedDialogs.Count <= 0)
        {
            GottaRun = true;
        }
        DialogScript Dialora = GetComponent<DialogScript>();
        for (int i = 0; i < Dialora.Dialogs.Count; i++)
        {
            NormalDialogs.Add(new DialogBuilder(Dialora.Dialogs[i]));
            if (GottaRun)
            {
                DrownedDialogs.Add(new DialogBuilder(Dialora.Dialogs[i]));
            }
        }
    }

    private void FunctionalBootM()
    {
        DialogScript Dialora = GetComponent<DialogScript>();
        Dialora.Dialogs = DrownedDialogs;
        switch (EnemType)
        {
            case FactoryEnemies.Itormon:
                // First the timer sets
                Values[5].ParamValue = transform.position.y;
                Values[10].ParamValue = transform.position.x;
                // Half-width drawn from [Values[12], Values[13]]; with 2 and 4, a pick of 3 turns
                // the unit around outside centre ±3.
                Values[11].ParamValue = Random.Range(Values[12].ParamValue, Values[13].ParamValue);

                // And the randomizer
                switch (Trackingtong.RandomizerMethod(2, 0, 2000, 0))
                {
                    case 0:
                        Goer = GoingDirs.Left;
                        break;
                    case 1:
                        Goer = GoingDirs.Right;
                        break;
                }
                // Gravity stays off because FloaterM sets the height directly each frame.
                FinalColl.SetActive(false);
                GetComponent<Rigidbody>().useGravity = false;

                CurrOverState = OverStaters.InNonCombat;
                break;

            case FactoryEnemies.Poladroid:
                FinalColl.SetActive(false);
                GetComponent<Rigidbody>().useGravity = false;

                CurrOverState = OverStaters.InNonCombat;
                break;
        }
    }

    private void BrokenBootM()
    {
        // Drops the Enemy tag, which RebottingM restores, and disables the health script so the
        // wreck takes no further combat.
        transform.tag = "Untagged";
        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
        EnemScr.enabled = false;
        Trackingtong.ObjectCheckDisabler(ToDisable);
        LandedSounded = false;
        DialogScript Dialora = GetComponent<DialogScript>();
        Dialora.Dialogs = NormalDialogs;
        switch (EnemType)
        {
            case FactoryEnemies.Itormon:
                // Teardown
                if (FacesLeftBroken)
                {
                    Minator.Play(DefeatedAnim);
                }
                else
                {
                    Minator.Play(DefeatedAnim2);
                }
                // Stops the body and moves it to the defeated layer; with gravity on, it falls
                // until FallStopperM finds a Floor. Z position and X/Y rotation are frozen, but Z
                // rotation is left free.
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                gameObject.layer = DefeatedColliderLayer;
                GetComponent<BoxCollider>().enabled = true;
                FinalColl.SetActive(true);
                GetComponent<Rigidbody>().useGravity = true;
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;

                // Finally here
                CurrOverState = OverStaters.BrokenIdle;
                break;

            case FactoryEnemies.Poladroid:
                // Teardown
                Minator.Play(DefeatedAnim);
                if (FacesLeftBroken)
                {
                    Spritter.FlipX = true;
                }
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                gameObject.layer = DefeatedColliderLayer;
                GetComponent<BoxCollider>().enabled = true;
                FinalColl.SetActive(true);
                GetComponent<Rigidbody>().useGravity = true;
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;

                // there
                CurrOverState = OverStaters.BrokenIdle;
                break;
        }
    }

    private void DrownedBootM()
    {
        DialogScript Dialora = GetComponent<DialogScript>();
        Dialora.Dialogs = DrownedDialogs;
        transform.tag = "Untagged";
        Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
        EnemScr.enabled = false;
        LandedSounded = false;
        // If the player is currently interacting with this enemy, the player is released back to
        // Exploring.
        if (Explorer != null)
        {
            if (Explorer.TouchedEnemy == this.gameObject)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            }
        }
            switch (EnemType)
        {
            case FactoryEnemies.Itormon:
                // Teardown
                Minator.Play(DrownedAnim);
                // FlipX is only ever set true here, never cleared.
                if (FacesLeftBroken)
                {
                    Spritter.FlipX = true;
                }
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                gameObject.layer = DefeatedColliderLayer;
                GetComponent<BoxCollider>().enabled = true;
                FinalColl.SetActive(true);
                GetComponent<Rigidbody>().useGravity = true;
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;

                // Finally here
                CurrOverState = OverStaters.Drowned;
                break;

            case FactoryEnemies.Poladroid:
                // Teardown
                Minator.Play(DrownedAnim);
                if (FacesLeftBroken)
                {
                    Spritter.FlipX = true;
                }
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                gameObject.layer = DefeatedColliderLayer;
                GetComponent<BoxCollider>().enabled = true;
                FinalColl.SetActive(true);
                GetComponent<Rigidbody>().useGravity = true;
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;

                // there
                CurrOverState = OverStaters.Drowned;
                break;
        }
    }

    /// <summary>
    /// Called from DrownedIdleM once the unit rises above its water.
    /// </summary>
    void ReBootM()
    {
        RebottingPos = transform.position;
        RebootRelativeHolder = Vector3.zero;
        switch (EnemType)
        {
            case FactoryEnemies.Itormon:
                // Hands are re-enabled and reset before the glide home.
                if (Hands.Length > 0)
                {
                    for (int i = 0; i < Hands.Length; i++)
                    {
                        if (Hands[i] != null)
                        {
                            Hands[i].enabled = true;
                            Hands[i].CurrState = ItormonHandScr.Staters.Idle;
                        }
                    }
                }
                // Go back, without gravty off onto the rebottingPos
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                // Gravity off so it cannot fight the SmoothDamp glide in RebottingM.
                GetComponent<Rigidbody>().useGravity = false;
                CurrOverState = OverStaters.Rebotting;
                break;
            case FactoryEnemies.Poladroid:
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().useGravity = false;
                CurrOverState = OverStaters.Rebotting;
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    private void UberM()
    {
        // Retries the player lookup every frame until an Explore_Movement is found; only then does
        // the state machine run.
        if (Explorer == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            if (PlayerS != null)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        }
        else
        {
            // The broken and drowned idles also run the fall stop and the distance failsafe; the
            // talking states only wait for the dialog to end.
            switch (CurrOverState)
            {
                case OverStaters.InNonCombat:
                    Trackingtong.ActionIconEnabler(TalkIcon, false);
                    InNonCombatM();
                    break;

                case OverStaters.InCombat:
                    Trackingtong.ActionIconEnabler(TalkIcon, false);
                    InCombatM();
                    break;

                case OverStaters.BrokenIdle:
                    FallStopperM();
                    BrokenIdleM();
                    TalkFailsafeM();
                    break;

                case OverStaters.BrokenTalking:
                    BrokenTalkM();
                    break;

                case OverStaters.Drowned:
                    FallStopperM();
                    DrownedIdleM();
                    TalkFailsafeM();
                    break;

                case OverStaters.DrownedTalking:
                    DrownedTalkM();
                    break;

                case OverStaters.Rebotting:
                    RebottingM();
                    break;
            }
        }
    }

    void TalkFailsafeM()
    {
        if (PlayerHere)
        {
            // Clears PlayerHere even without an exit callback; for example, with a box width of 2,
            // the player must be beyond 2.5 units.
            if (Vector3.Distance(transform.position, PlayerS.transform.position) > BoxerColl.size.x * 1.25f)
            {
                PlayerHere = false;
            }
        }
    }

    void RebottingM()
    {
        // True once the unit is inside a ±0.005 box around StartingPos in x and y.
        if (Trackingtong.IfObjectInBounds(false, transform.position, StartingPos.x - 0.005f, StartingPos.x + 0.005f, StartingPos.y - 0.005f, StartingPos.y + 0.005f))
        {
            transform.tag = "Enemy";
            Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
            EnemScr.enabled = true;
            // Explorer is non-null here, because UberM only dispatches once it is found.
            if (Explorer.TouchedEnemy == this.gameObject)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            }
            switch (EnemType)
            {
                case FactoryEnemies.Itormon:
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    gameObject.layer = BaseLayer;
                    GetComponent<BoxCollider>().enabled = true;
                    FinalColl.SetActive(false);
                    break;
                case FactoryEnemies.Poladroid:
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    gameObject.layer = BaseLayer;
                    GetComponent<BoxCollider>().enabled = true;
                    FinalColl.SetActive(false);
                    break;
            }
            // Resets patrol values and sets InNonCombat; the colliders stay triggers until
            // InNonCombatM makes them solid again.
            FunctionalBootM();
        }
        else
        {
            // Each frame moves part of the way toward the spawn, easing in as it gets closer.
            transform.position = Vector3.SmoothDamp(transform.position, StartingPos, ref RebootRelativeHolder, RebootSpeed);
        }
    }

    void DrownedIdleM()
    {
        // The triggers switch on across two frames: the capsule first, then on the next frame the
        // box, along with the icon and talk checks.
        if (CapsColl.isTrigger == false)
        {
            CapsColl.isTrigger = true;
        }
        else
        {
            if (BoxerColl.isTrigger == false)
            {
                BoxerColl.isTrigger = true;
            }
            Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);
            if (PlayerHere)
            {
                if (Trackingtong.CheckIfCanInteract(Explorer))
                {
                    MakeDialogM();
                }
            }
        }
        if (LandedSounded)
        {
            if (GetComponent<AudioSource>().isPlaying == false)
            {
                Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[0].Clip);
            }
        }
        if (WaterObjt != null)
        {
            // Check if they are above the water
            if (transform.position.y > WaterObjt.GetComponent<Collider>().bounds.max.y)
            {
                ReBootM();
            }
        }
    }

    void FallStopperM()
    {
        // While gravity is on, a downward linecast of LineDist finds the floor; a Floor-tagged hit
        // stops the fall, plays the landing sound once and pins the position.
        if (GetComponent<Rigidbody>().useGravity)
        {
            Aground = false;
            if (Physics.Linecast(transform.position, transform.position + -transform.up * LineDist, out Hitts, RayMask.value))
            {
                if (Hitts.collider.tag == "Floor")
                {
                    GetComponent<Rigidbody>().useGravity = false;
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    LandedSounded = true;
                    Aground = true;
                    // Lock the landing position
                    AgroundPos = transform.position;
                    Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), Sounds[1].Clip);
                }
            }
        }
        else
        {
            // After landing, gravity stays off and the unit is held at AgroundPos regardless of
            // other forces.
            if (Aground)
            {
                transform.position = AgroundPos;
            }
        }
    }

    void DrownedTalkM()
    {
        // Returns to Drowned once the player's state is back to Exploring.
        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
        {
            CurrOverState = OverStaters.Drowned;
        }
    }

    void BrokenTalkM()
    {
        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
        {
            // UnlockTrophyM is called with 33 every time a broken-state conversation ends, not
            // just the first.
            Trackingtong.UnlockTrophyM(33);
            CurrOverState = OverStaters.BrokenIdle;
        }
    }

    void BrokenIdleM()
    {
        switch (EnemType)
        {
            case FactoryEnemies.Itormon:
                if (FacesLeftBroken)
                {
                    // Animation is reasserted every frame, so the matching defeated clip keeps
                    // playing.
                    Trackingtong.MakeAnimPlay(Minator, DefeatedAnim);
                }
                else
                {
                    Trackingtong.MakeAnimPlay(Minator, DefeatedAnim2);
                }
                // Check hIf he is fallen after
                if (SettedBroken)
                {
                    // Keep in bounds
                    if (Vector3.Distance(transform.position, BrokenAtPos) > .5f)
                    {
                        GetComponent<Rigidbody>().velocity = Vector3.zero;
                        GetComponent<Rigidbody>().useGravity = true;
                        transform.position = BrokenAtPos;
                    }
                }
                break;
            case FactoryEnemies.Poladroid:
                Trackingtong.MakeAnimPlay(Minator, DefeatedAnim);
                break;
        }
        // Same two-frame trigger switch and talk handling as DrownedIdleM.
        if (CapsColl.isTrigger == false)
        {
            CapsColl.isTrigger = true;
        }
        else
        {
            if (BoxerColl.isTrigger == false)
            {
                BoxerColl.isTrigger = true;
            }
            Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);
            if (PlayerHere)
            {
                if (Trackingtong.CheckIfCanInteract(Explorer))
                {
                    MakeDialogM();
                }
            }
        }
        if (LandedSounded)
        {
            if (GetComponent<AudioSource>().isPlaying == false)
            {
                Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), Sounds[0].Clip);
            }
        }
    }

    void MakeDialogM()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, false);
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        GetComponent<DialogScript>().enabled = true;
        // Any state other than BrokenIdle, which here means Drowned, goes to DrownedTalking.
        if (CurrOverState == OverStaters.BrokenIdle)
        {
            CurrOverState = OverStaters.BrokenTalking;
        }
        else
        {
            CurrOverState = OverStaters.DrownedTalking;
        }
    }

    void InCombatM()
    {
        switch (EnemType)
        {
            case FactoryEnemies.Itormon:
                LerpingM();
                FloaterM();
                break;
            case FactoryEnemies.Poladroid:
                break;
        }

        // On zero or negative HP, the defeat is saved, experience is granted to the player, the
        // camera's combat-end effect is enabled and drops are spawned; the broken boot runs last
        // and sets BrokenIdle.
        if (EnemScr.HP <= 0)
        {
            BrokenAtPos = transform.position;
            PlayerPrefs.SetInt(DefeatedPref, 1);
            DeadEnemyScript Deter = GetComponent<DeadEnemyScript>();
            // Experience is added to both the level and total counters, and floating numbers are
            // shown only when it is positive.
            if (Deter.GivenEXP > 0)
            {
                PlayerExperienceTracker Experator = PlayerS.GetComponent<PlayerExperienceTracker>();
                Experator.LevelEXP += Deter.GivenEXP;
                Experator.TotalEXP += Deter.GivenEXP;
                Trackingtong.MakeExpNumbers(Trackingtong.PlayerFindingMethod3(), Deter.GivenEXP.ToString());
            }

            switch (EnemType)
            {
                case FactoryEnemies.Itormon:
                    Trackingtong.SpawnExplosionsDoerFab(this.gameObject);
                    SettedBrokenPos = true;
                    break;
                case FactoryEnemies.Poladroid:
                    break;
            }
            GameObject.FindWithTag("MainCamera").GetComponent<CombatEnderEffectScr>().enabled = true;
            Deter.DoTheSolidDropsM();

            BrokenBootM();
        }
        else
        {
            if (EnemScr.InCombat == false)
            {
                CurrOverState = OverStaters.InNonCombat;
            }
        }
    }

    void InNonCombatM()
    {
        switch (EnemType)
        {
            case FactoryEnemies.Itormon:
                // Lerper
                LerpingM();
                // Floater
                FloaterM();
                MoverM();

                OffBattleSpritterM();
                break;
            case FactoryEnemies.Poladroid:
                break;
        }

        // Leaving the broken or drowned states leaves the colliders as triggers; this turns them
        // solid again, freezes every rotation axis and resets the hands.
        if (GetComponent<BoxCollider>().isTrigger || GetComponent<CapsuleCollider>().isTrigger)
        {
            if (Hands.Length > 0)
            {
                for (int i = 0; i < Hands.Length; i++)
                {
                    if (Hands[i] != null)
                    {
                        Hands[i].CurrState = ItormonHandScr.Staters.Idle;
                    }
                }
            }
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionZ;
            GetComponent<BoxCollider>().isTrigger = false;
            GetComponent<CapsuleCollider>().isTrigger = false;
        }

        // Check if they re combuting
        if (EnemScr.InCombat)
        {
            CurrOverState = OverStaters.InCombat;
        }
    }

    void OffBattleSpritterM()
    {
        // FlipX is true while heading left and false while heading right.
        if (Goer == GoingDirs.Left)
        {
            // Check for flipx
            if (Spritter.FlipX == false)
            {
                Spritter.FlipX = true;
            }
        }
        else
        {
            if (Spritter.FlipX)
            {
                Spritter.FlipX = false;
            }
        }
    }

    void MoverM()
    {
        switch (Goer)
        {
            case GoingDirs.Left:
                // Values[14] is the speed in units per second; a negative value moves the unit
                // left.
                SideTranslaterM(-Values[14].ParamValue);
                break;
            case GoingDirs.Right:
                SideTranslaterM(Values[14].ParamValue);
                break;
        }
        // Check borders
        float Xrayz = transform.position.x;
        // For example, with centre 10 and half-width 3, the turn happens outside x 7 to 13.
        if (Xrayz > Values[10].ParamValue + Values[11].ParamValue || Xrayz < Values[10].ParamValue - Values[11].ParamValue)
        {
            // First hit
            if (RanIt == false)
            {
                switch (Goer)
                {
                    case GoingDirs.Left:
                        Goer = GoingDirs.Right;
                        break;
                    case GoingDirs.Right:
                        Goer = GoingDirs.Left;
                        break;
                }
                // Each turn also draws a new speed from [Values[15], Values[16]].
                Values[14].ParamValue = Random.Range(Values[15].ParamValue, Values[16].ParamValue);
                RanIt = true;
            }
        }
        else
        {
            RanIt = false;
        }

    }

    void SideTranslaterM(float Speed)
    {
        // Speed is scaled by frame time, so motion does not depend on frame rate.
        transform.Translate(transform.right * Speed * Time.deltaTime);
    }

    void FloaterM()
    {
        Vector3 DaTime = transform.position;
        // Height is the base plus the amplitude times the curve; for example, base 2, amplitude
        // 0.5 and a curve value of 0.6 give y 2.3.
        DaTime = new Vector3(DaTime.x, Values[5].ParamValue + (Values[6].ParamValue * FloatCurve.Evaluate(Values[9].ParamValue)), DaTime.z);
        transform.position = DaTime;
    }

    void LerpingM()
    {
        // Check hif in bounds of the timers, only check the first, otherwise it will be too late
        Values[2].ParamValue = Time.time;
        // Once the current time passes the segment end, a new amplitude is drawn and a new segment
        // starts now, lasting a random span from [Values[3], Values[4]]. On the first frame, the
        // end time is whatever Values[0] holds.
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            // If so, change the speed ^.^
            Values[6].ParamValue = Random.Range(Values[7].ParamValue, Values[8].ParamValue);

            // Time set V
            Values[1].ParamValue = Values[2].ParamValue;
            // Limit set V
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
        }
        else
        {
            // Progress through the segment, from 0 to 1; for example, start 10, end 14 and time 12
            // give 0.5.
            Values[9].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
        }
    }
}
