/*
 * Moves a lava object between a list of preset heights when switches are pressed, adding a delay,
 * camera shake, looping sound and platform state changes. Press methods called by switch scripts
 * record a step or target level, set a deadline and set Counting. Update, while Idle, waits for
 * that deadline; an EndCount method then updates CurrSalsaLevel, the switch visuals and
 * TargetLevel, and sets the state to Ascending or Descending. In a moving state the lava is
 * translated each frame until it reaches TargetLevel, after which platforms return to Floating,
 * the loop sound stops and the state goes back to Idle. The player object is looked up lazily, and
 * its Explore_Movement is cached before any switch setup runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LocalLavaManager : MonoBehaviour
{
    /// <summary>
    /// True from an accepted press until its countdown ends; while it is set, every press method
    /// returns without doing anything.
    /// </summary>
    public bool Counting;
    /// <summary>
    /// Time.time value after which the pending countdown ends; set to the press time plus Vals[0].
    /// </summary>
    private float MaxTimeHolder;

    public GameObject LavaObject;

    /// <summary>
    /// Index into SalsaLevels; the switch logic treats 0 as the lowest level and SalsaLevels.Count
    /// - 1 as the highest.
    /// </summary>
    public int CurrSalsaLevel;

    /// <summary>
    /// Each entry's ParamValue is the world y the lava moves to when that level is selected.
    /// </summary>
    public List<FloatsBuilder> SalsaLevels = new List<FloatsBuilder>();

    /// <summary>
    /// World y the lava moves toward; copied from SalsaLevels[CurrSalsaLevel] when a countdown
    /// ends.
    /// </summary>
    private float TargetLevel;

    /// <summary>
    /// Each object needs a LavaPlatBeahaviour; its state is switched to Moving when the lava starts
    /// and to Floating when it stops.
    /// </summary>
    public GameObject[] Platforms;

    public List<FloatsBuilder> Vals = new List<FloatsBuilder>();
    //0 Time, 1 Speed, 2 ShakeForce, 3 ShakeTime

    public List<AudioClipsBuilder> SoundClips = new List<AudioClipsBuilder>();
    //0 Switch press, 1 Ascend, 2 Loop

    private float PlayerPressY;

    public GameObject DownerSwitch;
    private tk2dSprite DownerSwitchSpritter;
    /// <summary>
    /// Filled in Start from the first and second BoxCollider on each switch object; the big one is
    /// enabled while the switch can be pressed and the small one while it shows as pressed.
    /// </summary>
    BoxCollider DownerSwitchBigColl;
    BoxCollider DownerSwitchSmallColl;

    public GameObject UpperSwitch;
    private tk2dSprite UpperSwitchSpritter;
    BoxCollider UpperSwitchBigColl;
    BoxCollider UpperSwitchSmallColl;

    public AnimationCurve ShakeCurve;
    private GameObject PlayerS;
    private Explore_Movement Explorer;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public SalsaStates CurrSalsaState;
    // 0 Idle, 1 Down, 2 Up
    public enum SalsaStates
    {
        Idle,
        Descending,
        Ascending
    }

    public PressModes PressMode;
    // 0 Pressmode 1, 1 Pressmode 2
    public enum PressModes
    {
        PressMode1,
        PressMode2
    }

    /// <summary>
    /// When true, shake and loop sound depend on the player being inside a box centred on the lava,
    /// extending DisterX sideways and DisterY vertically on each side; when false they play
    /// wherever the player is.
    /// </summary>
    public bool CheckDister;
    public float DisterX;
    public float DisterY;
    /// <summary>
    /// Holds the press's Sound flag so the press clip can play again when the countdown ends.
    /// </summary>
    private bool SoundedPressed;
    /// <summary>
    /// Set when the in-box check starts the loop sound, so the loop can still be stopped after the
    /// player has left the box.
    /// </summary>
    private bool Sounding;
    /// <summary>
    /// In PressMode1 this is a step added to CurrSalsaLevel (-1 or 1); in PressMode2 it is the
    /// absolute level to set.
    /// </summary>
    private int Moddert;
    /// <summary>
    /// Direction flag read by the teleport check when a countdown ends; every press method sets it
    /// to false.
    /// </summary>
    private bool Downt;
    /// <summary>
    /// Holds the press's TransportPlayer flag, which is read when the countdown ends.
    /// </summary>
    private bool Transportert;

    private void Start()
    {
        Sounding = false;
        Counting = false;
        // GetComponents replaces this array, so the order of the BoxColliders on each switch
        // decides which one counts as big (first) and which as small (second); each switch needs
        // at least two.
        BoxCollider[] Cols = new BoxCollider[2];
        Cols = DownerSwitch.GetComponents<BoxCollider>();
        DownerSwitchBigColl = Cols[0];
        DownerSwitchSmallColl = Cols[1];
        Cols = UpperSwitch.GetComponents<BoxCollider>();
        UpperSwitchBigColl = Cols[0];
        UpperSwitchSmallColl = Cols[1];
        DownerSwitchSpritter = DownerSwitch.GetComponent<tk2dSprite>();
        UpperSwitchSpritter = UpperSwitch.GetComponent<tk2dSprite>();
    }

    void Update()
    {
        UberM();
    }

    void UberM()
    {
        // Nothing else runs until the player is found, and the lookup is retried every frame.
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else
        {
            if (Explorer == null)
            {
                // Runs once, on the first frame the player is known, so the switch visuals match
                // the starting CurrSalsaLevel.
                SwitchesSettingM();
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }

            switch(CurrSalsaState)
            {
                case SalsaStates.Idle:
                // The countdown is only checked in the Idle state, so a press accepted while the
                // lava is moving finishes on the first Idle frame after its time has passed.
                if(Counting)
                {
                    if(Time.time > MaxTimeHolder)
                    {
                        // PressMode1 steps the level relative to the current one; PressMode2 jumps
                        // to an absolute level.
                        switch (PressMode)
                        {
                            case PressModes.PressMode1:
                                EndCount1();
                                break;
                            case PressModes.PressMode2:
                                EndCount2();
                                break;
                        }
                        
                        
                        // The press clip plays a second time here, marking the end of the delay.
                        if(SoundedPressed)
                        {
                            Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
                        }
                        Counting = false;
                    }
                }
                else
                {

                }
                    break;
                case SalsaStates.Ascending:
                    // Shake is requested on every frame of movement, not once per move.
                    LavaCamShakeCheckM();
                    LavaAscendingM();
                    break;
                case SalsaStates.Descending:
                    LavaCamShakeCheckM();
                    LavaDescendingM();
                    break;
            }
        }
    }

    void LavaCamShakeCheckM()
    {
        if(!CheckDister)
        {
            Trackingtong.ShakeTheCamM(Vals[2].ParamValue, Vals[3].ParamValue, ShakeCurve);
        }
        else
        {
            // The bounds are inclusive: with the lava at (0, 5), DisterX 10 and DisterY 4, the
            // camera shakes for a player anywhere with x in [-10, 10] and y in [1, 9].
            if(PlayerS.transform.position.x <= LavaObject.transform.position.x + DisterX)
            {
                if (PlayerS.transform.position.x >= LavaObject.transform.position.x - DisterX)
                {
                    if(PlayerS.transform.position.y <= LavaObject.transform.position.y + DisterY)
                    {
                        if (PlayerS.transform.position.y >= LavaObject.transform.position.y - DisterY)
                        {
                            Trackingtong.ShakeTheCamM(Vals[2].ParamValue, Vals[3].ParamValue, ShakeCurve);
                        }
                    }
                }
            }
        }
    }

    void LavaDescendingM()
    {
        SalsaMovingM(Vector3.down);
        // The lava is not snapped to TargetLevel, so it can stop up to one frame's step past it.
        if (LavaObject.transform.position.y <= TargetLevel)
        {
            PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Floating);
            CheckIfStopSoundM();
            CurrSalsaState = SalsaStates.Idle;
        }
    }

    void LavaAscendingM()
    {
        SalsaMovingM(Vector3.up);
        if(LavaObject.transform.position.y >= TargetLevel)
        {
            PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Floating);
            CheckIfStopSoundM();
            CurrSalsaState = SalsaStates.Idle;
        }
    }

    void SalsaMovingM(Vector3 Direction)
    {
        // Translate moves in local space, and Vals[1] is in units per second; a value of 2 at 60
        // frames per second moves about 0.033 per frame.
        LavaObject.transform.Translate(Vals[1].ParamValue * Direction * Time.deltaTime);
    }

    /// <summary>
    /// Sets both switch sprites and colliders from CurrSalsaLevel. At the bottom level the down
    /// switch shows as pressed and cannot be pressed; at the top level the up switch does the same;
    /// in between both are armed. With an empty SalsaLevels, level 0 takes the bottom branch.
    /// </summary>
    void SwitchesSettingM()
    {
        if(CurrSalsaLevel <= 0)
        {
            DownerSwitchSpritter.SetSprite("Local lava switch 2");
            DownerSwitchBigColl.enabled = false;
            DownerSwitchSmallColl.enabled = true;
            UpperSwitchSpritter.SetSprite("Local lava switch 1");
            UpperSwitchBigColl.enabled = true;
            UpperSwitchSmallColl.enabled = false;
        }
        else if (CurrSalsaLevel >= SalsaLevels.Count -1)
        {
            DownerSwitchSpritter.SetSprite("Local lava switch 1");
            DownerSwitchBigColl.enabled = true;
            DownerSwitchSmallColl.enabled = false;
            UpperSwitchSpritter.SetSprite("Local lava switch 2");
            UpperSwitchBigColl.enabled = false;
            UpperSwitchSmallColl.enabled = true;
        }
        else
        {
            DownerSwitchSpritter.SetSprite("Local lava switch 1");
            DownerSwitchBigColl.enabled = true;
            DownerSwitchSmallColl.enabled = false;
            UpperSwitchSpritter.SetSprite("Local lava switch 1");
            UpperSwitchBigColl.enabled = true;
            UpperSwitchSmallColl.enabled = false;
        }
    }

    #region DownSwitchPress
    /// <summary>
    /// Relative press that moves one step down. Heigh is the player's y at the press, and it is
    /// restored when the countdown ends if TransportPlayer is set.
    /// </summary>
    public void DownSwitchPressM(float Heigh, bool TransportPlayer, bool Sound)
    {
        if (!Counting)
        {
            PlayerPressY = Heigh;
            if (TransportPlayer)
            {
                // The player stays in Interacting until EndCount1 sets Exploring again.
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            }

            if (DownerSwitchSpritter != null)
            {
                DownerSwitchSpritter.SetSprite("Local lava switch 2");
            }

            SoundedPressed = Sound;
            if (SoundedPressed)
            {
                Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
            }
            if (DownerSwitchBigColl != null)
            {
                DownerSwitchBigColl.enabled = false;
                DownerSwitchSmallColl.enabled = true;
            }
            Moddert = -1;
            Downt = false;
            Transportert = TransportPlayer;
            // With Vals[0] at 1.5 and a press at Time.time 10, the lava starts moving on the first
            // Idle frame after 11.5.
            MaxTimeHolder = Time.time + Vals[0].ParamValue;

            // The loop sound starts at press time, before the lava moves.
            CheckIfPlaySoundM();
            PressMode = PressModes.PressMode1;
            Counting = true;
        }
    }
    #endregion

    /// <summary>
    /// Starts the looping clip SoundClips[2], either unconditionally or, with CheckDister, only
    /// when the player is in the box; only the box path records Sounding.
    /// </summary>
    void CheckIfPlaySoundM()
    {
        if (!CheckDister)
        {
           Trackingtong.PlayLoopedInSecondary(SoundClips[2].Clip);
        }
        else
        {
            if (PlayerS.transform.position.x <= LavaObject.transform.position.x + DisterX)
            {
                if (PlayerS.transform.position.x >= LavaObject.transform.position.x - DisterX)
                {
                    if (PlayerS.transform.position.y <= LavaObject.transform.position.y + DisterY)
                    {
                        if (PlayerS.transform.position.y >= LavaObject.transform.position.y - DisterY)
                        {
                            Trackingtong.PlayLoopedInSecondary(SoundClips[2].Clip);
                            Sounding = true;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// With CheckDister, the loop is stopped if the player is in the box, or if Sounding shows the
    /// loop was started, which covers a player who has walked away since it began.
    /// </summary>
    void CheckIfStopSoundM()
    {
        if (!CheckDister)
        {
            Trackingtong.StopLoopedInSecondary();
        }
        else
        {
            if (PlayerS.transform.position.x <= LavaObject.transform.position.x + DisterX
                && PlayerS.transform.position.x >= LavaObject.transform.position.x - DisterX
                && PlayerS.transform.position.y <= LavaObject.transform.position.y + DisterY
                && PlayerS.transform.position.y >= LavaObject.transform.position.y - DisterY)
            {
                Trackingtong.StopLoopedInSecondary();
                Sounding = false;
            }
            else if(Sounding)
            {
                Trackingtong.StopLoopedInSecondary();
                Sounding = false;
            }
        }
    }

    #region UpSwitchPress
    /// <summary>
    /// Mirror of DownSwitchPressM: it stores a step of +1 and changes the up switch's sprite and
    /// colliders.
    /// </summary>
    public void UpSwitchPressM(float Heigh, bool TransportPlayer, bool Sound)
    {
        if (!Counting)
        {
            PlayerPressY = Heigh;
            if (TransportPlayer)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            }

            if (UpperSwitchSpritter != null)
            {
                UpperSwitchSpritter.SetSprite("Local lava switch 2");
            }

            SoundedPressed = Sound;
            if (SoundedPressed)
            {
                Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
            }
            UpperSwitchBigColl.enabled = false;
            UpperSwitchSmallColl.enabled = true;
            Moddert = 1;
            Downt = false;
            Transportert = TransportPlayer;
            MaxTimeHolder = Time.time + Vals[0].ParamValue;

            CheckIfPlaySoundM();
            PressMode = PressModes.PressMode1;
            Counting = true;
        }
    }
    #endregion

    #region DownSwitchPress2
    /// <summary>
    /// Absolute-level press: MakeLevel is the index to jump to, and EndCount2 chooses the direction
    /// by comparing it with the current level.
    /// </summary>
    public void DownSwitchPressM2(float Heigh, bool TransportPlayer, int MakeLevel, bool Sound)
    {
        if (!Counting)
        {
            PlayerPressY = Heigh;
            if (TransportPlayer)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            }

            if (DownerSwitchSpritter != null)
            {
                DownerSwitchSpritter.SetSprite("Local lava switch 2");
            }

            SoundedPressed = Sound;
            if (SoundedPressed)
            {
                Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
            }
            DownerSwitchBigColl.enabled = false;
            DownerSwitchSmallColl.enabled = true;
            Moddert = MakeLevel;
            Downt = false;
            Transportert = TransportPlayer;
            MaxTimeHolder = Time.time + Vals[0].ParamValue;

            CheckIfPlaySoundM();
            PressMode = PressModes.PressMode2;
            Counting = true;
        }
    }
    #endregion

    #region UpSwitchPress2
    /// <summary>
    /// Same as DownSwitchPressM2 except that it changes the up switch's sprite and colliders; the
    /// level jump does not depend on which of the two is called.
    /// </summary>
    public void UpSwitchPressM2(float Heigh, bool TransportPlayer, int MakeLevel, bool Sound)
    {
        if (!Counting)
        {
            PlayerPressY = Heigh;
            if (TransportPlayer)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            }

            if (UpperSwitchSpritter != null)
            {
                UpperSwitchSpritter.SetSprite("Local lava switch 2");
            }

            SoundedPressed = Sound;
            if (SoundedPressed)
            {
                Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
            }
            UpperSwitchBigColl.enabled = false;
            UpperSwitchSmallColl.enabled = true;
            Moddert = MakeLevel;
            Downt = false;
            Transportert = TransportPlayer;
            MaxTimeHolder = Time.time + Vals[0].ParamValue;

            CheckIfPlaySoundM();
            PressMode = PressModes.PressMode2;
            Counting = true;
        }
    }
    #endregion

    /// <summary>
    /// Coroutine form of EndCount1: it waits Vals[0] seconds itself and takes the step, direction
    /// and transport flags as arguments instead of reading fields.
    /// </summary>
    IEnumerator SetterWaiterR(int Modder, bool Down, bool Transporter)
    {
        yield return new WaitForSeconds(Vals[0].ParamValue);
        CurrSalsaLevel += Modder;
        SwitchesSettingM();
        if(Transporter)
        {
            if (Down && CurrSalsaLevel > 0)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
            }
            else if (!Down && CurrSalsaLevel < SalsaLevels.Count - 1)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
            }
        }
        TargetLevel = SalsaLevels[CurrSalsaLevel].ParamValue;
        LavaSetterM(Modder);

        if(Transporter)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        }
    }

    /// <summary>
    /// Applies a relative press. For example, level 1 with Moddert -1 becomes level 0, TargetLevel
    /// becomes SalsaLevels[0].ParamValue and the lava descends. The index is not clamped, so the
    /// step must keep it inside SalsaLevels or the list lookup throws.
    /// </summary>
    void EndCount1()
    {
        CurrSalsaLevel += Moddert;
        SwitchesSettingM();
        // Because Downt is false, the player is moved back to the press height only when the new
        // level is below the top index.
        if (Transportert)
        {
            if (Downt && CurrSalsaLevel > 0)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
            }
            else if (!Downt && CurrSalsaLevel < SalsaLevels.Count - 1)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
            }
        }
        TargetLevel = SalsaLevels[CurrSalsaLevel].ParamValue;
        LavaSetterM(Moddert);

        // Player control is handed back as soon as the lava starts moving, not when it stops.
        if (Transportert)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        }
    }

    /// <summary>
    /// Applies an absolute press; the old level is kept so the direction can be chosen.
    /// </summary>
    void EndCount2()
    {
        int temper = CurrSalsaLevel;
        CurrSalsaLevel = Moddert;
        SwitchesSettingM();
        if (Transportert)
        {
            if (Downt && CurrSalsaLevel > 0)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
            }
            else if (!Downt && CurrSalsaLevel < SalsaLevels.Count - 1)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
            }
        }
        TargetLevel = SalsaLevels[CurrSalsaLevel].ParamValue;

        // Equal levels count as upward: with an old level of 2 and a target of 2, the state
        // becomes Ascending and returns to Idle on the first frame the lava is at or above the
        // target.
        if (temper > CurrSalsaLevel)
        {
            LavaSetterM(-1);
        }
        else
        {
            LavaSetterM(1);
        }


        if (Transportert)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        }
    }
    /// <summary>
    /// Coroutine form of EndCount2: it waits Vals[0] seconds, then takes the target level,
    /// direction flag and transport flag as arguments.
    /// </summary>
    IEnumerator SetterWaiterR2(int Modder, bool Down, bool Transporter)
    {
        yield return new WaitForSeconds(Vals[0].ParamValue);
        int temper = CurrSalsaLevel;
        CurrSalsaLevel = Modder;
        SwitchesSettingM();
        if (Transporter)
        {
            if (Down && CurrSalsaLevel > 0)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
            }
            else if (!Down && CurrSalsaLevel < SalsaLevels.Count - 1)
            {
                PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
            }
        }
        TargetLevel = SalsaLevels[CurrSalsaLevel].ParamValue;

        if(temper > CurrSalsaLevel)
        {
            LavaSetterM(-1);
        }
        else
        {
            LavaSetterM(1);
        }


        if (Transporter)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        }
    }

    /// <summary>
    /// Zero or a positive value means up and a negative value means down; the platforms are set to
    /// Moving at the same time.
    /// </summary>
    void LavaSetterM(int Val)
    {
        if (Val >= 0)
        {
            CurrSalsaState = SalsaStates.Ascending;
        }
        else
        {
            CurrSalsaState = SalsaStates.Descending;
        }
        PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Moving);
    }

    /// <summary>
    /// Chooses the direction and platform state the same way LavaSetterM does.
    /// </summary>
    void LavaSetterM2(int Val)
    {
        if (Val >= 0)
        {
            CurrSalsaState = SalsaStates.Ascending;
        }
        else
        {
            CurrSalsaState = SalsaStates.Descending;
        }
        PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Moving);
    }

    /// <summary>
    /// Looks up each platform's LavaPlatBeahaviour on every call instead of caching it.
    /// </summary>
    void PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates ToState)
    {
        if (Platforms.Length > 0)
        {
            foreach (GameObject plat in Platforms)
            {
                LavaPlatBeahaviour PlatBev = plat.GetComponent<LavaPlatBeahaviour>();
                // Grounded platforms keep their state and are never switched to Moving or
                // Floating.
                if (PlatBev.CurrState != LavaPlatBeahaviour.LavaPlatStates.Grounded)
                {
                    PlatBev.CurrState = ToState;
                }
            }
        }
    }
}
