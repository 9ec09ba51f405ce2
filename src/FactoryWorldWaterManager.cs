/*
 * Moves a fluid object between set heights listed in FluidLevels, driven by up and down switch
 * objects. On Start it restores the current level from PlayerPrefs flags, one key per level. It
 * also splits each switch's two BoxColliders into a big array and a small array and gathers the
 * switches' tk2dSprites. A press first shows the switch as pressed and plays sounds. After a delay
 * a coroutine changes CurrFluidLevel, refreshes the switches, may set the player's height, saves
 * the level and starts ascending or descending. Update then moves the fluid each frame and shakes
 * the camera until the target height is passed, then returns to Idle. It also clears the player's
 * water flags once the player is above the fluid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FactoryWorldWaterManager : MonoBehaviour 
{
    //Levele manah
    public string TBurScene;
    /// <summary>
    /// One PlayerPrefs key per level, at the same index as FluidLevels; a value of 1 marks the
    /// active level.
    /// </summary>
    public List<StringsBuilder> FluidLevelsPref = new List<StringsBuilder>();
    public GameObject FluidObject;
    /// <summary>
    /// Fluid y height for each level index.
    /// </summary>
    public List<FloatsBuilder> FluidLevels = new List<FloatsBuilder>();
    /// <summary>
    /// Index into FluidLevels of the current level.
    /// </summary>
    public int CurrFluidLevel;
    /// <summary>
    /// Y height the moving fluid stops at.
    /// </summary>
    private float TargetLevel;
    /// <summary>
    /// Height the player is put at after a transporting press.
    /// </summary>
    private float PlayerPressY;

    //Switch Mannahs
    public string UseableSprite;
    public string PressedSprite;
    //Downers
    public GameObject[] DownerSwitches;
    /// <summary>
    /// The sprite and collider arrays run parallel to DownerSwitches: index a of each belongs to
    /// the same switch.
    /// </summary>
    private tk2dSprite[] DownerSwitchSpritters;
    private BoxCollider[] DownerSwitchBigColls;
    private BoxCollider[] DownerSwitchSmallColls;
    //Uppers
    public GameObject[] UpperSwitches;
    private tk2dSprite[] UpperSwitchSpritters;
    private BoxCollider[] UpperSwitchBigColls;
    private BoxCollider[] UpperSwitchSmallColls;

    //Vals
    public List<FloatsBuilder> Vals = new List<FloatsBuilder>();
    //Waiter
    //Sounds At First Canal
    public List<AudioClipsBuilder> SoundClips = new List<AudioClipsBuilder>();
    //Eartquake
    public AnimationCurve ShakeCurve;

    //Player Stuff
    private GameObject PlayerS;
    private Explore_Movement Explorer;

    //States
    public enum SalsaStates
    {
        Idle,
        Descending,
        Ascending
    }
    public SalsaStates CurrFluidState;

    //Disters
    public bool CheckDister;
    public float DisterX;
    public float DisterY;

    /// <summary>
    /// False until the first SwitchesSettingM call, so that call stays silent.
    /// </summary>
    private bool SoundPassed;
    private bool SoundStopped;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    // Use this for initialization
    void Start () 
    {
        SoundPassed = false;
        StartFluidLevelSetterM();
        CollsFillersM();
	}
	
	// Update is called once per frame
	void Update () 
    {
        UberM();
    }

    //Uber
    private void UberM()
    {
        if (PlayerS == null)
        {
            // The player is searched for every frame until found.
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else
        {
            if (Explorer == null)
            {
                // Runs when Explorer is still unset; since Explorer is fetched right after, this
                // normally happens once.
                SwitchesSettingM();
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            else
            {
                ExplorerSwimFailsafeM();
            }

            // The fluid state machine runs whenever the player is known, even if Explorer is still
            // null.
            switch (CurrFluidState)
            {
                case SalsaStates.Ascending:
                    LavaCamShakeCheckM();
                    LavaAscendingM();
                    if (SoundStopped)
                    {
                        SoundStopped = false;
                    }
                    break;
                case SalsaStates.Descending:
                    LavaCamShakeCheckM();
                    LavaDescendingM();
                    if (SoundStopped)
                    {
                        SoundStopped = false;
                    }
                    break;
                case SalsaStates.Idle:
                    if (!SoundStopped)
                    {
                        SoundStopped = true;
                    }
                    break;
            }
        }
    }

    //Additional Methods
    private void ExplorerSwimFailsafeM()
    {
        // The player's bottom must be more than 0.1 above the fluid's top before its water flags
        // are cleared.
        if (PlayerS.GetComponent<Collider>().bounds.min.y > (FluidObject.GetComponent<Collider>().bounds.max.y + 0.1f))
        {
            if (Explorer.InWater == true)
            {
                Explorer.WaterBottom = false;
                Explorer.ChuteRelease = false;
                Explorer.DoGroundChecks = true;
                Explorer.InRapidWater = false;
                Explorer.InWater = false;
            }
        }
    }

    //Fluid Manniks
    private void LavaCamShakeCheckM()
    {
        if (!CheckDister)
        {
            Trackingtong.ShakeTheCamM(Vals[2].ParamValue, Vals[3].ParamValue, ShakeCurve);
        }
        else
        {
        }
    }
    private void LavaDescendingM()
    {
        SalsaMovingM(Vector3.down);
        // Stops on the first frame at or past the target; the fluid is not snapped, so it may
        // overshoot by one frame's step.
        if (FluidObject.transform.position.y <= TargetLevel)
        {
            Trackingtong.StopLoopedInSecondary();
            PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Floating);
            CurrFluidState = SalsaStates.Idle;
        }
    }
    private void LavaAscendingM()
    {
        SalsaMovingM(Vector3.up);
        if (FluidObject.transform.position.y >= TargetLevel)
        {
            Trackingtong.StopLoopedInSecondary();
            PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Floating);
            CurrFluidState = SalsaStates.Idle;
        }
    }
    private void SalsaMovingM(Vector3 Direction)
    {
        // Translate works in local space by default. At speed 2 and deltaTime 0.02 the fluid moves
        // 0.04 per frame.
        FluidObject.transform.Translate(Vals[1].ParamValue * Direction * Time.deltaTime);
    }

    //Switches Manaxx
    private void SwitchesSettingM()
    {
        //Only PlaySound If Not First Time
        if (SoundPassed)
        {
            Trackingtong.PlayOneShotOnSecondary(SoundClips[1].Clip);
        }
        else
        {
            SoundPassed = true;
        }
        //SettingBelow
        if (CurrFluidLevel <= 0)
        {
            SetSpriteInSpriters(DownerSwitchSpritters, PressedSprite);
            CollidersAblerAndDisabler(DownerSwitchSmallColls, DownerSwitchBigColls);
            SetSpriteInSpriters(UpperSwitchSpritters, UseableSprite);
            CollidersAblerAndDisabler(UpperSwitchBigColls, UpperSwitchSmallColls);
        }
        else if (CurrFluidLevel >= FluidLevels.Count - 1)
        {
            SetSpriteInSpriters(DownerSwitchSpritters, UseableSprite);
            CollidersAblerAndDisabler(DownerSwitchBigColls, DownerSwitchSmallColls);
            SetSpriteInSpriters(UpperSwitchSpritters, PressedSprite);
            CollidersAblerAndDisabler(UpperSwitchSmallColls, UpperSwitchBigColls);
        }
        else
        {
            SetSpriteInSpriters(DownerSwitchSpritters, UseableSprite);
            CollidersAblerAndDisabler(DownerSwitchBigColls, DownerSwitchSmallColls);
            SetSpriteInSpriters(UpperSwitchSpritters, UseableSprite);
            CollidersAblerAndDisabler(UpperSwitchBigColls, UpperSwitchSmallColls);
        }
    }
    /// <summary>
    /// ToEnable[a] and ToDisable[a] are the two colliders of the same switch. An Upper switch of
    /// type TargetLevel whose level has been reached keeps its first collider off and its second
    /// on, whatever was requested. Since the first collider is the big one in CollsFillersM, it
    /// stays pressed.
    /// </summary>
    private void CollidersAblerAndDisabler(BoxCollider[] ToEnable, BoxCollider[] ToDisable)
    {
        for (int a = 0; a < ToEnable.Length; a += 1)
        {
            if (ToEnable[a].GetComponent<FactoryFluidSwitchScr>())
            {
                if (ToEnable[a].GetComponent<FactoryFluidSwitchScr>().PressType == FactoryFluidSwitchScr.PressesType.TargetLevel)
                {
                    if (ToEnable[a].GetComponent<FactoryFluidSwitchScr>().Direction == FactoryFluidSwitchScr.Directions.Upper)
                    {
                        if (CurrFluidLevel >= ToEnable[a].GetComponent<FactoryFluidSwitchScr>().TargetLevel)
                        {
                            BoxCollider[] TempColls = ToEnable[a].gameObject.GetComponents<BoxCollider>();
                            TempColls[0].enabled = false;
                            TempColls[1].enabled = true;
                        }
                        else
                        {
                            ToEnable[a].enabled = true;
                            ToDisable[a].enabled = false;
                        }
                    }
                    else
                    {
                        ToEnable[a].enabled = true;
                        ToDisable[a].enabled = false;
                    }
                }
                else
                {
                    ToEnable[a].enabled = true;
                    ToDisable[a].enabled = false;
                }
            }
            else
            {
                ToEnable[a].enabled = true;
                ToDisable[a].enabled = false;
            }
        }
    }
    /// <summary>
    /// Same exception as the colliders: a reached TargetLevel Upper switch keeps the pressed
    /// sprite.
    /// </summary>
    private void SetSpriteInSpriters(tk2dSprite[] Spriters, string SpriteName)
    {
        for (int a = 0; a < Spriters.Length; a += 1)
        {
            if (Spriters[a].GetComponent<FactoryFluidSwitchScr>())
            {
                if (Spriters[a].GetComponent<FactoryFluidSwitchScr>().PressType == FactoryFluidSwitchScr.PressesType.TargetLevel)
                {
                    if (Spriters[a].GetComponent<FactoryFluidSwitchScr>().Direction == FactoryFluidSwitchScr.Directions.Upper)
                    {
                        if (CurrFluidLevel >= Spriters[a].GetComponent<FactoryFluidSwitchScr>().TargetLevel)
                        {
                            Spriters[a].SetSprite(PressedSprite);
                        }
                        else
                        {
                            Spriters[a].SetSprite(SpriteName);
                        }
                    }
                    else
                    {
                        Spriters[a].SetSprite(SpriteName);
                    }
                }
                else
                {
                    Spriters[a].SetSprite(SpriteName);
                }
            }
            else
            {
                Spriters[a].SetSprite(SpriteName);
            }
        }
    }

    //Plus Settings
    public void DownSwitchPressM(float Heigh, bool TransportPlayer)
    {
        PlayerPressY = Heigh;
        if (TransportPlayer)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
        SetSpriteInSpriters(DownerSwitchSpritters, PressedSprite);
        CollidersAblerAndDisabler(DownerSwitchSmallColls, DownerSwitchBigColls);
        Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
        Trackingtong.PlayLoopedInSecondary(SoundClips[2].Clip);
        StartCoroutine(SetterWaiterR(-1, true, TransportPlayer));
    }
    public void UpSwitchPressM(float Heigh, bool TransportPlayer)
    {
        PlayerPressY = Heigh;
        if (TransportPlayer)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
        SetSpriteInSpriters(UpperSwitchSpritters, PressedSprite);
        CollidersAblerAndDisabler(UpperSwitchSmallColls, UpperSwitchBigColls);
        Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
        Trackingtong.PlayLoopedInSecondary(SoundClips[2].Clip);
        StartCoroutine(SetterWaiterR(1, false, TransportPlayer));
    }


    //OverLoads
    public void DownSwitchPressM2(float Heigh, bool TransportPlayer, int MakeLevel)
    {
        PlayerPressY = Heigh;
        if (TransportPlayer)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
        SetSpriteInSpriters(DownerSwitchSpritters, PressedSprite);
        CollidersAblerAndDisabler(DownerSwitchSmallColls, DownerSwitchBigColls);
        Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
        Trackingtong.PlayLoopedInSecondary(SoundClips[2].Clip);
        StartCoroutine(SetterWaiterR2(MakeLevel, true, TransportPlayer));
    }
    public void UpSwitchPressM2(float Heigh, bool TransportPlayer, int MakeLevel)
    {
        PlayerPressY = Heigh;
        if (TransportPlayer)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
        SetSpriteInSpriters(UpperSwitchSpritters, PressedSprite);
        CollidersAblerAndDisabler(UpperSwitchSmallColls, UpperSwitchBigColls);
        Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
        Trackingtong.PlayLoopedInSecondary(SoundClips[2].Clip);
        StartCoroutine(SetterWaiterR2(MakeLevel, false, TransportPlayer));
    }

    //Execptions
    public void DownSwitchPressM3(int ToLevel, float Heigh, bool TransportPlayer)
    {
        PlayerPressY = Heigh;
        // The argument is overwritten, so this variant never holds or moves the player.
        TransportPlayer = false;
        if (TransportPlayer)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
        SetSpriteInSpriters(DownerSwitchSpritters, PressedSprite);
        CollidersAblerAndDisabler(DownerSwitchSmallColls, DownerSwitchBigColls);
        Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
        Trackingtong.PlayLoopedInSecondary(SoundClips[2].Clip);
        StartCoroutine(SetterWaiterR3(ToLevel, true, TransportPlayer));
    }
    public void UpSwitchPressM3(int ToLevel, float Heigh, bool TransportPlayer)
    {
        PlayerPressY = Heigh;
        TransportPlayer = false;
        if (TransportPlayer)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        }
        SetSpriteInSpriters(UpperSwitchSpritters, PressedSprite);
        CollidersAblerAndDisabler(UpperSwitchSmallColls, UpperSwitchBigColls);
        Trackingtong.PlayOneShotOnSecondary(SoundClips[0].Clip);
        Trackingtong.PlayLoopedInSecondary(SoundClips[2].Clip);
        StartCoroutine(SetterWaiterR3(ToLevel, false, TransportPlayer));
    }

    //Waiter Methoded
    IEnumerator SetterWaiterR(int Modder, bool Down , bool Transporter)
    {
        // Example: 4 levels, at level 2, up pressed. The level becomes 3, which equals Count-1, so
        // the player is not moved to PlayerPressY.
        yield return new WaitForSeconds(Vals[0].ParamValue);
        CurrFluidLevel += Modder;
        SwitchesSettingM();
        if (Transporter)
        {
            if (Down)
            {
                if (CurrFluidLevel > 0)
                {
                    PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
                }
            }
            else
            {
                if (CurrFluidLevel < FluidLevels.Count - 1)
                {
                    PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
                }
            }
        }
        // CurrFluidLevel has to index FluidLevels here, and FluidLevelsPref through PrefSetterM.
        TargetLevel = FluidLevels[CurrFluidLevel].ParamValue;
        PrefSetterM(CurrFluidLevel);
        // Modder is +1 or -1, which picks ascending or descending.
        LavaSetterM(Modder);
        if (Transporter) { Explorer.Over_State = Explore_Movement.Player_States.Exploring; }
    }
    IEnumerator SetterWaiterR2(int Modder, bool Down, bool Transporter)
    {
        yield return new WaitForSeconds(Vals[0].ParamValue);
        // The earlier level decides the direction. An equal level counts as ascending, so a fluid
        // already at its target moves one step and stops.
        int temper = CurrFluidLevel;
        CurrFluidLevel = Modder;
        SwitchesSettingM();
        if (Transporter)
        {
            if (Down)
            {
                if (CurrFluidLevel > 0)
                {
                    PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
                }
            }
            else
            {
                if (CurrFluidLevel < FluidLevels.Count - 1)
                {
                    PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
                }
            }
        }
        TargetLevel = FluidLevels[CurrFluidLevel].ParamValue;
        PrefSetterM(CurrFluidLevel);
        if (temper > CurrFluidLevel)
        {
            LavaSetterM(-1);
        }
        else
        {
            LavaSetterM(1);
        }
        // Here the player is returned to Exploring, as SetterWaiterR does at this step.
        if (Transporter) { Explorer.Over_State = Explore_Movement.Player_States.Exploring; }
    }
    IEnumerator SetterWaiterR3(int Modder, bool Down, bool Transporter)
    {
        // Same steps as SetterWaiterR2.
        yield return new WaitForSeconds(Vals[0].ParamValue);
        int temper = CurrFluidLevel;
        CurrFluidLevel = Modder;
        SwitchesSettingM();
        if (Transporter)
        {
            if (Down)
            {
                if (CurrFluidLevel > 0)
                {
                    PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
                }
            }
            else
            {
                if (CurrFluidLevel < FluidLevels.Count - 1)
                {
                    PlayerS.transform.position = new Vector3(PlayerS.transform.position.x, PlayerPressY, PlayerS.transform.position.z);
                }
            }
        }
        TargetLevel = FluidLevels[CurrFluidLevel].ParamValue;
        PrefSetterM(CurrFluidLevel);
        if (temper > CurrFluidLevel)
        {
            LavaSetterM(-1);
        }
        else
        {
            LavaSetterM(1);
        }
        if (Transporter) { Explorer.Over_State = Explore_Movement.Player_States.Exploring; }
    }
    private void LavaSetterM(int Val)
    {
        // Zero counts as ascending.
        if (Val >= 0)
        {
            CurrFluidState = SalsaStates.Ascending;
        }
        else
        {
            CurrFluidState = SalsaStates.Descending;
        }
        PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Moving);
    }
    private void LavaSetterM2(int Val)
    {
        if (Val >= 0)
        {
            CurrFluidState = SalsaStates.Ascending;
        }
        else
        {
            CurrFluidState = SalsaStates.Descending;
        }
        PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates.Moving);
    }

    //Additioanl Methods
    private void PlatformsSetterM(LavaPlatBeahaviour.LavaPlatStates ToState)
    {
    }
    private void StartFluidLevelSetterM()
    {
        // Every key is visited and the last one set to 1 wins. When the loaded scene matches
        // TBurScene, every key is set to 1 first, so the last level wins. If no key is 1, the
        // level and position keep their inspector values.
        for (int a = 0; a < FluidLevelsPref.Count; a += 1)
        {
            //ReloadLevel
            if (TBurScene != null)
            {
                if (Application.loadedLevelName == TBurScene)
                {
                    PlayerPrefs.SetInt(FluidLevelsPref[a].Text, 1);
                }
            }
            if (PlayerPrefs.GetInt(FluidLevelsPref[a].Text) == 1)
            {
                CurrFluidLevel = a;
                if (CurrFluidLevel > FluidLevels.Count - 1)
                {
                    CurrFluidLevel = FluidLevels.Count - 1;
                }
                FluidObject.transform.position = new Vector3(FluidObject.transform.position.x, FluidLevels[a].ParamValue, FluidObject.transform.position.z);
            }
        }
    }
    private void CollsFillersM()
    {
        bool DoBigToggle = true;



        // Sized for exactly two BoxColliders per switch, gathered in GetComponents order.
        BoxCollider[] DownerTempColls = new BoxCollider[DownerSwitches.Length * 2];
        CollsArrayGetter(ref DownerTempColls, DownerSwitches);
        DownerSwitchBigColls = new BoxCollider[DownerSwitches.Length];
        DownerSwitchSmallColls = new BoxCollider[DownerSwitches.Length];

        BoxCollider[] UpperTempColls = new BoxCollider[UpperSwitches.Length * 2];
        CollsArrayGetter(ref UpperTempColls, UpperSwitches);
        UpperSwitchBigColls = new BoxCollider[UpperSwitches.Length];
        UpperSwitchSmallColls = new BoxCollider[UpperSwitches.Length];

        bool ToggleStat = false;

        // Entries alternate between big and small. Example: switch A has colliders A1, A2 and
        // switch B has B1, B2, giving big [A1, B1] and small [A2, B2]. So each switch's first
        // collider is big and its second small.
        for (int a = 0; a < DownerTempColls.Length; a += 1)
        {
            if (ToggleStat == false)
            {
                for (int b = 0; b < DownerSwitchBigColls.Length; b += 1)
                {
                    if (DownerSwitchBigColls[b] == null)
                    {
                        DownerSwitchBigColls[b] = DownerTempColls[a];
                        break;
                    }
                }
            }
            else if (ToggleStat == DoBigToggle)
            {
                for (int b = 0; b < DownerSwitchSmallColls.Length; b += 1)
                {
                    if (DownerSwitchSmallColls[b] == null)
                    {
                        DownerSwitchSmallColls[b] = DownerTempColls[a];
                        break;
                    }
                }
            }
            ToggleStat = !ToggleStat;
        }
        
        ToggleStat = false;
        
        for (int c = 0; c < UpperTempColls.Length; c += 1)
        {
            if (ToggleStat == false)
            {
                for (int b = 0; b < UpperSwitchBigColls.Length; b += 1)
                {
                    if (UpperSwitchBigColls[b] == null)
                    {
                        UpperSwitchBigColls[b] = UpperTempColls[c];
                        break;
                    }
                }
            }
            else if (ToggleStat == DoBigToggle)
            {
                for (int b = 0; b < UpperSwitchSmallColls.Length; b += 1)
                {
                    if (UpperSwitchSmallColls[b] == null)
                    {
                        UpperSwitchSmallColls[b] = UpperTempColls[c];
                        break;
                    }
                }
            }
            ToggleStat = !ToggleStat;
        }
        //Spriters

        DownerSwitchSpritters = new tk2dSprite[DownerSwitches.Length];
        UpperSwitchSpritters = new tk2dSprite[UpperSwitches.Length];


        for (int a= 0; a < DownerSwitches.Length; a+= 1)
        {
            DownerSwitchSpritters[a] = DownerSwitches[a].GetComponent<tk2dSprite>();
        }
        for (int a = 0; a < UpperSwitches.Length; a += 1)
        {
            UpperSwitchSpritters[a] = UpperSwitches[a].GetComponent<tk2dSprite>();
        }

        // Only the level-0 case is set here; all other switch states come from SwitchesSettingM
        // once the player is found.
        if (CurrFluidLevel == 0)
        {
            SetSpriteInSpriters(DownerSwitchSpritters, PressedSprite);
            CollidersAblerAndDisabler(DownerSwitchSmallColls, DownerSwitchBigColls);
        }
    }
    /// <summary>
    /// Each collider goes into the first empty slot; colliders beyond the array's capacity are
    /// dropped.
    /// </summary>
    private void CollsArrayGetter(ref BoxCollider[] CollsArray, GameObject[] ObtsArray)
    {
        for (int a = 0; a < ObtsArray.Length; a += 1)
        {
            BoxCollider[] TempCollers = ObtsArray[a].GetComponents<BoxCollider>();
            for (int b = 0; b < TempCollers.Length; b += 1)
            {
                for (int c = 0; c < CollsArray.Length; c += 1)
                {
                    if (CollsArray[c] == null)
                    {
                        CollsArray[c] = TempCollers[b];
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// All flags are cleared first, so only the active level reads 1 when StartFluidLevelSetterM
    /// runs next time.
    /// </summary>
    private void PrefSetterM(int ActiveLevel)
    {
        for (int a = 0; a < FluidLevelsPref.Count; a+= 1)
        {
            PlayerPrefs.SetInt(FluidLevelsPref[a].Text, 0);
        }
        PlayerPrefs.SetInt(FluidLevelsPref[ActiveLevel].Text, 1);
    }
}
