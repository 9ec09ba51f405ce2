/*
 * Drives a set of icon objects that belong to an enemy. Each frame it turns the enemy's combat
 * state and the helper's state into a display state. When that state changes, it hides every icon
 * and then shows and updates the icons the new state needs. While the enemy is hinting, it draws
 * random pairs from Selections and shows each row as a correct choice beside a base choice. When
 * the enemy attacks, it shows one row's base choice, reads player input, and tells the enemy
 * script whether the answer matched that row's correct choice. Nothing past finding the player
 * runs until an Explore_Movement is found, and every state method treats its own objects being
 * inactive as its first frame, which only works because each state change hides everything first.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItormonIconsManagerScr : MonoBehaviour
{
    /// <summary>
    /// Possible answers. Input can only produce Sword, Hammer, Slingshot, Jump, Crouch or Shield,
    /// so Error can only be answered correctly by letting the response window run out with no input
    /// (see SelectionDetectionM).
    /// </summary>
    public enum SelectionsEnums
    {
        Sword,
        Hammer,
        Slingshot,
        Jump,
        Crouch,
        Error,
        Shield,
        Any
    }

    /// <summary>
    /// Display states. StatesSetterM derives them each frame from the enemy and helper, and UberM
    /// chooses the per-frame method for each one.
    /// </summary>
    public enum Staters
    { 
        IdleActive,
        IdleBroken,
        Off,
        ShowingAllSelections,
        CountingDown,
        AwaitingResponse,
        Correct,
        Wrong,
        Attacking,
        AwaitingAttack,
        HintingFlash
    }

    /// <summary>
    /// The enemy whose InCombat, CurrCombatState, PlayerLeft, Values, Sounds and verdict methods
    /// drive this display. Its sprite's FlipX also decides which side the icons sit on.
    /// </summary>
    public EnemyHealthPointsScript EnemScr;
    /// <summary>
    /// Either broken over-state of the helper takes priority over combat: it forces IdleBroken and
    /// facing-based placement.
    /// </summary>
    public ItormonHelperScr Helper;
    private tk2dSprite EnemSpritter;
    /// <summary>
    /// Filled through the ref argument of PlayerFindingMethod2, retried each frame until it is
    /// non-null.
    /// </summary>
    public GameObject PlayerS;
    /// <summary>
    /// Stays null until the player is found. While it is null UberM does nothing else, and once
    /// found its CurrentInput selects the input mapping.
    /// </summary>
    private Explore_Movement Explorer;
    /// <summary>
    /// Timer slots for the idle and hint sprite cycles: index 2 holds the latest Time.time, index 0
    /// the time of the next sprite change, and indexes 3, 4 and 5 hold durations added to it. The
    /// list needs at least six entries.
    /// </summary>
    public System.Collections.Generic.List<FloatsBuilder> Values = new System.Collections.Generic.List<FloatsBuilder>();

    public bool FirstOne = false;
    public GameObject TopLeftObjt;
    private tk2dSprite TopLeftIcon;
    public GameObject TopRightObjt;
    private tk2dSprite TopRightIcon;
    public GameObject MidLeftObjt;
    private tk2dSprite MidLeftIcon;
    public GameObject MidRightObjt;
    private tk2dSprite MidRightIcon;
    public GameObject BottomLeftObjt;
    private tk2dSprite BottomLeftIcon;
    public GameObject BottomRightObjt;
    private tk2dSprite BottomRightIcon;
    /// <summary>
    /// Shown along with the rows during ShowingAllSelections and hidden again with the small icons.
    /// </summary>
    public GameObject[] CenterObjts;

    public GameObject BigIconObjt;
    private tk2dSprite BigIcon;

    public GameObject LeftSelectObjt;
    private tk2dSprite LeftSelectIcon;
    public GameObject CenterSelectObjt;
    public GameObject RightSelectObjt;
    private tk2dSprite RightSelectIcon;

    /// <summary>
    /// Recomputed by StatesSetterM every frame, so a value written from elsewhere is overwritten on
    /// the next frame whenever StatesSetterM has a branch for the enemy's current state.
    /// </summary>
    public Staters CurrState;
    /// <summary>
    /// The state already set up. It differs from CurrState only during the frame in which
    /// PreStateSetterM processes a change.
    /// </summary>
    private Staters PreState;
    /// <summary>
    /// Last answer read. It is only assigned when an input is detected, so it can still hold an
    /// earlier answer.
    /// </summary>
    private SelectionsEnums Selected;

    /// <summary>
    /// Sprite names by index: 1 to 3 countdown, 4 left select icon, 5 to 7 result icons, 9 and 10
    /// the idle pair, 11 to the last entry the hint cycle. At least twelve entries are needed.
    /// </summary>
    public System.Collections.Generic.List<StringsBuilder> SpritesList = new System.Collections.Generic.List<StringsBuilder>();
    /// <summary>
    /// Pool from which NewQuestionsSettingM draws each row's choices by random index.
    /// </summary>
    public System.Collections.Generic.List<ItormonSelectionsBuilder> Selections = new System.Collections.Generic.List<ItormonSelectionsBuilder>();

    /// <summary>
    /// Each row pairs a Base choice (right icon) with a Correct choice (left icon) while hinting.
    /// Later one row's Base is shown alone, and its Correct choice is the expected answer.
    /// </summary>
    public ItormonSelectionsBuilder TopBaseSelect;
    public ItormonSelectionsBuilder TopCorrectSelect;
    public ItormonSelectionsBuilder MidBaseSelect;
    public ItormonSelectionsBuilder MidCorrectSelect;
    public ItormonSelectionsBuilder BottomBaseSelect;
    public ItormonSelectionsBuilder BottomCorrectSelect;
    /// <summary>
    /// The row chosen by SetFinalSelectionsM on entering AwaitingResponse. Its Base sprite is
    /// displayed and its Correct selection is compared with the input.
    /// </summary>
    private ItormonSelectionsBuilder FinalBaseSelect;
    private ItormonSelectionsBuilder FinalCorrectSelect;

    public enum QuestionsAmount
    { 
        OneQuestion,
        TwoQuestions,
        ThreeQuestions
    }
    /// <summary>
    /// Start replaces ThreeQuestions with TwoQuestions, so this default runs as two rows unless the
    /// field is changed after Start.
    /// </summary>
    public QuestionsAmount NumberOfOptions = QuestionsAmount.ThreeQuestions;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public ItormonIconsManagerScr()
    {
    
    }
    // Use this for initialization
    void Start () {
		// RightSelectIcon is the last reference cached in this block, so a non-null value means
		// the lookups have already been done.
		if (RightSelectIcon == null)
        {
            EnemSpritter = EnemScr.gameObject.GetComponent<tk2dSprite>();

            BigIcon = BigIconObjt.GetComponent<tk2dSprite>();

            TopLeftIcon = TopLeftObjt.GetComponent<tk2dSprite>();
            TopRightIcon = TopRightObjt.GetComponent<tk2dSprite>();
            MidLeftIcon = MidLeftObjt.GetComponent<tk2dSprite>();
            MidRightIcon = MidRightObjt.GetComponent<tk2dSprite>();
            BottomLeftIcon = BottomLeftObjt.GetComponent<tk2dSprite>();
            BottomRightIcon = BottomRightObjt.GetComponent<tk2dSprite>();

            LeftSelectIcon = LeftSelectObjt.GetComponent<tk2dSprite>();
            RightSelectIcon = RightSelectObjt.GetComponent<tk2dSprite>();
        }

        if (NumberOfOptions == QuestionsAmount.ThreeQuestions)
        {
            NumberOfOptions = QuestionsAmount.TwoQuestions;
        }

            // Starting with everything hidden lets the first state method run its setup branch.
            DeactivateAllM();

        // Both start equal, so no state change is seen on the first processed frame unless
        // StatesSetterM picks a state other than IdleActive.
        PreState = Staters.IdleActive;
        CurrState = Staters.IdleActive;
    }
	
	// Update is called once per frame
	void Update () {
        UberM();
        
	}

    private void UberM()
    {
        // The frame in which Explorer is finally found also skips the state work, so states start
        // being processed on the following frame.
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
            // Order matters: the state is computed first, then PreStateSetterM hides the icons and
            // prepares the selections for a new state. That way the state methods below see
            // inactive objects and fresh selections in that same frame.
            StatesSetterM();

            PreStateSetterM();
        
            LefterRighterM();

            switch (CurrState)
            {
                case Staters.IdleActive:
                    IdleActiveM();
                    break;
                case Staters.Off:
                    break;
                case Staters.ShowingAllSelections:
                    ShowingSelectionsM();
                    break;
                case Staters.CountingDown:
                    CountingDownM();
                    break;
                case Staters.AwaitingResponse:
                    AwaitingResponseM();
                    break;
                case Staters.Correct:
                    // These four states only show one fixed SpritesList entry each; Wrong and
                    // Attacking share entry 6.
                    BigSimpleDisplayM(5);
                    break;
                case Staters.AwaitingAttack:
                    BigSimpleDisplayM(7);
                    break;
                case Staters.Wrong:
                    BigSimpleDisplayM(6);
                    break;
                case Staters.Attacking:
                    BigSimpleDisplayM(6);
                    break;
                case Staters.HintingFlash:
                    HintingM();
                    break;
                case Staters.IdleBroken:
                    break;
            }
        }
    }

    /// <summary>
    /// Keeps the icons on one side by flipping the sign of localPosition.x. A FlipX of true means
    /// negative x. While the enemy is Hurting in combat the player's side is used instead, and
    /// PlayerLeft true also means negative x. Example: x 1.5 with FlipX true becomes -1.5, and on
    /// the next frame -1.5 is already negative and is left alone.
    /// </summary>
    private void LefterRighterM()
    {
        Vector3 Mover = this.transform.localPosition;

        // The broken states, the non-Hurting combat states and the out-of-combat case all apply
        // the same facing rule; only Hurting follows the player.
        if (Helper.CurrOverState == ItormonHelperScr.OverStaters.BrokenIdle || Helper.CurrOverState == ItormonHelperScr.OverStaters.BrokenTalking)
        {
            if (EnemSpritter.FlipX == true)
            {
                if (Mover.x >= 0f)
                {
                    Mover = new Vector3(-Mover.x, Mover.y, Mover.z);
                }
            }
            else
            {
                if (Mover.x < 0f)
                {
                    Mover = new Vector3(-Mover.x, Mover.y, Mover.z);
                }
            }
        }
        else if (EnemScr.InCombat == true)
        {
            if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hurting)
            {
                if (EnemScr.PlayerLeft == true)
                {
                    if (Mover.x >= 0f)
                    {
                        Mover = new Vector3(-Mover.x, Mover.y, Mover.z);
                    }
                }
                else if (Mover.x < 0f)
                {
                    Mover = new Vector3(-Mover.x, Mover.y, Mover.z);
                }
            }
            else
            {

                if (EnemSpritter.FlipX == true)
                {
                    if (Mover.x >= 0f)
                    {
                        Mover = new Vector3(-Mover.x, Mover.y, Mover.z);
                    }
                }
                else
                {
                    if (Mover.x < 0f)
                    {
                        Mover = new Vector3(-Mover.x, Mover.y, Mover.z);
                    }
                }
            }
        }
        else 
        {
            if (EnemSpritter.FlipX == true)
            {
                if (Mover.x >= 0f)
                {
                    Mover = new Vector3(-Mover.x, Mover.y, Mover.z);
                }
            }
            else
            {
                if (Mover.x < 0f)
                {
                    Mover = new Vector3(-Mover.x, Mover.y, Mover.z);
                }
            }
        }

        // Written back every frame, even when the sign was already right.
        this.transform.localPosition = Mover;
    }

    /// <summary>
    /// The sprite is set in both branches, so a change of MakeNumber while the icon is shown still
    /// takes effect. Only the first frame activates the object.
    /// </summary>
    private void BigSimpleDisplayM(int MakeNumber)
    { 
        if (BigIconObjt.activeInHierarchy == false)
        {
            MakeSpritterSpriteM(BigIcon, SpritesList[MakeNumber].Text);

            BigIconObjt.SetActive(true);
        }
        else
        {
            MakeSpritterSpriteM(BigIcon, SpritesList[MakeNumber].Text);
        }
    }

    private void AwaitingResponseM()
    {
        // The right select object is inactive only on the first frame after DeactivateAllM, so
        // Sounds[8] plays once per entry. Input is not read until the next frame.
        if (RightSelectObjt.activeInHierarchy == false)
        {
            Trackingtong.TrySinglePlayOnObjtOrSecond(EnemScr.gameObject, EnemScr.Sounds[8].Clip);

            MakeSpritterSpriteM(LeftSelectIcon, SpritesList[4].Text);
            MakeSpritterSpriteM(RightSelectIcon, FinalBaseSelect.SelectionSprites[0]);

            LeftSelectObjt.SetActive(true);
            CenterSelectObjt.SetActive(true);
            RightSelectObjt.SetActive(true);
        }
        else
        {
            // Input is judged before the sprites are refreshed.
            SelectionDetectionM();
            MakeSpritterSpriteM(LeftSelectIcon, SpritesList[4].Text);
            MakeSpritterSpriteM(RightSelectIcon, FinalBaseSelect.SelectionSprites[0]);
        }
    }

    /// <summary>
    /// Reads one answer per frame while AwaitingResponse lasts and reports a verdict to EnemScr
    /// through ItormonMakeCorrectM or ItormonMakeErrorM. Input types other than the two handled
    /// read nothing, so for them only the timeout can produce a verdict.
    /// </summary>
    private void SelectionDetectionM()
    {
        bool MadeASelect = false;

        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:

                // MouseAndKey treats RT as a button press, while PcController treats it as an axis
                // above 0.3. The stick axes are levels, not presses, so holding a stick counts as
                // an answer on every frame it is held.
                if (Input.GetButtonDown("joystick button 2") == true || Input.GetButtonDown("joystick button 1") == true || Input.GetButtonDown("joystick button 3") == true || Input.GetButtonDown("joystick button 0") == true || Input.GetButtonDown("RT axis") == true || Input.GetAxis("Y axis") > 0.5f || Input.GetAxis("Combat Y") < -0.5f || Input.GetAxis("Y axis") < -0.5f)
                {
                    // If several inputs arrive in one frame, the first match in this order wins:
                    // button 2, button 1, button 3, a downward axis, button 0 or upward Y, RT.
                    // Example: button 0 together with Y axis at -0.8 gives Crouch, because the
                    // crouch test comes first.
                    if (Input.GetButtonDown("joystick button 2") == true)
                    {
                        Selected = SelectionsEnums.Sword;
                    }
                    else if (Input.GetButtonDown("joystick button 1") == true)
                    {
                        Selected = SelectionsEnums.Hammer;
                    }
                    else if (Input.GetButtonDown("joystick button 3") == true)
                    {
                        Selected = SelectionsEnums.Slingshot;
                    }
                    else if (Input.GetAxis("Combat Y") < -0.5f || Input.GetAxis("Y axis") < -0.5f)
                    {
                        Selected = SelectionsEnums.Crouch;
                    }
                    else if (Input.GetButtonDown("joystick button 0") == true || Input.GetAxis("Y axis") > 0.5f)
                    {
                        Selected = SelectionsEnums.Jump;
                    }
                    else if (Input.GetButtonDown("RT axis") == true)
                    {
                        Selected = SelectionsEnums.Shield;
                    }

                    MadeASelect = true;
                }
                break;
            case Explore_Movement.InputType.PcController: 
                if (Input.GetButtonDown("joystick button 2") == true || Input.GetButtonDown("joystick button 1") == true || Input.GetButtonDown("joystick button 3") == true || Input.GetButtonDown("joystick button 0") == true || Input.GetAxis("RT axis") > 0.3f || Input.GetAxis("Y axis") > 0.5f || Input.GetAxis("Combat Y") < -0.5f || Input.GetAxis("Y axis") < -0.5f)
                {
                    if (Input.GetButtonDown("joystick button 2") == true)
                    {
                        Selected = SelectionsEnums.Sword;
                    }
                    else if (Input.GetButtonDown("joystick button 1") == true)
                    {
                        Selected = SelectionsEnums.Hammer;
                    }
                    else if (Input.GetButtonDown("joystick button 3") == true)
                    {
                        Selected = SelectionsEnums.Slingshot;
                    }
                    else if (Input.GetAxis("Combat Y") < -0.5f || Input.GetAxis("Y axis") < -0.5f)
                    {
                        Selected = SelectionsEnums.Crouch;
                    }
                    else if (Input.GetButtonDown("joystick button 0") == true || Input.GetAxis("Y axis") > 0.5f)
                    {
                        Selected = SelectionsEnums.Jump;
                    }
                    else if (Input.GetAxis("RT axis") > 0.3f)
                    {
                        Selected = SelectionsEnums.Shield;
                    }

                    MadeASelect = true;
                }
                break;
        }



        if (MadeASelect == false)
        {
            // With no input, a verdict is only given once EnemScr.Values[2] exceeds Values[0].
            // CountingDownM reads the same pair as the time remaining. Until then nothing is
            // reported, and when the expected answer is Error, running out counts as correct.
            if (EnemScr.Values[2].ParamValue > EnemScr.Values[0].ParamValue)
            {
                if (FinalCorrectSelect.Selection == SelectionsEnums.Error)
                {
                    EnemScr.ItormonMakeCorrectM();
                }
                else
                {
                    EnemScr.ItormonMakeErrorM();
                }
            }
        }
        else
        {

            // Any answer is judged at once, by enum only and not by the sprite that was shown.
            if (Selected == FinalCorrectSelect.Selection)
            {
                EnemScr.ItormonMakeCorrectM();
            }
            else
            {
                EnemScr.ItormonMakeErrorM();
            }
        }
    }

    /// <summary>
    /// The first frame only activates the icon, so the sprite left over from an earlier state shows
    /// until the next frame. After that, the remaining amount, EnemScr.Values[0] minus Values[2],
    /// picks one of three entries.
    /// </summary>
    private void CountingDownM()
    {
        if (BigIconObjt.activeInHierarchy == false)
        {
            BigIconObjt.SetActive(true);
        }
        else
        {
            float Changer = EnemScr.Values[0].ParamValue - EnemScr.Values[2].ParamValue;
            // Example: remaining 2.4 shows entry 3; at 1.8 it shows entry 2 and plays Sounds[6];
            // at 0.9 it shows entry 1 and plays Sounds[7]. A sound plays only in the frame the
            // sprite actually changes, judged by comparing names before setting.
            if (Changer <= 1f)
            {
                if (BigIcon.CurrentSprite.name != SpritesList[1].Text)
                {
                    Trackingtong.TrySinglePlayOnObjtOrSecond(EnemScr.gameObject, EnemScr.Sounds[7].Clip);
                }
                MakeSpritterSpriteM(BigIcon, SpritesList[1].Text); 
            }
            else if (Changer > 1f && Changer <= 2f)
            {
                if (BigIcon.CurrentSprite.name != SpritesList[2].Text)
                {
                    Trackingtong.TrySinglePlayOnObjtOrSecond(EnemScr.gameObject, EnemScr.Sounds[6].Clip);
                }
                MakeSpritterSpriteM(BigIcon, SpritesList[2].Text); 
            }
            else
            {
                if (BigIcon.CurrentSprite.name != SpritesList[3].Text)
                {
                    Trackingtong.TrySinglePlayOnObjtOrSecond(EnemScr.gameObject, EnemScr.Sounds[6].Clip);
                }
                MakeSpritterSpriteM(BigIcon, SpritesList[3].Text); 
            }
        }
    }


    /// <summary>
    /// Left icons show each row's Correct choice and right icons its Base choice. The first branch
    /// sets and activates the top and middle rows and the center objects, but not the bottom row.
    /// BottomRightObjt therefore stays inactive and this branch repeats every frame, while the
    /// bottom icons are only set in the else branch when BottomRightObjt is active.
    /// </summary>
    private void ShowingSelectionsM()
    {
        if (BottomRightObjt.activeInHierarchy == false)
        {
            MakeSpritterSpriteM(TopLeftIcon, TopCorrectSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(TopRightIcon, TopBaseSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(MidLeftIcon, MidCorrectSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(MidRightIcon, MidBaseSelect.SelectionSprites[0]);

            for (int i = 0; i < CenterObjts.Length; i++)
            {
                CenterObjts[i].SetActive(true);
            }

            TopLeftObjt.SetActive(true);
            TopRightObjt.SetActive(true);
            MidLeftObjt.SetActive(true);
            MidRightObjt.SetActive(true);
        }
        else
        {
            MakeSpritterSpriteM(TopLeftIcon, TopCorrectSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(TopRightIcon, TopBaseSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(MidLeftIcon, MidCorrectSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(MidRightIcon, MidBaseSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(BottomLeftIcon, BottomCorrectSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(BottomRightIcon, BottomBaseSelect.SelectionSprites[0]);
        }


    }

    /// <summary>
    /// Maps helper and enemy state to a display state. Combat states with no case here leave
    /// CurrState as it was.
    /// </summary>
    private void StatesSetterM()
    {
        if (Helper.CurrOverState == ItormonHelperScr.OverStaters.BrokenIdle || Helper.CurrOverState == ItormonHelperScr.OverStaters.BrokenTalking)
        {
            MakeStateM(Staters.IdleBroken);
        }
        else if (EnemScr.InCombat == false)
        {
            MakeStateM(Staters.IdleActive);
        }
        else
        {
            switch (EnemScr.CurrCombatState)
            {
                case EnemyHealthPointsScript.CombatStates.Friendly:
                    MakeStateM(Staters.IdleActive);
                    break;
                case EnemyHealthPointsScript.CombatStates.Prepping:
                    MakeStateM(Staters.IdleActive);
                    break;
                case EnemyHealthPointsScript.CombatStates.Hinting:
                    MakeStateM(Staters.ShowingAllSelections);
                    break;
                case EnemyHealthPointsScript.CombatStates.Responding:
                    MakeStateM(Staters.CountingDown);
                    break;
                case EnemyHealthPointsScript.CombatStates.Attacking:
                    MakeStateM(Staters.AwaitingResponse);
                    break;
                case EnemyHealthPointsScript.CombatStates.MovingIn:
                    MakeStateM(Staters.Correct);
                    break;
                case EnemyHealthPointsScript.CombatStates.Tired:
                    MakeStateM(Staters.AwaitingAttack);
                    break;
                case EnemyHealthPointsScript.CombatStates.MovingOut:
                    MakeStateM(Staters.Wrong);
                    break;
                case EnemyHealthPointsScript.CombatStates.SecondMoveIn:
                    MakeStateM(Staters.HintingFlash);
                    break;
                case EnemyHealthPointsScript.CombatStates.OtherAttacking:
                    MakeStateM(Staters.Off);
                    break;
                case EnemyHealthPointsScript.CombatStates.Hurting:
                    MakeStateM(Staters.Off);
                    break;
                case EnemyHealthPointsScript.CombatStates.Stunned:
                    MakeStateM(Staters.Off);
                    break;
            }
        }

    }

    private void MakeStateM(Staters ToMake)
    {
        if (CurrState != ToMake)
        {
            CurrState = ToMake;
        }
    }

    /// <summary>
    /// Runs setup once per change. Rows are drawn on entering ShowingAllSelections, and the row to
    /// answer is chosen on entering AwaitingResponse, so that row comes from the most recent hint
    /// phase.
    /// </summary>
    private void PreStateSetterM()
    {
        if (PreState != CurrState)
        {
            DeactivateAllM();
            if (CurrState == Staters.ShowingAllSelections)
            {
                SetSelectionsM();
            }
            else if (CurrState == Staters.AwaitingResponse)
            {
                SetFinalSelectionsM();
            }

            PreState = CurrState;
        }
    }

    /// <summary>
    /// Results 0, 1 and 2 pick the top, middle and bottom rows, and any other result keeps the
    /// previous pair. With TwoQuestions the bottom row is not refreshed by NewQuestionsSettingM, so
    /// choosing it uses whatever BottomBaseSelect and BottomCorrectSelect already hold.
    /// </summary>
    private void SetFinalSelectionsM()
    {
        int Creator = 0;
        Creator = Trackingtong.RandomizerMethod(2, 0, 10000, 0);

        switch (Creator)
        {
            case 0:
                FinalCorrectSelect = TopCorrectSelect;
                FinalBaseSelect = TopBaseSelect;
                break;
            case 1:
                FinalCorrectSelect = MidCorrectSelect;
                FinalBaseSelect = MidBaseSelect;
                break;
            case 2:
                FinalCorrectSelect = BottomCorrectSelect;
                FinalBaseSelect = BottomBaseSelect;
                break;
        }
    }
    /// <summary>
    /// The rows are drawn first so that the sprite shuffle acts on the newly chosen selections.
    /// </summary>
    private void SetSelectionsM()
    {
        NewQuestionsSettingM();

        RandomizeSprittersM(ref TopBaseSelect);
        RandomizeSprittersM(ref TopCorrectSelect);
        RandomizeSprittersM(ref MidBaseSelect);
        RandomizeSprittersM(ref MidCorrectSelect);
        RandomizeSprittersM(ref BottomBaseSelect);
        RandomizeSprittersM(ref BottomCorrectSelect);
    }

    /// <summary>
    /// Draws Selections indexes with RandomizerMethod, scaling its first and third arguments with
    /// the pool size. When a Correct draw hits the index it must avoid, it is moved one step: down
    /// at the upper edge, up at 0, otherwise down or up at random. Example: with Count 6 and base
    /// index 2, a draw of 2 becomes 1 or 3; with base 5 and a draw of 5 it becomes 4.
    /// </summary>
    private void NewQuestionsSettingM()
    {
        int Creator = 0;
        int StoredIndex = 0;
        int MidStoredIndex = 0;
        int BStoredIndex = 0;

        switch (NumberOfOptions)
        {
            // Top and middle rows get the same pair; the bottom row is not touched.
            case QuestionsAmount.OneQuestion:
                Creator = Trackingtong.RandomizerMethod(Selections.Count - 1, 0, (Selections.Count - 1) * 2000, 0);
                TopBaseSelect = Selections[Creator];
                MidBaseSelect = Selections[Creator];

                StoredIndex = Creator;

                Creator = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);
                if (Creator == StoredIndex)
                {
                    if(Creator == Selections.Count - 1)
                    {
                        Creator--;
                    }
                    else if (Creator == 0)
                    {
                        Creator++;
                    }
                    else
                    {
                        switch(Trackingtong.RandomizerMethod(2, 0, 200, 0))
                        {
                            case 0:
                                Creator--;
                                break;
                            case 1:
                                Creator++;
                                break;
                        }
                    }
                }
                TopCorrectSelect = Selections[Creator];
                MidCorrectSelect = Selections[Creator];
                break;
            // Top Correct is kept off the top Base. Middle Base is kept off the top Base, using
            // Count - 2 as its upper edge because its draw is sized by Count - 1. Middle Correct
            // is kept off the middle Base, and the bottom row is not touched.
            case QuestionsAmount.TwoQuestions:
                Creator = Trackingtong.RandomizerMethod(Selections.Count - 1, 0, (Selections.Count - 1) * 2000, 0);
                TopBaseSelect = Selections[Creator];

                StoredIndex = Creator;
                MidStoredIndex = Creator;

                Creator = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);
                if (Creator == StoredIndex)
                {
                    if (Creator == Selections.Count - 1)
                    {
                        Creator--;
                    }
                    else if (Creator == 0)
                    {
                        Creator++;
                    }
                    else
                    {
                        switch (Trackingtong.RandomizerMethod(2, 0, 200, 0))
                        {
                            case 0:
                                Creator--;
                                break;
                            case 1:
                                Creator++;
                                break;
                        }
                    }
                }
                TopCorrectSelect = Selections[Creator];

                Creator = Trackingtong.RandomizerMethod(Selections.Count - 1, 0, (Selections.Count - 1) * 2000, 0);
                if (Creator == MidStoredIndex)
                {
                    if (Creator == Selections.Count - 2)
                    {
                        Creator--;
                    }
                    else if (Creator == 0)
                    {
                        Creator++;
                    }
                    else
                    {
                        switch (Trackingtong.RandomizerMethod(2, 0, 200, 0))
                        {
                            case 0:
                                Creator--;
                                break;
                            case 1:
                                Creator++;
                                break;
                        }
                    }
                }
                MidBaseSelect = Selections[Creator];
                // MidStoredIndex now holds the middle Base index, so the next draw avoids that one
                // instead of the top Base.
                MidStoredIndex = Creator;

                Creator = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);
                if (Creator == MidStoredIndex)
                {
                    if (Creator == Selections.Count - 1)
                    {
                        Creator--;
                    }
                    else if (Creator == 0)
                    {
                        Creator++;
                    }
                    else
                    {
                        switch (Trackingtong.RandomizerMethod(2, 0, 200, 0))
                        {
                            case 0:
                                Creator--;
                                break;
                            case 1:
                                Creator++;
                                break;
                        }
                    }
                }
                MidCorrectSelect = Selections[Creator];
                break;
            // All three stored indexes hold the top Base index, so the top, middle and bottom
            // Correct draws are each kept off that one index only. The middle and bottom Bases are
            // drawn with no check.
            case QuestionsAmount.ThreeQuestions:
                int TopStoredIndex = 0;

                Creator = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);
                StoredIndex = Creator;
                BStoredIndex = Creator;
                TopStoredIndex = Creator;
                TopBaseSelect = Selections[Creator];

                Creator = Trackingtong.RandomizerMethod(Selections.Count - 1, 0, (Selections.Count - 1) * 2000, 0);
                if (Creator == StoredIndex)
                {
                    if (Creator == Selections.Count - 2)
                    {
                        Creator--;
                    }
                    else if (Creator == 0)
                    {
                        Creator++;
                    }
                    else
                    {
                        switch (Trackingtong.RandomizerMethod(2, 0, 200, 0))
                        {
                            case 0:
                                Creator--;
                                break;
                            case 1:
                                Creator++;
                                break;
                        }
                    }
                }
                TopCorrectSelect = Selections[Creator];

                Creator = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);
                MidBaseSelect = Selections[Creator];

                Creator = Trackingtong.RandomizerMethod(Selections.Count - 1, 0, (Selections.Count - 1) * 2000, 0);
                if (Creator == BStoredIndex || Creator == TopStoredIndex)
                {
                    if (Creator == Selections.Count - 2)
                    {
                        Creator--;
                    }
                    else if (Creator == 0)
                    {
                        Creator++;
                    }
                    else
                    {
                        switch (Trackingtong.RandomizerMethod(2, 0, 200, 0))
                        {
                            case 0:
                                Creator--;
                                break;
                            case 1:
                                Creator++;
                                break;
                        }
                    }
                }
                MidCorrectSelect = Selections[Creator];

                Creator = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);
                BottomBaseSelect = Selections[Creator];

                Creator = Trackingtong.RandomizerMethod(Selections.Count - 1, 0, (Selections.Count - 1) * 2000, 0);
                if (Creator == BStoredIndex || Creator == TopStoredIndex)
                {
                    if (Creator == Selections.Count - 2)
                    {
                        Creator--;
                    }
                    else if (Creator == 0)
                    {
                        Creator++;
                    }
                    else
                    {
                        switch (Trackingtong.RandomizerMethod(2, 0, 200, 0))
                        {
                            case 0:
                                Creator--;
                                break;
                            case 1:
                                Creator++;
                                break;
                        }
                    }
                }
                BottomCorrectSelect = Selections[Creator];
                break;
        }
    }

    /// <summary>
    /// Six independent draws with no checks, so a row's Base and Correct may be the same selection.
    /// </summary>
    private void OldQuestionsSettingM()
    { 
    
        int Creator = 0;
        Creator = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);
        TopBaseSelect = Selections[Creator];

        Creator = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);
        TopCorrectSelect = Selections[Creator];

        Creator = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);
        MidBaseSelect = Selections[Creator];

        Creator = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);
        MidCorrectSelect = Selections[Creator];

        Creator = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);
        BottomBaseSelect = Selections[Creator];

        Creator = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count * 2000, 0);
        BottomCorrectSelect = Selections[Creator];
    }

    /// <summary>
    /// Only for an Error selection, swaps a randomly drawn entry of SelectionSprites into slot 0,
    /// the only slot the icons read, so an Error choice's look varies between rounds. Example:
    /// drawing 2 on [a, b, c] gives [c, b, a]. Other selections are left unchanged.
    /// </summary>
    private void RandomizeSprittersM(ref ItormonSelectionsBuilder Selektor)
    {
        if (Selektor.Selection == SelectionsEnums.Error)
        {
            string Holder = string.Empty;

            int Creator = Trackingtong.RandomizerMethod(Selektor.SelectionSprites.Length, 0, Selektor.SelectionSprites.Length * 2000, 0);

            Holder = Selektor.SelectionSprites[Creator];

            Selektor.SelectionSprites[Creator] = Selektor.SelectionSprites[0];

            Selektor.SelectionSprites[0] = Holder;
        
        }
    
    }

    /// <summary>
    /// Cycles the big icon through entries 11 to the last, one step every Values[5] seconds,
    /// wrapping back to 11. Example: with 14 entries and Values[5] at 0.25, it shows 11, 12, 13, 11
    /// and so on, changing every quarter second.
    /// </summary>
    private void HintingM()
    {
        if (BigIconObjt.activeInHierarchy == false)
        {
            MakeSpritterSpriteM(BigIcon, SpritesList[11].Text);
            Values[2].ParamValue = Time.time;
            Values[0].ParamValue = Values[2].ParamValue + Values[5].ParamValue;
            BigIconObjt.SetActive(true);
        }
        else
        {
            Values[2].ParamValue = Time.time;

            if (Values[2].ParamValue > Values[0].ParamValue)
            {
                // The last entry is handled first so that i + 1 in the loop stays in range. If the
                // sprite is outside 11 to last, nothing changes, but the deadline still moves
                // forward.
                if (BigIcon.CurrentSprite.name == SpritesList[SpritesList.Count - 1].Text)
                {
                    MakeSpritterSpriteM(BigIcon, SpritesList[11].Text);
                }
                else
                {
                    for (int i = 11; i < SpritesList.Count; i++)
                    {
                        if (BigIcon.CurrentSprite.name == SpritesList[i].Text)
                        {
                            MakeSpritterSpriteM(BigIcon, SpritesList[i + 1].Text);

                            break;
                        }
                    }
                }
                Values[0].ParamValue = Values[2].ParamValue + Values[5].ParamValue;
            }
        }
    
    }

    /// <summary>
    /// Alternates the big icon between entry 9, held for Values[3] seconds, and entry 10, held for
    /// Values[4] seconds. Example: with 2 and 0.3 it shows entry 9 for two seconds, then entry 10
    /// briefly.
    /// </summary>
    private void IdleActiveM()
    {
        if (BigIconObjt.activeInHierarchy == false)
        {
            MakeSpritterSpriteM(BigIcon, SpritesList[9].Text);
            Values[2].ParamValue = Time.time;
            Values[0].ParamValue = Values[2].ParamValue + Values[3].ParamValue;
            BigIconObjt.SetActive(true);
        }
        else
        {
            Values[2].ParamValue = Time.time;

            if (Values[2].ParamValue > Values[0].ParamValue)
            {
                bool MadeItSo = false;
                if (BigIcon.CurrentSprite.name == SpritesList[9].Text)
                {
                    MakeSpritterSpriteM(BigIcon, SpritesList[10].Text);
                    Values[0].ParamValue = Values[2].ParamValue + Values[4].ParamValue;
                    MadeItSo = true;
                }

                // The flag stops this block from putting entry 9 back in the same frame that entry
                // 10 was chosen.
                if (MadeItSo == false)
                {
                    MakeSpritterSpriteM(BigIcon, SpritesList[9].Text);
                    Values[0].ParamValue = Values[2].ParamValue + Values[3].ParamValue;
                }
            }
        }
    }

    /// <summary>
    /// Compares by sprite name so the per-frame callers don't call SetSprite again when nothing has
    /// changed.
    /// </summary>
    private void MakeSpritterSpriteM(tk2dSprite Spitter, string ToMake)
    {
        if (Spitter.CurrentSprite.name != ToMake)
        {
            Spitter.SetSprite(ToMake);
        }
    }

    /// <summary>
    /// Every state method uses activeInHierarchy as its first-frame signal, so this reset on each
    /// state change is what makes their setup branches run again.
    /// </summary>
    private void DeactivateAllM()
    {

        DeactivateBigIconM();
        DeactivateSelectIconsM();
        DeactivateSmallIconsM();
    }

    private void DeactivateBigIconM()
    {

        BigIconObjt.SetActive(false);
    }
    private void DeactivateSelectIconsM()
    {
        LeftSelectObjt.SetActive(false);
        CenterSelectObjt.SetActive(false);
        RightSelectObjt.SetActive(false);
    }
    private void DeactivateSmallIconsM()
    {
        for (int i = 0; i < CenterObjts.Length; i++)
        {
            CenterObjts[i].SetActive(false);
        }

        TopLeftObjt.SetActive(false);
        TopRightObjt.SetActive(false);
        MidLeftObjt.SetActive(false);
        MidRightObjt.SetActive(false);
        BottomLeftObjt.SetActive(false);
        BottomRightObjt.SetActive(false);
    }
}
