/*
 * Keeps the player inside a box taken from BattleArena's collider and turns the player's facing in
 * quarter steps once a charge, CurrGlitcher, reaches 1. Update runs UberM, which first finds the
 * player and its Explore_Movement, then dispatches on Mode and CurrState. In Limited mode the
 * player is held on a line through the arena centre along the axis of the current facing, and a
 * turn input rotates the facing and slides the player over ShiftTime seconds to the point on the
 * new line with the same Holder fraction. The slide ends in Unseable, which refills the charge
 * until the state becomes Useable and turns are accepted again. FreeMove only clamps the player to
 * the box and turns the facing in place when charged. Each turn resets the charge, may start the
 * GlitchGuiScr fade-in and a dialog, and plays TurningSounds through the helper.
 */
using UnityEngine;

public class PlayerTriPosHandler : MonoBehaviour
{

    /// <summary>
    /// Must carry a BoxCollider, since Awake reads its world-space bounds to build every limit
    /// below.
    /// </summary>
    public GameObject BattleArena;//+id_ar_DR

    /// <summary>
    /// Length in seconds of one slide; ShiftStart and ShiftEnd are the Time.time stamps that bound
    /// it.
    /// </summary>
    public float ShiftTime;
    float ShiftStart;
    float ShiftEnd;
    /// <summary>
    /// Added once per frame, not scaled by frame time, so the charge fills faster at higher frame
    /// rates.
    /// </summary>
    public float ChargeSpeed;
    /// <summary>
    /// Turn charge from 0 to 1; every turn resets it to 0, and a turn is accepted only once it is
    /// back at 1.
    /// </summary>
    public float CurrGlitcher;





    /// <summary>
    /// Overwritten in Awake, so values set in the inspector for these limits and middles are
    /// replaced.
    /// </summary>
    public float MinX;
    public float MaxX;
    public float MiddleX; //middler

    public float MinZ;
    public float MaxZ;
    public float MiddleZ; //middler

    /// <summary>
    /// Player's fraction from 0 to 1 along the axis of the current facing, updated each frame in
    /// Limited mode and read by the movers to place the slide target.
    /// </summary>
    float Holder;
    /// <summary>
    /// Coordinate on the new facing's axis that the current slide ends at; it is an x value for
    /// Normal0 and Back180 and a z value for Left90 and Right270.
    /// </summary>
    float Targetter;
    /// <summary>
    /// Player position when the slide began; ShifterM lerps from here.
    /// </summary>
    float InitterX;
    float InitterZ;

    /// <summary>
    /// Inset taken off each side of the arena bounds.
    /// </summary>
    public float BorderOffset;//+id_ar_D

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    GameObject PlayerS;
    public Explore_Movement Explorer;
    GameObject CameraMan;





    public AudioClip TurningSounds;//+id_ar_id_fx
    /// <summary>
    /// Optional; when set, its DialogScript is enabled by CheckVisualManagerState.
    /// </summary>
    public GameObject FirstTurnDialogger;

    public Modes Mode;

    public enum Modes
    {
        Limited,
        FreeMove
    }

    /// <summary>
    /// Only Limited mode reads this; FreeMove still moves it to Useable through the charger but
    /// never branches on it.
    /// </summary>
    public Staters CurrState;

    public enum Staters
    {
        Useable,
        Unseable,
        Shifting
    }



    void Awake()
    {
        PlayerPrefs.SetInt("CanUseMrHandy", 0);

        BoxCollider ArenaBox = BattleArena.GetComponent<BoxCollider>();//+id_ar_DR+id_ar_shr

        // For example, arena bounds from -5 to 5 on x with BorderOffset 1 give MinX -4, MaxX 4 and
        // MiddleX 0.
        MinX = ArenaBox.bounds.min.x + BorderOffset;//+id_ar_DR
        MaxX = ArenaBox.bounds.max.x - BorderOffset;//+id_ar_DR
        MinZ = ArenaBox.bounds.min.z + BorderOffset;//+id_ar_DR
        MaxZ = ArenaBox.bounds.max.z - BorderOffset;//+id_ar_DR

        MiddleX = Mathf.Lerp(MinX, MaxX, 0.5f);//+id_ar_DR
        MiddleZ = Mathf.Lerp(MinZ, MaxZ, 0.5f);//+id_ar_DR








        CurrGlitcher = 0;//+id_ar_D
        // Starting unusable means the charge must fill before the first turn is accepted.
        CurrState = Staters.Unseable;//+id_ar_DR
    }


    void Update()
    {
        UberM();//+id_ar_D

    }
    void OnGUI()
    {
    }




    //Manager
    void UberM()
    {
        // Each lookup step returns for the frame, so the frame that finds the player and the frame
        // that fetches Explorer do no movement; an Explorer set in the inspector skips the second
        // step.
        if (!PlayerS)
        {//+id_ar_DR
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
        }
        else//+id_ar_DR
        {
            if (!Explorer)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            else
            {
                switch (Mode)
                {
                    case Modes.Limited:
                        // Useable and Unseable both track Holder and pin the player to the line;
                        // only Useable reads turn input, and only Unseable charges.
                        switch (CurrState)
                        {
                            case Staters.Useable:
                                RelativePosHandlerM();
                                KeepPlayerAtPos();
                                RottControlM();
                                break;
                            case Staters.Unseable:
                                RelativePosHandlerM();
                                KeepPlayerAtPos();
                                GlitchChargerM();
                                break;
                            case Staters.Shifting:

                                ShiftingM();//+id_ar_D
                                break;
                        }
                        break;
                    case Modes.FreeMove:
                        // Free movement clamps both axes, and the charger runs every frame; the
                        // turn itself is gated inside RottControlM.
                        KeepPlayerInBorders();
                        GlitchChargerM();
                        RottControlM();
                        break;
                }
            }
        }
    }

    void GlitchChargerM()
    {
        // With ChargeSpeed 0.02 it takes roughly 50 calls to reach 1, and the call after that
        // clamps the value and marks the state Useable.
        if (CurrGlitcher >= 1)
        {
            CurrGlitcher = 1;
            // Clearing the latch here lets a button that is still held from the last turn fire on
            // the next press check.
            Presser = false;
            CurrState = Staters.Useable;
        }
        else
        {
            CurrGlitcher += ChargeSpeed;
        }
    }


    void RelativePosHandlerM()
    {

        // Left90 and Back180 pass the limits reversed so the fraction runs the other way. With
        // MinX 0 and MaxX 10, x 2.5 gives Holder 0.25 in Normal0 and 0.75 in Back180; InverseLerp
        // clamps, so positions outside the limits give 0 or 1.
        switch (Explorer.CurrRott)
        {
            case Explore_Movement.PlayerRotts.Normal0:
                HolderTrackerM(MinX, MaxX, PlayerS.transform.position.x);
                break;
            case Explore_Movement.PlayerRotts.Left90:
                HolderTrackerM(MaxZ, MinZ, PlayerS.transform.position.z);
                break;
            case Explore_Movement.PlayerRotts.Back180:
                HolderTrackerM(MaxX, MinX, PlayerS.transform.position.x);
                break;
            case Explore_Movement.PlayerRotts.Right270:
                HolderTrackerM(MinZ, MaxZ, PlayerS.transform.position.z);
                break;
        }
    }

    void HolderTrackerM(float Min, float Max, float PlayerAxis)
    {
        Holder = Mathf.InverseLerp(Min, Max, PlayerAxis);
    }





    void KeepPlayerAtPos()
    {
        Vector3 curPos1 = PlayerS.transform.position;//+id_ar_DR


        // Normal0 and Back180 clamp x to the limits and snap z to MiddleZ; the other two facings
        // clamp z and snap x to MiddleX, so the player can only move along one line through the
        // centre.
        if (Explorer.CurrRott == Explore_Movement.PlayerRotts.Back180 || Explorer.CurrRott == Explore_Movement.PlayerRotts.Normal0)
        {
            if (curPos1.x < MinX)
            {//+id_ar_DR
                curPos1 = new Vector3(MinX, curPos1.y, curPos1.z);//+id_ar_DR
            }
            else if (curPos1.x > MaxX)
            {//+id_ar_DR
                curPos1 = new Vector3(MaxX, curPos1.y, curPos1.z);//+id_ar_DR
            }

            curPos1 = new Vector3(curPos1.x, curPos1.y, MiddleZ);//+id_ar_DR
        }
        else
        {
            if (curPos1.z < MinZ)
            {//+id_ar_DR
                curPos1 = new Vector3(curPos1.x, curPos1.y, MinZ);//+id_ar_DR
            }
            else if (curPos1.z > MaxZ)
            {//+id_ar_DR
                curPos1 = new Vector3(curPos1.x, curPos1.y, MaxZ);//+id_ar_DR
            }

            curPos1 = new Vector3(MiddleX, curPos1.y, curPos1.z);//+id_ar_DR
        }
        PlayerS.transform.position = curPos1;//+id_ar_DR
    }

    /// <summary>
    /// Clamps x and z each to their own limits and leaves y alone.
    /// </summary>
    void KeepPlayerInBorders()
    {
        Vector3 curPos1 = PlayerS.transform.position;//+id_ar_DR


        if (curPos1.x < MinX)
        {//+id_ar_DR
            curPos1 = new Vector3(MinX, curPos1.y, curPos1.z);//+id_ar_DR
        }
        else if (curPos1.x > MaxX)
        {//+id_ar_DR
            curPos1 = new Vector3(MaxX, curPos1.y, curPos1.z);//+id_ar_DR
        }


        if (curPos1.z < MinZ)
        {//+id_ar_DR
            curPos1 = new Vector3(curPos1.x, curPos1.y, MinZ);//+id_ar_DR
        }
        else if (curPos1.z > MaxZ)
        {//+id_ar_DR
            curPos1 = new Vector3(curPos1.x, curPos1.y, MaxZ);//+id_ar_DR
        }


        PlayerS.transform.position = curPos1;//+id_ar_DR
    }








    //CompassMethods

    void RottControlM()
    {


        // The first call only switches Explorer into Moving3D and reads no turn input; turns are
        // taken from the next call on.
        if (!Explorer.Moving3D)
        {
            Explorer.Moving3D = true;
        }
        else
        {
            switch (Mode)
            {
                case Modes.Limited:
                    MakeRottingM();
                    break;
                case Modes.FreeMove:
                    // In FreeMove turns also need a full charge; in Limited mode the Useable state
                    // already implies it.
                    if (CurrGlitcher >= 1)
                    {
                        MakeRottingM2();
                    }

                    break;
            }
        }
    }



    void MakeRottingM()
    {
        // Two inputs per direction: the LT name or joystick button 5 turns one way, and the RT
        // name or joystick button 4 the other. Presser lets only the first of them act until a
        // release, so pressing both in one frame turns via LT.
        if (Input.GetButtonDown("LT axis") || Input.GetButtonDown("joystick button 5"))
        {//+id_ar_D
            if (!Presser)
            {
                HalfCheckerM(true);
                Presser = true;
            }
        }
        if (Input.GetButtonDown("RT axis") || Input.GetButtonDown("joystick button 4"))
        {//+id_ar_D
            if (!Presser)
            {
                HalfCheckerM(false);
                Presser = true;
            }
        }

        // Releasing any of the four inputs clears the latch, even if another one is still held.
        if (Input.GetButtonUp("LT axis") || Input.GetButtonUp("RT axis") || Input.GetButtonUp("joystick button 5") || Input.GetButtonUp("joystick button 4"))
        {//+id_ar_D
            Presser = false;
        }
    }


    void MakeRottingM2()
    {
        // Both input types run the same code. Turns need the Exploring state, but the release
        // check sits outside it, so the latch still clears while the player is busy.
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (CheckIfExploringM())
                {
                    if (Input.GetButtonDown("joystick button 5") && !Presser)
                    {//+id_ar_D
                        RottUp();
                        Presser = true;
                    }
                    if (Input.GetButtonDown("joystick button 4") && !Presser)
                    {//+id_ar_D
                        RottDown();
                        Presser = true;
                    }
                }
                if (Input.GetButtonUp("joystick button 5") || Input.GetButtonUp("joystick button 4"))
                {//+id_ar_D
                    Presser = false;
                }

                break;

            case Explore_Movement.InputType.PcController:
                if (CheckIfExploringM())
                {
                    if (Input.GetButtonDown("joystick button 5") && !Presser)
                    {//+id_ar_D
                        RottUp();
                        Presser = true;
                    }
                    if (Input.GetButtonDown("joystick button 4") && !Presser)
                    {//+id_ar_D
                        RottDown();
                        Presser = true;
                    }
                }
                if (Input.GetButtonUp("joystick button 5") || Input.GetButtonUp("joystick button 4"))
                {//+id_ar_D
                    Presser = false;
                }
                break;

        }
    }

    /// <summary>
    /// Latch that blocks a second turn until the input is released or the charge refills.
    /// </summary>
    bool Presser;



    bool CheckIfExploringM()
    {
        bool Yesner = false;
        // True only for Exploring; any other Over_State blocks turning in FreeMove.
        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
        {
            Yesner = true;
        }

        return Yesner;
    }



    void HalfCheckerM(bool boller)
    {
        Vector3 curPos1 = PlayerS.transform.position;

        // Both branches of each middle comparison call the same mover, so the result depends only
        // on boller and the facing: true turns with MoveRootUpM, and false uses MoveRootDownM2
        // from Normal0 or Back180 and MoveRootDownM from Left90 or Right270. Checked case by case,
        // each choice puts the player at the same Holder fraction on the new line as on the old
        // one.
        switch (Explorer.CurrRott)
        {
            case Explore_Movement.PlayerRotts.Normal0:
                if (boller)
                {
                    if (curPos1.x >= MiddleX)
                    {
                        MoveRootUpM();//+id_ar_D
                    }
                    else
                    {
                        MoveRootUpM();
                    }
                }
                else
                {
                    if (curPos1.x >= MiddleX)
                    {
                        MoveRootDownM2();//+id_ar_D
                    }
                    else
                    {
                        MoveRootDownM2();
                    }
                }
                break;
            case Explore_Movement.PlayerRotts.Left90:
                if (boller)
                {
                    if (curPos1.z >= MiddleZ)
                    {
                        MoveRootUpM();//+id_ar_D
                    }
                    else
                    {
                        MoveRootUpM();
                    }
                }
                else
                {
                    if (curPos1.z >= MiddleZ)
                    {
                        MoveRootDownM();//+id_ar_D
                    }
                    else
                    {
                        MoveRootDownM();
                    }
                }
                break;
            case Explore_Movement.PlayerRotts.Back180:
                if (boller)
                {
                    if (curPos1.x >= MiddleX)
                    {
                        MoveRootUpM();//+id_ar_D
                    }
                    else
                    {
                        MoveRootUpM();
                    }
                }
                else
                {
                    if (curPos1.x >= MiddleX)
                    {
                        MoveRootDownM2();//+id_ar_D
                    }
                    else
                    {
                        MoveRootDownM2();
                    }
                }
                break;
            case Explore_Movement.PlayerRotts.Right270:
                if (boller)
                {
                    if (curPos1.z >= MiddleZ)
                    {
                        MoveRootUpM();//+id_ar_D
                    }
                    else
                    {
                        MoveRootUpM();
                    }

                }
                else
                {
                    if (curPos1.z >= MiddleZ)
                    {
                        MoveRootDownM();//+id_ar_D
                    }
                    else
                    {
                        MoveRootDownM();
                    }
                }
                break;

        }
    }




    void HalfCompare(bool Presse, float poster, float center, bool Checks)
    {
        if (Checks)
        {
            if (Presse)
            {
                if (poster >= center)
                {
                    MoveRootDownM();//+id_ar_D
                }
                else
                {
                    MoveRootUpM();
                }
            }
            else
            {
                if (poster >= center)
                {
                    MoveRootDownM2();//+id_ar_D
                }
                else
                {
                    MoveRootUpM2();
                }
            }
        }
        else
        {
            if (Presse)
            {
                if (poster <= center)
                {
                    MoveRootDownM();//+id_ar_D
                }
                else
                {
                    MoveRootUpM();
                }
            }
            else
            {//+id_ar_DR
                if (poster <= center)
                {
                    MoveRootDownM2();
                }
                else
                {
                    MoveRootUpM2();
                }
            }
        }
    }



    //Movers


    void ShiftingM()
    {
        // On arrival the state drops to Unseable, so the charge has to refill before the next
        // turn.
        if (ShifterM())
        {
            CurrState = Staters.Unseable;
        }
    }


    bool ShifterM()
    {
        bool Yesser = false;
        Vector3 curPos1 = PlayerS.transform.position;//+id_ar_DR

        if (Explorer.CurrRott == Explore_Movement.PlayerRotts.Back180 || Explorer.CurrRott == Explore_Movement.PlayerRotts.Normal0)
        {//+id_ar_DR
            // Arrival means both coordinates are within 0.02 of the target, on the line fixed by
            // the facing that was already set when the slide began.
            if (curPos1.z >= MiddleZ - 0.02f && curPos1.z <= MiddleZ + 0.02f && curPos1.x >= Targetter - 0.02f && curPos1.x <= Targetter + 0.02f)//+id_ar_DR
            {
                Yesser = true;
            }
            else
            {
                // For example, with ShiftStart 10 and ShiftTime 0.5, Time.time 10.25 gives 0.5 and
                // places the player halfway. Past 10.5 the value clamps to 1 and the player sits
                // on the target, so the next frame passes the arrival check.
                float LerpValue = Mathf.InverseLerp(ShiftStart, ShiftEnd, Time.time);//+id_ar_DR
                float TempX = Mathf.Lerp(InitterX, Targetter, LerpValue);//+id_ar_DR
                float TempZ = Mathf.Lerp(InitterZ, MiddleZ, LerpValue);//+id_ar_DR
                curPos1 = new Vector3(TempX, curPos1.y, TempZ);//+id_ar_DR
            }
        }
        else
        {
            if (curPos1.x >= MiddleX - 0.02f && curPos1.x <= MiddleX + 0.02f && curPos1.z >= Targetter - 0.02f && curPos1.z <= Targetter + 0.02f)
            {//+id_ar_DR
                Yesser = true;
            }
            else
            {
                float LerpValue = Mathf.InverseLerp(ShiftStart, ShiftEnd, Time.time);//+id_ar_DR
                float TempX = Mathf.Lerp(InitterX, MiddleX, LerpValue);//+id_ar_DR
                float TempZ = Mathf.Lerp(InitterZ, Targetter, LerpValue);//+id_ar_DR
                curPos1 = new Vector3(TempX, curPos1.y, TempZ);//+id_ar_DR
            }
        }
        PlayerS.transform.position = curPos1;//+id_ar_DR

        return Yesser;
    }


    /// <summary>
    /// FreeMove turn: steps the facing Normal0, Left90, Back180, Right270 and back to Normal0
    /// without moving the player.
    /// </summary>
    public void RottUp()
    {//+id_ar_DR
        // Zeroing the charge blocks the next FreeMove turn until GlitchChargerM refills it.
        CurrGlitcher = 0;

        switch (Explorer.CurrRott)
        {
            case Explore_Movement.PlayerRotts.Normal0:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Left90;
                break;
            case Explore_Movement.PlayerRotts.Left90:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Back180;
                break;
            case Explore_Movement.PlayerRotts.Back180:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Right270;
                break;
            case Explore_Movement.PlayerRotts.Right270:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;
                break;
        }

        CheckVisualManagerState();

        Trackingtong.PlayOneShotOnSecondary(TurningSounds);//+id_ar_id_fx
    }//+id_ar_DR


    /// <summary>
    /// Steps the facing in the opposite order from RottUp, again without moving the player.
    /// </summary>
    public void RottDown()
    {//+id_ar_DR
        CurrGlitcher = 0;

        switch (Explorer.CurrRott)
        {
            case Explore_Movement.PlayerRotts.Normal0:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Right270;
                break;
            case Explore_Movement.PlayerRotts.Right270:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Back180;
                break;
            case Explore_Movement.PlayerRotts.Back180://+id_ar_DR
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Left90;
                break;
            case Explore_Movement.PlayerRotts.Left90:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;
                break;
        }

        CheckVisualManagerState();

        Trackingtong.PlayOneShotOnSecondary(TurningSounds);//+id_ar_id_fx
    }


    /// <summary>
    /// Limited-mode turn in the RottUp order. It records the start position, sets the slide target
    /// from Holder and switches to Shifting. In every facing the target keeps Holder unchanged:
    /// Normal0 with Holder 0.25, MinZ 0 and MaxZ 20 gives a z target of 15, which Left90 reads back
    /// as 0.25.
    /// </summary>
    public void MoveRootUpM()
    {//+id_ar_DR
        Vector3 curPos1 = PlayerS.transform.position;//+id_ar_DR

        InitterX = curPos1.x;//+id_ar_DR
        InitterZ = curPos1.z;//+id_ar_DR

        switch (Explorer.CurrRott)
        {
            case Explore_Movement.PlayerRotts.Normal0:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Left90;
                Targetter = Mathf.Lerp(MaxZ, MinZ, Holder);
                break;
            case Explore_Movement.PlayerRotts.Left90:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Back180;
                Targetter = Mathf.Lerp(MaxX, MinX, Holder);
                break;
            case Explore_Movement.PlayerRotts.Back180:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Right270;
                Targetter = Mathf.Lerp(MinZ, MaxZ, Holder);
                break;
            case Explore_Movement.PlayerRotts.Right270:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;
                Targetter = Mathf.Lerp(MinX, MaxX, Holder);
                break;
        }

        // The timestamps must be set before the Shifting state takes effect, because ShifterM
        // reads them on the next frame.
        ShiftStart = Time.time;//+id_ar_DR
        ShiftEnd = ShiftStart + ShiftTime;//+id_ar_DR

        CurrState = Staters.Shifting;//+id_ar_DR
        CurrGlitcher = 0;

        CheckVisualManagerState();

        Trackingtong.PlayOneShotOnSecondary(TurningSounds);//+id_ar_id_fx
    }




    /// <summary>
    /// Same turn order as MoveRootUpM with mirrored targets: Normal0 with Holder 0.25, MinZ 0 and
    /// MaxZ 20 gives a z target of 5, which Left90 reads as 0.75.
    /// </summary>
    public void MoveRootUpM2()
    {//+id_ar_DR
        Vector3 curPos1 = PlayerS.transform.position;//+id_ar_DR

        InitterX = curPos1.x;//+id_ar_DR
        InitterZ = curPos1.z;//+id_ar_DR

        switch (Explorer.CurrRott)
        {
            case Explore_Movement.PlayerRotts.Normal0:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Left90;
                Targetter = Mathf.Lerp(MinZ, MaxZ, Holder);
                break;
            case Explore_Movement.PlayerRotts.Left90:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Back180;
                Targetter = Mathf.Lerp(MinX, MaxX, Holder);
                break;
            case Explore_Movement.PlayerRotts.Back180:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Right270;
                Targetter = Mathf.Lerp(MaxZ, MinZ, Holder);
                break;
            case Explore_Movement.PlayerRotts.Right270:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;
                Targetter = Mathf.Lerp(MaxX, MinX, Holder);
                break;
        }

        ShiftStart = Time.time;//+id_ar_DR
        ShiftEnd = ShiftStart + ShiftTime;//+id_ar_DR

        CurrState = Staters.Shifting;//+id_ar_DR
        CurrGlitcher = 0;

        CheckVisualManagerState();

        Trackingtong.PlayOneShotOnSecondary(TurningSounds);//+id_ar_id_fx
    }


    /// <summary>
    /// Limited-mode turn in the RottDown order. From Left90 and Right270 the target keeps Holder;
    /// from Normal0 and Back180 it mirrors it, for example Holder 0.25 in Normal0 with MinZ 0 and
    /// MaxZ 20 gives z 15, which Right270 reads as 0.75.
    /// </summary>
    public void MoveRootDownM()
    {//+id_ar_DR

        Vector3 curPos1 = PlayerS.transform.position;//+id_ar_DR

        InitterX = curPos1.x;//+id_ar_DR
        InitterZ = curPos1.z;//+id_ar_DR

        switch (Explorer.CurrRott)
        {
            case Explore_Movement.PlayerRotts.Normal0:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Right270;
                Targetter = Mathf.Lerp(MaxZ, MinZ, Holder);
                break;
            case Explore_Movement.PlayerRotts.Right270:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Back180;
                Targetter = Mathf.Lerp(MaxX, MinX, Holder);
                break;
            case Explore_Movement.PlayerRotts.Back180://+id_ar_DR
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Left90;
                Targetter = Mathf.Lerp(MinZ, MaxZ, Holder);
                break;
            case Explore_Movement.PlayerRotts.Left90:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;
                Targetter = Mathf.Lerp(MinX, MaxX, Holder);
                break;
        }
        ShiftStart = Time.time;//+id_ar_DR
        ShiftEnd = ShiftStart + ShiftTime;//+id_ar_DR

        CurrState = Staters.Shifting;//+id_ar_DR
        CurrGlitcher = 0;


        CheckVisualManagerState();

        Trackingtong.PlayOneShotOnSecondary(TurningSounds);//+id_ar_id_fx
    }


    /// <summary>
    /// Same turn order as MoveRootDownM with swapped targets. From Normal0 and Back180 it keeps
    /// Holder (0.25 in Normal0 gives z 5, read by Right270 as 0.25); from Left90 and Right270 it
    /// mirrors it.
    /// </summary>
    public void MoveRootDownM2()
    {//+id_ar_DR
        Vector3 curPos1 = PlayerS.transform.position;//+id_ar_DR

        InitterX = curPos1.x;//+id_ar_DR
        InitterZ = curPos1.z;//+id_ar_DR

        switch (Explorer.CurrRott)
        {
            case Explore_Movement.PlayerRotts.Normal0:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Right270;
                Targetter = Mathf.Lerp(MinZ, MaxZ, Holder);
                break;
            case Explore_Movement.PlayerRotts.Right270:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Back180;
                Targetter = Mathf.Lerp(MinX, MaxX, Holder);
                break;
            case Explore_Movement.PlayerRotts.Back180://+id_ar_DR
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Left90;
                Targetter = Mathf.Lerp(MaxZ, MinZ, Holder);
                break;
            case Explore_Movement.PlayerRotts.Left90:
                Explorer.CurrRott = Explore_Movement.PlayerRotts.Normal0;
                Targetter = Mathf.Lerp(MaxX, MinX, Holder);
                break;
        }
        ShiftStart = Time.time;//+id_ar_DR
        ShiftEnd = ShiftStart + ShiftTime;//+id_ar_DR

        CurrState = Staters.Shifting;//+id_ar_DR
        CurrGlitcher = 0;


        CheckVisualManagerState();

        Trackingtong.PlayOneShotOnSecondary(TurningSounds);//+id_ar_id_fx
    }

    /// <summary>
    /// Acts only when this object has a GlitchGuiScr whose visual state is Faded at the moment of a
    /// turn; otherwise the turn changes nothing here.
    /// </summary>
    void CheckVisualManagerState()
    {
        if (GetComponent<GlitchGuiScr>() && GetComponent<GlitchGuiScr>().VisualState == GlitchGuiScr.VisualStates.Faded)
        {
            if (FirstTurnDialogger != null)
            {
                // The player is put into Interacting before the dialog starts, which also stops
                // CheckIfExploringM from allowing FreeMove turns.
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                FirstTurnDialogger.GetComponent<DialogScript>().enabled = true;
            }

            // Moving the state away from Faded means later turns skip this block until
            // GlitchGuiScr returns to Faded.
            GetComponent<GlitchGuiScr>().VisualState = GlitchGuiScr.VisualStates.FadingIn;
        }

    }

}
