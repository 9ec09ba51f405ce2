/*
 * Shows a HUD button icon that mirrors whether its input is held, swapping between keyboard and
 * controller artwork and fading when a sibling button is pressed. Update does nothing until the
 * serialized Explorer is assigned. After that, StateSetterM first picks Idle, Pressed or Faded
 * from the input, the battle state and the shield flag. SpriteSetterM and AlphaSetterM then render
 * that state, and MovingM repositions the icon for the current input device. Buttons read each
 * other's CurrState through ArrayButtons, so a press on one fades the others.
 */
using UnityEngine;

public class BattleHudButtonManagerScr : MonoBehaviour
{
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    tk2dSprite Spritter;
    [SerializeField] Explore_Movement Explorer;
    public string UnpressedControlSprite;
    public string PressedControlSprite;
    public string UnpressedKeyboardSprite;
    public string PressedKeyboardSprite;
    public KeyCode KeyBoardKey;
    public KeyCode SecKeyBoardKey;
    public string ButtonName;
    public float FadedAlpha;
    public float FadeSpeed;
    /// <summary>
    /// During the Bursting battle state, only the button with this flag reacts to input, and all
    /// others are forced to Faded.
    /// </summary>
    public bool TheOneButton;
    /// <summary>
    /// Sibling buttons whose Pressed state fades this one; with an empty array, NormalInputCheckerM
    /// never fades it.
    /// </summary>
    public BattleHudButtonManagerScr[] ArrayButtons;

    //offseting stuff
    public bool Moves;
    public Vector3 KeyBoardPos;
    public Vector3 ControllerPos;
    public enum Staters
    {
        IdleButton,     //normal button
        PressedButton,  //pressed button, no matter the input type
        FadedButton
    };
    public Staters CurrState;
    public enum SpecialCases
    {
        None,
        ShieldNormal,
    };
    public SpecialCases PerCase;
    //broken shield
    public bool BrokenShield;
    // Use this for initialization
    void Start ()
    {
        Spritter = GetComponent<tk2dSprite>();
        CurrState = Staters.IdleButton;
    }

    private void OnEnable()
    {
        RefreshBoolsM();
    }

    /// <summary>
    /// Public and also run from OnEnable, so the flag follows the pref each time the button is
    /// shown. A stored 1 means unbroken; any other value, including the 0 that PlayerPrefs.GetInt
    /// returns for a missing key, marks the shield broken.
    /// </summary>
    public void RefreshBoolsM()
    {
        switch (PerCase)
        {
            case SpecialCases.None:

                break;
            case SpecialCases.ShieldNormal:
                if (PlayerPrefs.GetInt("UnbrokenShield") == 1)
                {
                    BrokenShield = false;
                }
                else
                {
                    BrokenShield = true;
                }
                break;
        }
    }
    void Update ()
    {
		if (Explorer == null)
        {
            return;
        }
        //setting the states of the buttons
        StateSetterM();
        //setting the sprite of the buttons
        SpriteSetterM();
        //alpha
        AlphaSetterM();
        //moves
        MovingM();
    }

    void MovingM ()
    {
        if (Moves == true)
        {
            // PsController has no case here, so the icon keeps whatever position it had last.
            switch (Explorer.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    MakePosM(KeyBoardPos);
                    break;
                case Explore_Movement.InputType.PcController:
                    MakePosM(ControllerPos);
                    break;
                
            }
        }
    }
    void MakePosM(Vector3 TargetPos)
    {
        if (transform.localPosition != TargetPos)
        {
            transform.localPosition = TargetPos;
        }
    }
    void AlphaSetterM()
    {
        switch (CurrState)
        {
            case Staters.IdleButton:
                AlphaMakerM(1);
                break;
            case Staters.PressedButton:
                AlphaMakerM(1);
                break;
            case Staters.FadedButton:
                AlphaMakerM(FadedAlpha);
                break;
        }
    }
    void AlphaMakerM(float ToMake)
    {
        // Lerping by a fixed FadeSpeed closes that fraction of the gap each frame. With alpha 1,
        // target 0.3 and FadeSpeed 0.2, alpha goes to 0.86 and then 0.748, approaching the target
        // with no fixed duration.
        if (Spritter.color.a != ToMake)
        {
            Color Clarifaya = Spritter.color;
            Clarifaya.a = Mathf.Lerp(Clarifaya.a, ToMake, FadeSpeed);
            Spritter.color = Clarifaya;
        }
    }
    void SpriteSetterM ()
    {
        switch (CurrState)
        {
            case Staters.IdleButton:
                SetSpritterM(UnpressedControlSprite, UnpressedKeyboardSprite);
                break;
            case Staters.PressedButton:
                SetSpritterM(PressedControlSprite, PressedKeyboardSprite);
                break;
            case Staters.FadedButton:
                SetSpritterM(UnpressedControlSprite, UnpressedKeyboardSprite);
                break;
        }
    }
    void SetSpritterM(string ControlSpriteName, string KeyBoardSpriteName)
    {
        // Both controller types share the control artwork, and only MouseAndKey uses the keyboard
        // sprites. The name checks avoid calling SetSprite on every frame.
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (Spritter.CurrentSprite.name != KeyBoardSpriteName)
                {
                    Spritter.SetSprite(KeyBoardSpriteName);
                }
                break;
            case Explore_Movement.InputType.PcController:
                if (Spritter.CurrentSprite.name != ControlSpriteName)
                {
                    Spritter.SetSprite(ControlSpriteName);
                }
                break;
            case Explore_Movement.InputType.PsController:
                if (Spritter.CurrentSprite.name != ControlSpriteName)
                {
                    Spritter.SetSprite(ControlSpriteName);
                }
                break;
        }
    }

    void StateSetterM ()
    {
        if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting)
        {
            if (TheOneButton == true)
            {
                if (CheckIfThisPressed() == true)
                {
                    CurrState = Staters.PressedButton;
                }
                else
                {
                    CurrState = Staters.IdleButton;
                }
            }
            else
            {
                CurrState = Staters.FadedButton;
            }
        }
        else
        {
            switch (PerCase)
            {
                case SpecialCases.None:
                    NormalInputCheckerM();
                    break;
                case SpecialCases.ShieldNormal:
                    // A broken shield pins this button at Faded regardless of input.
                    if (BrokenShield == false)
                    {
                        NormalInputCheckerM();
                    }
                    else if (CurrState != Staters.FadedButton)
                    {
                        CurrState = Staters.FadedButton;
                    }
                    
                    break;
            }
        }
    }

    void NormalInputCheckerM ()
    {
        // Idle prefers its own press over a sibling's press. Pressed holds until the button is
        // released, even if a sibling is pressed. Faded returns to Idle once no sibling is
        // pressed, and a button still held then becomes Pressed on the next frame.
        switch (CurrState)
        {
            case Staters.IdleButton:
                if (CheckIfThisPressed() == true)
                {
                    CurrState = Staters.PressedButton;
                }
                else if (CheckIfOthersPressedM() == true)
                {
                    CurrState = Staters.FadedButton;
                }
                break;
            case Staters.PressedButton:
                if (CheckIfThisPressed() == false)
                {
                    CurrState = Staters.IdleButton;
                }
                break;
            case Staters.FadedButton:
                if (CheckIfOthersPressedM() == false)
                {
                    CurrState = Staters.IdleButton;
                }
                break;
        }
    }
    bool CheckIfOthersPressedM ()
    {
        bool Returners = false;
        if (ArrayButtons.Length > 0)
        {
            for (int i = 0; i < ArrayButtons.Length; i++)
            {
                // Reads each sibling's state as last written; whether that came from this frame or
                // the previous one depends on the order in which their Update runs.
                if (ArrayButtons[i].CurrState == Staters.PressedButton)
                {
                    Returners = true;
                    break;
                }
            }
        }
        return Returners;
    }
    bool CheckIfThisPressed()
    {
        bool Returners = false;
        // Only the name "RT axis" is also read as an analog axis. Since && binds tighter than ||,
        // it counts as pressed when RT is above 0.5 and LT is below 0.5, or when the button itself
        // reports pressed. Example: RT 0.8 with LT 0.6 fails the axis test and falls back to
        // GetButton.
        if (ButtonName != "RT axis")
        {
            if (Input.GetButton(ButtonName) == true)
            {
                Returners = true;
            }
        }
        else if (Input.GetAxis(ButtonName) > 0.5f && Input.GetAxis("LT axis") < 0.5f || Input.GetButton(ButtonName) == true)
        {
            Returners = true;
        }
        return Returners;
    }
}
