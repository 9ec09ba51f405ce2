/*
 * Drives layered music: a main AudioSource on this object plus battle, beat and two optional
 * dual-track sources are started together, kept in step and faded every frame from the player's
 * state and the scene type. Awake keeps one static instance. Start boots either straight to full
 * level or into a Starting fade-in that follows the player spawner's fade value and then hands
 * over to the saved TargetType. Once Update has found the player, OverM runs a fixed chain each
 * frame: follow the player, start playback once, follow the pause menu, mute or unmute the beat
 * track, map the player state to Exploring, Fighting or Fading, ease every volume toward its
 * target through MakeVolVal, then ease pitch. Volume targets are MuscVol (a tenth of the stored
 * MusicVolume setting) times fixed factors for fights, beat bursts, lower-level scenes and
 * victory. The public Start... methods and PlayClipAtSameTimeSalsa let other code restart or swap
 * tracks at a chosen sample position.
 */
using UnityEngine;
using System;

public class MusicBoxScript : MonoBehaviour {
    //Public Vars
    public static MusicBoxScript Boxxis;
    #region Enums
        /// <summary>
        /// Coarse mix state set each frame by StatesSettingM from the player's Over_State. Every
        /// scene type's volume table branches on it, and Fading sends main and battle toward zero
        /// in all of them.
        /// </summary>
        public enum BoxesState{
            Exploring, Fighting, Fading
        }
        /// <summary>
        /// How the main source and DualSoul share volume across the MinX..MaxX band in DualTrack
        /// scenes. It is read every frame by StatesVolControlM and, during the fade-in, by
        /// StartingVolMakerM. Full gives both tracks the base level; the Fade cases and CrossFade
        /// scale one or both by the player's place in the band.
        /// </summary>
        public enum DualStates{
            Full, FadePrimaryAtRight, FadeSecondaryAtRight, FadePrimaryAtLeft, FadeSecondaryAtLeft, BothFadeAtCenter,BothFadeAtBorders,CrossFade
        }
        /// <summary>
        /// Chooses which player coordinate is mapped into the dual-track band. Both modes use the
        /// same MinX, MaxX and MiddleX bounds, so in VariantUseY those fields hold y values.
        /// </summary>
        public enum DualityModes{
            NormalUseX,VariantUseY
        }
        /// <summary>
        /// Pause-tracking state stepped by PauseDetectingM. StandingBy waits for SceneType to leave
        /// Starting, and Playing and Paused toggle with the pause menu. The switch does nothing in
        /// Stopped or Deprecated, so sources are never paused or resumed from those states.
        /// </summary>
        public enum MusicPauseModes{
            StandingBy,Stopped,Paused,Playing,Deprecated
        }
        /// <summary>
        /// Pitch targets for PitchShifterM: Normal eases to 1, Zero to 0 and Specific to
        /// TargetPitch.
        /// </summary>
        public enum PitchModes{
            Normal, Zero, Specific
        }
        /// <summary>
        /// Picks the volume table in StatesVolControlM and the start routine in MusicSettingM.
        /// Starting is temporary: the scene's real type waits in TargetType until the fade-in
        /// reaches its level.
        /// </summary>
        public enum SceneTypes{
            Normal,Action,Muted,IceLevels,SoloFight,DualTrack,Starting,LowerNormal
        }
    #endregion
    #region MiscVars
        /// <summary>
        /// MuscVol is the base level every mix target scales from; TargetVolum is where the fade-in
        /// leaves MuscVol. PitchLerper is the per-frame easing fraction shared by volume and pitch,
        /// so it sets how fast every fade moves.
        /// </summary>
        public float MuscVol,TargetVolum,TargetPitch,PitchLerper;
        public bool BeatExcept = false;
        /// <summary>
        /// BattleSoul and BeatSoul must be assigned, because booting, playback and mixing use them
        /// directly. DualSoul is needed whenever the scene or its TargetType is DualTrack.
        /// DualBattleSoul is checked before most uses.
        /// </summary>
        public AudioSource BattleSoul,BeatSoul,DualSoul,DualBattleSoul;
        public BoxesState CurrState = BoxesState.Exploring;
        /// <summary>
        /// SceneType picks the mix. TargetType holds the scene's real type while SceneType is
        /// Starting, and the two are made equal when the fade-in ends.
        /// </summary>
        public SceneTypes SceneType,TargetType;
        /// <summary>
        /// MinX and MaxX bound the region over which the dual tracks fade. They are read as x or y
        /// bounds depending on DualityCheckMode.
        /// </summary>
        public float MaxVolFract,MinX,MaxX;
        /// <summary>
        /// Midpoint of MinX and MaxX, computed at boot only for DualTrack scenes. The left-side
        /// fade modes measure from here.
        /// </summary>
        float MiddleX;
        public DualStates DualityMode = DualStates.Full;
        public DualityModes DualityCheckMode = DualityModes.NormalUseX;
        public PitchModes PitchMode;
        public MusicPauseModes MusicState = MusicPauseModes.StandingBy;
        /// <summary>
        /// Victory factor for the exploring targets, recomputed every frame from VictoryReduxed: 1
        /// normally, VictoryRedux (0.3) otherwise.
        /// </summary>
        float ReduxHolder;
        /// <summary>
        /// Never written in this class. While it is true, exploring levels drop to 30 percent; for
        /// example, a Normal scene at MuscVol 0.7 eases its main track down to 0.21.
        /// </summary>
        public bool VictoryReduxed;
    #endregion
    //Private Vars
    int frac;
    #region Miscers
        GameObject PlayerS;//set in Update()
        Explore_Movement Explorer;//grabbed when player is first found by "PlayerS"
    #endregion
    #region Setup And QOL
        /// <summary>
        /// While Setted is false, MusicSettingM runs the scene's start routine on its next frame
        /// and then sets it true. PlayClipAtSameTimeSalsa sets it true so that its own restart is
        /// not followed by a second one.
        /// </summary>
        bool Setted = false,SettedVol = false;
        /// <summary>
        /// IncrVoler (0.005) is the tolerance for ending the fade-in. Five times it, 0.025, is the
        /// band inside which MakeVolVal and MakeVolVal2 snap straight to their target.
        /// MainVolOnFight is a percentage: 70 becomes the 0.7 factor on the main track in fights
        /// and Action scenes.
        /// </summary>
        float IncrVoler = 0.005f,MainVolOnFight = 70;
        /// <summary>
        /// Helper whose lookups find the player object for OverM and, in Muted scenes, for the
        /// level-specific silence check.
        /// </summary>
        PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
        /// <summary>
        /// BeatDealy is the 0.1 s lag given to the beat track at each start. BeatInputTimeWindow
        /// (0.2) is handed to SpectrumDetektor as BeatDuration. SoundingBeatMult (1.0) is the beat
        /// track's share of MuscVol in bursts, SoundingBeatDive (0.45) ducks main and battle under
        /// it, and LowerNormalVol (0.5) scales every LowerNormal target.
        /// </summary>
        float BeatDealy = 0.1f,BeatInputTimeWindow = 0.2f,SoundingBeatMult = 1f,SoundingBeatDive = 0.45f,LowerNormalVol = 0.5f;
        /// <summary>
        /// Exploring-level factor used while VictoryReduxed is true.
        /// </summary>
        float VictoryRedux = 0.3f;
    #endregion
    #region On Awakeners
        /// <summary>
        /// Any earlier instance is destroyed and replaced by this one.
        /// </summary>
        void Awake(){
            // A new instance starts in StandingBy, so it ignores the pause menu until its scene
            // leaves Starting.
            MusicState = MusicPauseModes.StandingBy;
            if(Boxxis != null){
                // Destroying the whole GameObject removes the old instance's AudioSources along
                // with the script, so its tracks stop with it.
                Destroy(Boxxis.gameObject);
            }
            Boxxis = this;
        }
    #endregion
    #region Starters
        void Start () {
            // A "Character Spawner" object in the scene selects the fade-in path. Without one, the
            // music boots straight to its full level.
            if(GameObject.Find("Character Spawner")){
                // Main and battle begin silent, so nothing is heard before StartingVolMakerM
                // raises them.
                GetComponent<AudioSource>().volume = 0f;BattleSoul.volume = 0f;
                // The configured type is parked in TargetType and SceneType becomes Starting.
                // StatesVolControlM copies the type back once MuscVol has nearly reached
                // TargetVolum.
                TargetType = SceneType;
                SceneType = SceneTypes.Starting;
                NewBootMeM();//like BootMeM but without RTPC, superior
            }else{
                // Immediate boot: MuscVol is already at its full level, so MakeVolVal eases each
                // source from its current volume to the scene's targets.
                BootMeM();
            }
        }
        /// <summary>
        /// Sets MuscVol and TargetVolum to the same level, prepares the dual-track band, and sets
        /// every source's effect bypasses and priority. Clearing Setted makes MusicSettingM start
        /// playback on the first frame after the player is found.
        /// </summary>
        void BootMeM(){
            Setted = false;SettedVol = false;
            // The stored MusicVolume is scaled by 0.1, so a stored 7 gives a base level of 0.7.
            // PlayerPrefs.GetFloat returns 0 for a missing key, which leaves the level at 0.
            MuscVol = 0.1f * PlayerPrefs.GetFloat("MusicVolume");
            TargetVolum = MuscVol;
            if(SceneType == SceneTypes.DualTrack){
                // Rescales MaxVolFract relative to MuscVol; for example, 0.5 at MuscVol 0.7
                // becomes 0.35. Each further boot multiplies it again.
                MaxVolFract = MuscVol * MaxVolFract;
                // Example: MinX -10 and MaxX 30 give MiddleX 10.
                MiddleX = Mathf.Lerp(MinX,MaxX,.5f);
            }
            if(BeatSoul != null){
            /* We don't just use the sizes ******** up in other scripts, we want OPTOMIZATION */
                BeatSoul.GetComponent<SpectrumDetektor>().NumberOfBands = 32;
                // The SpectrumDetektor on the beat source gets a fixed band count of 32 and a beat
                // window equal to BeatInputTimeWindow, 0.2.
                BeatSoul.GetComponent<SpectrumDetektor>().BeatDuration = BeatInputTimeWindow;
            }
        /* REDUCINGS OF PERFOMANCE COST */
            GetComponent<AudioSource>().bypassEffects = true;GetComponent<AudioSource>().bypassReverbZones = true;GetComponent<AudioSource>().bypassListenerEffects = true;
            // Effects, reverb zones and listener effects are bypassed on main, battle and beat
            // here, and on each dual source below, so those tracks skip filters and reverb.
            BattleSoul.bypassEffects = true;BattleSoul.bypassReverbZones = true;BattleSoul.bypassListenerEffects = true;
            BeatSoul.bypassEffects = true;BeatSoul.bypassReverbZones = true;BeatSoul.bypassListenerEffects = true;
        /* CHANNEL DESIGNATIONS */
            GetComponent<AudioSource>().priority = 10;BattleSoul.priority = 15;BeatSoul.priority = 20;
        /* ANOTHER ARE DUALS TOO */
            if(DualSoul != null){
                DualSoul.bypassEffects = true;DualSoul.bypassReverbZones = true;DualSoul.bypassListenerEffects = true;
                // Unity treats lower priority numbers as more important. With main at 10, battle
                // at 15 and beat at 20, the dual tracks at 12 rank just under main when voices run
                // short.
                DualSoul.priority = 12;
            }
            if(DualBattleSoul != null){
                DualBattleSoul.bypassEffects = true;DualBattleSoul.bypassReverbZones = true;DualBattleSoul.bypassListenerEffects = true;
                DualBattleSoul.priority = 12;
            }
        }
        /// <summary>
        /// Fade-in boot used with the Starting state. The main source is silenced and MuscVol
        /// starts at 0, and only TargetVolum gets the stored level; StartingVolMakerM later ramps
        /// MuscVol toward it. Dual-track setup keys on TargetType here because SceneType is already
        /// Starting.
        /// </summary>
        void NewBootMeM(){//this version sets to zero first here
            Setted = false;SettedVol = false;
            GetComponent<AudioSource>().volume = 0f;
            MuscVol = 0f;
            // Only the target holds the stored level; MuscVol stays 0 until StartingVolMakerM
            // raises it from the spawner's fade.
            TargetVolum = 0.1f * PlayerPrefs.GetFloat("MusicVolume");
            if(TargetType == SceneTypes.DualTrack){
                MaxVolFract = MuscVol * MaxVolFract;
                MiddleX = Mathf.Lerp(MinX,MaxX,.5f);
            }
            if(BeatSoul != null){
            /* We don't just use the sizes ******** up in other scripts, we want OPTOMIZATION */
                BeatSoul.GetComponent<SpectrumDetektor>().NumberOfBands = 32;
                BeatSoul.GetComponent<SpectrumDetektor>().BeatDuration = BeatInputTimeWindow;
            }
        /* REDUCINGS OF PERFOMANCE COST */
            GetComponent<AudioSource>().bypassEffects = true;GetComponent<AudioSource>().bypassReverbZones = true;GetComponent<AudioSource>().bypassListenerEffects = true;
            BattleSoul.bypassEffects = true;BattleSoul.bypassReverbZones = true;BattleSoul.bypassListenerEffects = true;
            BeatSoul.bypassEffects = true;BeatSoul.bypassReverbZones = true;BeatSoul.bypassListenerEffects = true;
        /* CHANNEL DESIGNATIONS */
            GetComponent<AudioSource>().priority = 10;BattleSoul.priority = 15;BeatSoul.priority = 20;
        /* ANOTHER ARE DUALS TOO */
            if(DualSoul != null){
                DualSoul.bypassEffects = true;DualSoul.bypassReverbZones = true;DualSoul.bypassListenerEffects = true;
                DualSoul.priority = 12;
            }
            if(DualBattleSoul != null){
                DualBattleSoul.bypassEffects = true;DualBattleSoul.bypassReverbZones = true;DualBattleSoul.bypassListenerEffects = true;
                DualBattleSoul.priority = 12;
            }
        }
    #endregion
    #region Updators
        /// <summary>
        /// All per-frame work runs through OverM, which does nothing but search for the player
        /// until one is found.
        /// </summary>
        void Update () {
            OverM();
        }
    #endregion
    #region Special Salsa for Salsa
        /// <summary>
        /// Swaps the clip on BattleSoul without a jump in time. Main, battle and beat are stopped,
        /// the new clip is assigned, and each source restarts at the sample index it had just
        /// before. Setted is set true so MusicSettingM does not run a start routine on top of this
        /// restart.
        /// </summary>
        public void PlayClipAtSameTimeSalsa(AudioClip Clipper){
            Setted = true;
            SettedVol = false;
            // The base level is reset straight to the stored setting, with no fade-in.
            MuscVol = 0.1f * PlayerPrefs.GetFloat("MusicVolume");
            if(BeatSoul != null){
            /* We don't just use the sizes ******** up in other scripts, we want OPTOMIZATION */
                BeatSoul.GetComponent<SpectrumDetektor>().NumberOfBands = 32;
                BeatSoul.GetComponent<SpectrumDetektor>().BeatDuration = BeatInputTimeWindow;
            }
        /* REDUCINGS OF PERFOMANCE COST */
            GetComponent<AudioSource>().bypassEffects = true;GetComponent<AudioSource>().bypassReverbZones = true;GetComponent<AudioSource>().bypassListenerEffects = true;
            BattleSoul.bypassEffects = true;BattleSoul.bypassReverbZones = true;BattleSoul.bypassListenerEffects = true;
            BeatSoul.bypassEffects = true;BeatSoul.bypassReverbZones = true;BeatSoul.bypassListenerEffects = true;
        /* CHANNEL DESIGNATIONS */
            GetComponent<AudioSource>().priority = 10;BattleSoul.priority = 15;BeatSoul.priority = 20;
            //grab timing of them all, since they don't really line up super perfectly
            int TimeD = GetComponent<AudioSource>().timeSamples,BTimeD = BattleSoul.timeSamples,BTimeD2 = BeatSoul.timeSamples;
            // The three sample positions are captured before Stop so the same indices can be
            // written back once playback restarts. BattleSoul's old index is applied to the new
            // clip.
            GetComponent<AudioSource>().Stop();BattleSoul.Stop();BeatSoul.Stop();
            /* AND SET UP AGAIN, NO DEALYS */
            BattleSoul.clip = Clipper;
            // Positions are set before Play. BeatSoul resumes at its own index, so it keeps
            // whatever offset it had from the main track.
            GetComponent<AudioSource>().timeSamples = TimeD;BattleSoul.timeSamples = BTimeD;BeatSoul.timeSamples = BTimeD2;
            GetComponent<AudioSource>().Play();BattleSoul.Play();BeatSoul.Play();
            // Setting both fields also ends any Starting fade. In SoloFight the main track eases
            // to 0 and the battle source carries the music.
            SceneType = SceneTypes.SoloFight;TargetType = SceneTypes.SoloFight;//will allow for better game feel: won't go nuts on clip switch
        }
    #endregion
    #region Cutscene PlayAtStart
        /// <summary>
        /// Restarts main, beat and battle together from sample 0, with main and battle silent,
        /// looping and bypassing reverb zones. It then switches to SoloFight, so StatesVolControlM
        /// fades the battle source in and keeps main silent.
        /// </summary>
        public void StartAtZeroM(float NormalVol){
            GetComponent<AudioSource>().Stop();BattleSoul.Stop();BeatSoul.Stop();
            int StartPoint = 0;
            GetComponent<AudioSource>().volume = 0f;BattleSoul.volume = 0f;
            GetComponent<AudioSource>().Play();
                GetComponent<AudioSource>().timeSamples = StartPoint;
                BeatSoul.Play();BeatSoul.timeSamples = StartPoint;
                    // Puts the beat track 0.1 s behind the others. Near the clip start there is no
                    // room to rewind, so the beat restarts with PlayDelayed(0.1); at sample 0,
                    // time is 0 and the beat starts 0.1 s late. Later in the clip its time is
                    // pulled back instead: 2.0 s becomes 1.9 s.
                    if(BeatSoul.time - (BeatDealy) <= 0){
                    BeatSoul.Stop();BeatSoul.PlayDelayed(BeatDealy);
                    }else{
                    BeatSoul.time -= BeatDealy;
                    }
                BattleSoul.Play();BattleSoul.timeSamples = StartPoint;
            GetComponent<AudioSource>().loop = true;BeatSoul.loop = true;BattleSoul.loop = true;
            GetComponent<AudioSource>().bypassReverbZones = true;BeatSoul.bypassReverbZones = true;BattleSoul.bypassReverbZones = true;
            SceneType = SceneTypes.SoloFight;
        }
        /// <summary>
        /// Same restart as StartAtZeroM but from a chosen sample index. The float is rounded to the
        /// nearest whole sample; for example, 88200.4 becomes 88200, which is two seconds into a
        /// 44.1 kHz clip.
        /// </summary>
        public void StartAtPointM(float NormalVol,float StartPoint){
            GetComponent<AudioSource>().Stop();BattleSoul.Stop();BeatSoul.Stop();
            int StartPointInt = Mathf.RoundToInt(StartPoint);
            GetComponent<AudioSource>().volume = 0f;BattleSoul.volume = 0f;
            GetComponent<AudioSource>().Play();
                GetComponent<AudioSource>().timeSamples = StartPointInt;
                BeatSoul.Play();BeatSoul.timeSamples = StartPointInt;
                    // With that 88200 start on a 44.1 kHz clip, BeatSoul.time reads 2.0, so the
                    // beat is moved back to 1.9 s rather than delayed.
                    if(BeatSoul.time - (BeatDealy) <= 0){
                    BeatSoul.Stop();BeatSoul.PlayDelayed(BeatDealy);
                    }else{
                    BeatSoul.time -= BeatDealy;
                    }
                BattleSoul.Play();BattleSoul.timeSamples = StartPointInt;
            GetComponent<AudioSource>().loop = true;BeatSoul.loop = true;BattleSoul.loop = true;
            GetComponent<AudioSource>().bypassReverbZones = true;BeatSoul.bypassReverbZones = true;BattleSoul.bypassReverbZones = true;
            SceneType = SceneTypes.SoloFight;
        }
        /// <summary>
        /// Swaps BattleSoul's clip and restarts everything from sample 0. The main source starts at
        /// MuscVol rather than silent; since the scene becomes SoloFight, it then eases down to 0
        /// while the battle track rises.
        /// </summary>
        public void StartAtZeroM(AudioClip Clipper){
            GetComponent<AudioSource>().Stop();BattleSoul.Stop();BeatSoul.Stop();BattleSoul.clip = Clipper;
            int StartPoint = 0;
            GetComponent<AudioSource>().volume = MuscVol;BattleSoul.volume = 0f;
            GetComponent<AudioSource>().Play();
                GetComponent<AudioSource>().timeSamples = StartPoint;
                BeatSoul.Play();BeatSoul.timeSamples = StartPoint;
                    if(BeatSoul.time - (BeatDealy) <= 0){
                    BeatSoul.Stop();BeatSoul.PlayDelayed(BeatDealy);
                    }else{
                    BeatSoul.time -= BeatDealy;
                    }
                BattleSoul.Play();BattleSoul.timeSamples = StartPoint;
            GetComponent<AudioSource>().loop = true;BeatSoul.loop = true;BattleSoul.loop = true;
            GetComponent<AudioSource>().bypassReverbZones = true;BeatSoul.bypassReverbZones = true;BattleSoul.bypassReverbZones = true;
            SceneType = SceneTypes.SoloFight;
        }
        /// <summary>
        /// Restart from sample 0 that keeps the current clips. As in the clip overload, main starts
        /// at MuscVol and then fades out under SoloFight.
        /// </summary>
        public void StartAtZeroM(){
            GetComponent<AudioSource>().Stop();BattleSoul.Stop();BeatSoul.Stop();
            int StartPoint = 0;
            GetComponent<AudioSource>().volume = MuscVol;BattleSoul.volume = 0f;
            GetComponent<AudioSource>().Play();
                GetComponent<AudioSource>().timeSamples = StartPoint;
                BeatSoul.Play();BeatSoul.timeSamples = StartPoint;
                    if(BeatSoul.time - (BeatDealy) <= 0){
                    BeatSoul.Stop();BeatSoul.PlayDelayed(BeatDealy);
                    }else{
                    BeatSoul.time -= BeatDealy;
                    }
                BattleSoul.Play();BattleSoul.timeSamples = StartPoint;
            GetComponent<AudioSource>().loop = true;BeatSoul.loop = true;BattleSoul.loop = true;
            GetComponent<AudioSource>().bypassReverbZones = true;BeatSoul.bypassReverbZones = true;BattleSoul.bypassReverbZones = true;
            SceneType = SceneTypes.SoloFight;
        }
    #endregion
    #region Music Controllers
        /// <summary>
        /// The player is searched for every frame until found; no music logic runs before then. The
        /// order is: follow the player, start playback once, follow the pause menu, set the beat mute,
        /// pick the state, set volumes, then pitch. State must be chosen before the volume rules read it.
        /// </summary>
        void OverM(){
            // Until the player exists, nothing else in the chain runs, so playback has not started
            // and no volumes move.
            if(PlayerS == null){
                PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
            }else{
                if(Explorer == null){
                    Explorer = PlayerS.GetComponent<Explore_Movement>();
                }
                // The box sits on the player's x and y but keeps its own z.
                InstaPlayerTrackingM(new Vector3(PlayerS.transform.position.x,PlayerS.transform.position.y,transform.position.z));
                MusicSettingM();
                PauseDetectingM();
                BeatBoxMuterM();
                StatesSettingM();
                StatesVolControlM();
                PitchShifterM();
            }
        }
        /// <summary>
        /// Steps the pause state once per frame and calls Pause or Play only on transitions, so an
        /// already paused source is not told to pause again every frame.
        /// </summary>
        void PauseDetectingM(){
            switch(MusicState){
                // MusicDetectStandByM keeps StandingBy while SceneType is Starting, so pausing
                // during a fade-in is not followed.
                case MusicPauseModes.StandingBy:
                    /* STANDING BY A LITTLE USED FUNCTION */
                    MusicDetectStandByM();
                break;
                case MusicPauseModes.Playing:
                    if(MusicCheckPlayPauseM()){//is it paused?
                        /* MAKE IT STOP */
                        GetComponent<AudioSource>().Pause();
                        // Every track pauses, including the dual tracks when present, so they stay
                        // aligned with each other.
                        BeatSoul.Pause();
                        BattleSoul.Pause();
                        //more if are they there
                        if(DualSoul != null){
                            DualSoul.Pause();
                        }
                        if(DualBattleSoul != null){
                            DualBattleSoul.Pause();
                        }
                        /* CHANGE THE STATE FOR NEXT TIME THE MENU IS CHECKED */
                        MusicState = MusicPauseModes.Paused;
                    }
                break;
                case MusicPauseModes.Paused:
                    // Resumes all sources once the pause check turns false: either the player left
                    // Paused or the pause menu was disabled.
                    if(!MusicCheckPlayPauseM()){//is it no longer paused?
                        /* MAKE IT PLAY AGAIN */
                        GetComponent<AudioSource>().Play();
                        BeatSoul.Play();
                        BattleSoul.Play();
                        //more if are they there
                        if(DualSoul != null){
                            DualSoul.Play();
                        }
                        if(DualBattleSoul != null){
                            DualBattleSoul.Play();
                        }
                        /* CHANGE THE STATE FOR NEXT TIME THE MENU IS CHECKED */
                        MusicState = MusicPauseModes.Playing;
                    }
                break;
                // Nothing in this class sets Stopped. If MusicState is set to it from outside,
                // pause handling stops.
                case MusicPauseModes.Stopped:
                    //DEPRECATED
                break;
                case MusicPauseModes.Deprecated:
                    //WON'T EVER FIRE UP AGAIN
                break;
            }
        }
        /// <summary>
        /// Reports a pause only when the player's Over_State is Paused and the PauseMenuScript on
        /// the player is enabled. Paused with the menu disabled, or no Explorer yet, reads as not
        /// paused.
        /// </summary>
        bool MusicCheckPlayPauseM(){
            bool HoldStatus = false;
            if(Explorer != null){
                if(Explorer.Over_State == Explore_Movement.Player_States.Paused){
                    if(Explorer.GetComponent<PauseMenuScript>().enabled){
                        HoldStatus = true;
                    }
                }
            }
            return HoldStatus;
        }
        /// <summary>
        /// Runs only in StandingBy. Once SceneType is no longer Starting, a Muted scene moves to
        /// Deprecated, where PauseDetectingM does nothing, so muted scenes are never paused or
        /// resumed here. Every other type moves to Playing.
        /// </summary>
        void MusicDetectStandByM(){
            if(SceneType != SceneTypes.Starting){
                if(SceneType == SceneTypes.Muted){
                    MusicState = MusicPauseModes.Deprecated;
                }else{
                    MusicState = MusicPauseModes.Playing;
                }
            }
        }
        /// <summary>
        /// Pitch eases toward its mode's target each frame instead of jumping, using the same
        /// easing as volume.
        /// </summary>
        void PitchShifterM(){
            switch(PitchMode){
                case PitchModes.Normal:
                    MakeBoxesPitchM(1f);
                break;
                case PitchModes.Zero:
                    MakeBoxesPitchM(0f);
                break;
                case PitchModes.Specific:
                    MakeBoxesPitchM(TargetPitch);
                break;
            }
        }
        /// <summary>
        /// Only the main source's pitch is read; its eased value is written to main, battle and
        /// beat, so those three always share a pitch, while dual sources keep their own. Example
        /// with PitchLerper 0.2, going from 1 to 0: 0.8, 0.64, 0.512 and onward until within 0.025,
        /// where it snaps to 0.
        /// </summary>
        void MakeBoxesPitchM(float TargetPitcher){
            float HolderPitch = MakeVolVal2(GetComponent<AudioSource>().pitch,TargetPitcher);
            GetComponent<AudioSource>().pitch = HolderPitch;
            BattleSoul.pitch = HolderPitch;
            BeatSoul.pitch = HolderPitch;
        }
        /// <summary>
        /// Maps the player's Over_State to a mix state and, in DualTrack scenes, pulls the dual
        /// sources back onto the main track's sample position. Player states not named here leave
        /// CurrState unchanged.
        /// </summary>
        void StatesSettingM(){
            if(Explorer.Over_State == Explore_Movement.Player_States.Fighting){
                CurrState = BoxesState.Fighting;
            }else if((Explorer.Over_State == Explore_Movement.Player_States.Climbing || Explorer.Over_State == Explore_Movement.Player_States.Exploring 
            || Explorer.Over_State == Explore_Movement.Player_States.FacePlanting|| Explorer.Over_State == Explore_Movement.Player_States.Spawning 
            || Explorer.Over_State == Explore_Movement.Player_States.LooseLess || Explorer.Over_State == Explore_Movement.Player_States.Tossed)){
                CurrState = BoxesState.Exploring;
            }else if(Explorer.Over_State == Explore_Movement.Player_States.Dead || Explorer.Over_State == Explore_Movement.Player_States.Teleporting){
                CurrState = BoxesState.Fading;
            }else if(Explorer.Over_State == Explore_Movement.Player_States.Interacting && CurrState == BoxesState.Fighting){
                CurrState = BoxesState.Exploring;
            }
            /* Second Box Algorithmn if employed in scene */
                if(SceneType == SceneTypes.DualTrack){
                    // A dual source more than 5 samples away from main is jumped to main's
                    // position; within 5 it is left alone. Example: with main at 10000, a dual
                    // source at 10006 is reset, but one at 10005 is not.
                    if(DualSoul != null){
                        /* Possibly necessary to fix lag in Beat Sound otherwise still ending up fucked at times... */
                        if(DualSoul.timeSamples > GetComponent<AudioSource>().timeSamples + 5 || DualSoul.timeSamples < GetComponent<AudioSource>().timeSamples - 5){
                            DualSoul.timeSamples = GetComponent<AudioSource>().timeSamples;
                        }
                    }
                    if(DualBattleSoul != null){
                        /* Possibly necessary to fix lag in Beat Sound otherwise still ending up fucked at times... */
                        if(DualBattleSoul.timeSamples > GetComponent<AudioSource>().timeSamples + 5 || DualBattleSoul.timeSamples < GetComponent<AudioSource>().timeSamples - 5){
                            DualBattleSoul.timeSamples = GetComponent<AudioSource>().timeSamples;
                        }
                    }
                }
        }
        /// <summary>
        /// Eases every source toward the target volume for the current SceneType and CurrState.
        /// First the beat volume is forced to 0 outside bursts and manual control and the victory
        /// factor is chosen. Then each scene type applies its own table built from MuscVol and the
        /// fixed factors.
        /// </summary>
        void StatesVolControlM(){
            /* THE BEAT BOX SMOOTHER, ECSTATIC VOL SMOOTHER. THESE WILL MAKE THE TANS MUCH SMOOTHER ON BEAT ON/OFF */ 
                if(Explorer.Over_State != Explore_Movement.Player_States.Fighting){
                    BeatSoul.volume = 0;
                }else{
                    if(Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting && Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.ManualControl){
                        BeatSoul.volume = 0;
                    }
                }
            /* WE SET THE VICTORY MULTIPLIER HERE */   
                if(VictoryReduxed){
                    ReduxHolder = VictoryRedux;
                }else{
                    ReduxHolder = 1;
                }     
            float NewVol = 0f;
            // In every type but Muted, a base level of 0 is replaced by TargetVolum. If
            // TargetVolum is also 0, the music stays silent.
            if(SceneType != SceneTypes.Muted){
                if(MuscVol == 0){
                    MuscVol = TargetVolum;
                }
            }
            switch(SceneType){
                #region Normal / Lower Normal Settings
                    // Normal scene, worked at MuscVol 0.7 without victory: exploring gives main
                    // 0.7 and fades battle out; a plain fight gives main 0.7 × 0.7 = 0.49, battle
                    // 0.7 and beat 0.
                    case SceneTypes.Normal:
                        NewVol = MuscVol;
                        switch(CurrState){
                            case BoxesState.Exploring:
                                GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,NewVol * ReduxHolder);
                                BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                            break;
                            case BoxesState.Fighting:
                                // Burst mix at MuscVol 0.7 without victory: main 0.7 × 0.7 × 0.45
                                // = 0.2205, battle 0.7 × 0.45 = 0.315, beat 0.7 × 1.0 = 0.7, so
                                // the beat track dominates.
                                if(Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting){
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,NewVol * (MainVolOnFight * 0.01f) * SoundingBeatDive * ReduxHolder);
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,NewVol * (SoundingBeatDive));
                                    BeatSoul.volume = MakeVolVal(BeatSoul.volume,NewVol * (SoundingBeatMult));
                                }else if(Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.ManualControl){
                                    // Manual control looks up the player's animator every frame
                                    // and checks a fixed list of entries in Explorer.Anims.
                                    tk2dSpriteAnimator Anim = Explorer.gameObject.GetComponent<tk2dSpriteAnimator>();
                                    // If none of the listed animations is playing, the burst mix
                                    // is used, without the victory factor. If any of them is
                                    // playing, the plain fight mix applies and the beat fades out.
                                    if(!Anim.IsPlaying(Explorer.Anims[0].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[1].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[36].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[37].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[38].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[39].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[44].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[45].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[46].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[47].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[48].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[49].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[50].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[51].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[52].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[53].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[54].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[55].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[56].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[57].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[58].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[59].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[60].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[61].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[20].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[21].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[22].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[23].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[24].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[25].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[26].Text)
                                    && !Anim.IsPlaying(Explorer.Anims[27].Text)){
                                        GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,NewVol * (MainVolOnFight * 0.01f) * (SoundingBeatDive));
                                        BattleSoul.volume = MakeVolVal(BattleSoul.volume,NewVol * (SoundingBeatDive));
                                        BeatSoul.volume = MakeVolVal(BeatSoul.volume,NewVol * (SoundingBeatMult));
                                    }else{
                                        GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,NewVol * (MainVolOnFight * 0.01f));
                                        BattleSoul.volume = MakeVolVal(BattleSoul.volume,NewVol);
                                        BeatSoul.volume = MakeVolVal(BeatSoul.volume,0f);  
                                    }
                                }else{
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,NewVol * (MainVolOnFight * 0.01f));
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,NewVol);
                                    BeatSoul.volume = MakeVolVal(BeatSoul.volume,0f);
                                }
                            break;
                            // Fading eases main and battle toward 0. The beat source's level is
                            // left to the zeroing at the top of this method.
                            case BoxesState.Fading:
                                GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,0f);
                                BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                            break;
                        }
                    break;
                    // LowerNormal repeats the Normal table at half level through LowerNormalVol,
                    // without the manual-control branch. At MuscVol 0.7, exploring main is 0.35,
                    // and a plain fight gives main 0.245 and battle 0.35.
                    case SceneTypes.LowerNormal:
                        NewVol = MuscVol;
                        switch(CurrState){
                            case BoxesState.Exploring:
                                GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,NewVol * LowerNormalVol * ReduxHolder);
                                BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                            break;
                            case BoxesState.Fighting:
                                if(Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting){
                                    // Burst at half level, for MuscVol 0.7: main 0.7 × 0.7 × 0.5 ×
                                    // 0.45 ≈ 0.11, battle 0.7 × 0.5 × 0.45 ≈ 0.16, beat 0.35.
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,NewVol * (MainVolOnFight * 0.01f) * (LowerNormalVol) * SoundingBeatDive);
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,NewVol * (LowerNormalVol) * SoundingBeatDive);
                                    BeatSoul.volume = MakeVolVal(BeatSoul.volume,NewVol * (LowerNormalVol) * SoundingBeatMult);
                                }else{
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,NewVol * (MainVolOnFight * 0.01f) * (LowerNormalVol));
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,NewVol * (LowerNormalVol));
                                    BeatSoul.volume = MakeVolVal(BeatSoul.volume,0f);
                                }
                            break;
                            case BoxesState.Fading:
                                GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,0f);
                                BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                            break;
                        }
                    break;
                #endregion
                #region Ice Designs
                    // IceLevels uses the Normal levels, but a manual-control phase gets the plain
                    // fight mix here, and the victory factor applies only while exploring.
                    case SceneTypes.IceLevels:
                        NewVol = MuscVol;
                        switch(CurrState){
                            case BoxesState.Exploring:
                                GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,NewVol * ReduxHolder);
                                BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                            break;
                            case BoxesState.Fighting:
                                if(Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting){
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,NewVol * (MainVolOnFight * 0.01f) * SoundingBeatDive);
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,NewVol * (SoundingBeatDive));
                                    BeatSoul.volume = MakeVolVal(BeatSoul.volume,NewVol * (SoundingBeatMult));
                                }else{
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,NewVol * (MainVolOnFight * 0.01f));
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,NewVol);
                                    BeatSoul.volume = MakeVolVal(BeatSoul.volume,0f);
                                }
                            break;
                            case BoxesState.Fading:
                                GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,0f);
                                BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                            break;
                        }
                    break;
                #endregion
                #region Special Settings
                    // SoloFight keeps the main source heading to 0 in every state. The battle
                    // source carries the music, at MuscVol times the victory factor while
                    // exploring.
                    case SceneTypes.SoloFight:
                        NewVol = MuscVol;
                        switch(CurrState){
                            case BoxesState.Exploring:
                                GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,0f);
                                BattleSoul.volume = MakeVolVal(BattleSoul.volume,NewVol * ReduxHolder);
                            break;
                            case BoxesState.Fighting:
                                if(Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting){
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,0f);
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,NewVol * (SoundingBeatDive));
                                    BeatSoul.volume = MakeVolVal(BeatSoul.volume,NewVol * (SoundingBeatMult));
                                }else{
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,0f);
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,NewVol);
                                    BeatSoul.volume = MakeVolVal(BeatSoul.volume,0f);  
                                }
                            break;
                            case BoxesState.Fading:
                                GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,0f);
                                BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                            break;
                        }
                    break;
                    // Action plays battle alongside main even while exploring: main at 70 percent
                    // of MuscVol and battle at the full level, both times the victory factor.
                    case SceneTypes.Action:
                        NewVol = MuscVol;
                        switch(CurrState){
                            case BoxesState.Exploring:
                                GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,NewVol * (MainVolOnFight * 0.01f) * ReduxHolder);
                                BattleSoul.volume = MakeVolVal(BattleSoul.volume,NewVol * ReduxHolder);
                            break;
                            case BoxesState.Fighting:
                                if(Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting){
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,NewVol * (MainVolOnFight * 0.01f) * SoundingBeatDive);
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,NewVol * (SoundingBeatDive));
                                    BeatSoul.volume = MakeVolVal(BeatSoul.volume,NewVol * (SoundingBeatMult));
                                }else{
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,NewVol * (MainVolOnFight * 0.01f));
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,NewVol);
                                    BeatSoul.volume = MakeVolVal(BeatSoul.volume,0f);
                                }
                            break;
                            case BoxesState.Fading:
                                GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,0f);
                                BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                            break;
                        }
                    break;
                #endregion
                #region Muted
                    // Muted eases both tracks toward 0 in every state, and MuscVol is not refilled
                    // for this type.
                    case SceneTypes.Muted:
                        switch(CurrState){
                            case BoxesState.Exploring:
                                GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,0f);
                                BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                            break;
                            case BoxesState.Fighting:
                                GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,0f);
                                BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                            break;
                            case BoxesState.Fading:
                                GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,0f);
                                BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                            break;
                        }
                        // MakeVolVal snaps to 0 only inside the 0.025 band, so the main volume can
                        // stay above 0 for several frames. While it does, in one named level and
                        // with the player found in Exploring, both tracks are cut to 0 at once
                        // instead of easing.
                        if(GetComponent<AudioSource>().volume != 0){//only goes to fuck this when actually relevant
                            if(Application.loadedLevelName == "The Ends Hallway"){
                                if(Trackingtong.PlayerFindingMethod3() != null){
                                    if(Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring){
                                        GetComponent<AudioSource>().volume = 0f;
                                        BattleSoul.volume = 0f;
                                    }
                                }
                            }
                        }
                    break;
                #endregion
                #region Dual's Designs
                    //In their current forms only relevant for Daddy Milkyway and the Ice Cave, the others need finishing && Cave of Zials is unflinished in terms of enviro
                    case SceneTypes.DualTrack:
                        // Every dual-track target starts from MuscVol. NewVol0 is the main
                        // source's level and NewVol00 is DualSoul's.
                        NewVol = MuscVol;//floating pointing at what to start an equation off as, as normal SceneType NOT PRESSED
                        float NewVol0 = 0f,NewVol00 = 0f;//for each respective set of equations
                        float YValSetter = 0f,Opposer1 = 0f,Opposer2 = 0f,Opposer3 = 0f,Opposer4 = 0f;//Preinit purely preset
                        // Position fractions, each clamped to 0..1 by Mathf.InverseLerp. Opposer1
                        // runs from 0 at MinX to 1 at MaxX, and Opposer2 is its reverse. Opposer3
                        // runs from 0 at MiddleX to 1 at MaxX, and Opposer4 from 0 at MiddleX to 1
                        // at MinX. Example with MinX 0, MaxX 10, MiddleX 5 and the player at 2.5:
                        // 0.25, 0.75, 0 and 0.5.
                        switch(DualityCheckMode){
                            case DualityModes.NormalUseX:
                                YValSetter = PlayerS.transform.position.x;
                                Opposer1 = Mathf.InverseLerp(MinX,MaxX,YValSetter);
                                Opposer2 = Mathf.InverseLerp(MaxX,MinX,YValSetter);
                                Opposer3 = Mathf.InverseLerp(MiddleX,MaxX,YValSetter);
                                Opposer4 = Mathf.InverseLerp(MiddleX,MinX,YValSetter);
                            break;
                            case DualityModes.VariantUseY:
                                YValSetter = PlayerS.transform.position.y;
                                Opposer1 = Mathf.InverseLerp(MinX,MaxX,YValSetter);
                                Opposer2 = Mathf.InverseLerp(MaxX,MinX,YValSetter);
                                Opposer3 = Mathf.InverseLerp(MiddleX,MaxX,YValSetter);
                                Opposer4 = Mathf.InverseLerp(MiddleX,MinX,YValSetter);
                            break;
                        }
                        switch(DualityMode){//lerps for Fading,CrossFading&Full based on X value of player
                            case DualStates.Full:
                                NewVol0 = NewVol;
                                NewVol00 = NewVol;
                            break;
                            case DualStates.BothFadeAtBorders:
                            break;
                            case DualStates.BothFadeAtCenter:
                            break;
                            // FadePrimaryAtLeft: the main track is full at MinX and silent from
                            // MiddleX onward. At 2.5 in the example band it plays at half of
                            // NewVol, while DualSoul stays full.
                            case DualStates.FadePrimaryAtLeft:
                                NewVol0 = Mathf.Lerp(0,NewVol,Opposer4);
                                NewVol00 = NewVol;
                            break;
                            // FadePrimaryAtRight: the main track rises from 0 at MinX to full at
                            // MaxX, so at 2.5 it plays at a quarter of NewVol.
                            case DualStates.FadePrimaryAtRight:
                                NewVol0 = Mathf.Lerp(0,NewVol,Opposer1);
                                NewVol00 = NewVol;
                            break;
                            // The Secondary cases apply the same two curves to DualSoul and keep
                            // the main track full.
                            case DualStates.FadeSecondaryAtLeft:
                                NewVol0 = NewVol;
                                NewVol00 = Mathf.Lerp(0,NewVol,Opposer4);
                            break;
                            case DualStates.FadeSecondaryAtRight:
                                NewVol0 = NewVol;
                                NewVol00 = Mathf.Lerp(0,NewVol,Opposer1);
                            break;
                            // CrossFade trades the two tracks across the whole band. At 2.5, main
                            // plays at 0.75 and DualSoul at 0.25 of MuscVol; at MiddleX both play
                            // at half.
                            case DualStates.CrossFade:
                                NewVol0 = Mathf.Lerp(0,MuscVol,Opposer2);
                                NewVol00 = Mathf.Lerp(0,MuscVol,Opposer1);
                            break;
                        }
                        // DualSoul is used here without a null check, so a DualTrack scene must
                        // have one assigned.
                        switch(CurrState){
                            case BoxesState.Exploring:
                                GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,NewVol0 * ReduxHolder);
                                DualSoul.volume = MakeVolVal(DualSoul.volume,NewVol00 * ReduxHolder);
                                BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                                if(DualBattleSoul != null){
                                    DualBattleSoul.volume = MakeVolVal(DualBattleSoul.volume,0f);
                                }
                            break;
                            // During fights only main and DualSoul follow position. The battle
                            // sources use NewVol, so they do not cross-fade with the player's
                            // position.
                            case BoxesState.Fighting:
                                if(Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting){
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,NewVol0 * (MainVolOnFight * 0.01f) * SoundingBeatDive);
                                    DualSoul.volume = MakeVolVal(DualSoul.volume,NewVol00 * (MainVolOnFight * 0.01f) * SoundingBeatDive);
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,NewVol * (SoundingBeatDive));
                                        if(DualBattleSoul != null){
                                            DualBattleSoul.volume = MakeVolVal(DualBattleSoul.volume,NewVol * (SoundingBeatDive));
                                        }
                                    BeatSoul.volume = MakeVolVal(BeatSoul.volume,NewVol * (SoundingBeatMult));
                                }else{
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,NewVol0 * (MainVolOnFight * 0.01f));
                                    DualSoul.volume = MakeVolVal(DualSoul.volume,NewVol00 * (MainVolOnFight * 0.01f));
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,NewVol);
                                        if(DualBattleSoul){
                                            DualBattleSoul.volume = MakeVolVal(DualBattleSoul.volume,NewVol);
                                        }
                                    BeatSoul.volume = MakeVolVal(BeatSoul.volume,0f);
                                }
                            break;
                            case BoxesState.Fading:
                                GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,0f);
                                DualSoul.volume = MakeVolVal(DualSoul.volume,0f);
                                BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                            if(DualBattleSoul != null){
                                    DualBattleSoul.volume = MakeVolVal(DualBattleSoul.volume,0f);
                            }
                            break;
                        }
                    break;
                    #endregion
                    #region Starting States
                    // StartingVolMakerM sets MuscVol and the volumes for TargetType, then the
                    // check below switches SceneType. With TargetVolum 0.7, for example, the
                    // switch happens once MuscVol reaches 0.695.
                    case SceneTypes.Starting://uses a very similar concept to dual tracks, but to sort out how to make them all come through properly, be in the start 
                        StartingVolMakerM();
                        if(TargetType == SceneTypes.LowerNormal){
                            // The Starting state hands over to TargetType once the fade-in gets
                            // within IncrVoler (0.005) of TargetVolum. MuscVol is the level before
                            // LowerNormal halves it, so LowerNormal waits for the full level too.
                            if(MuscVol >= TargetVolum - IncrVoler){
                                SceneType = TargetType;
                            }
                        }else{
                            if(MuscVol >= TargetVolum - IncrVoler){//cofirms end, forces type setting
                                SceneType = TargetType;
                            }
                        }
                    break;
                    #endregion
            }
        }
        /// <summary>
        /// Fade-in mixer. MuscVol is taken from the player spawner's FadeVal each frame, and the
        /// sources are eased toward a simpler form of TargetType's table: no burst, manual-control
        /// or victory adjustments, and the beat track is left alone.
        /// </summary>
        void StartingVolMakerM(){//exists to establish the manual control most warranted in getting these things to throw
                //dual path, not going to attempt to colelcted restraints into one bool seeing as how allows clarity and sureties to be made on how system works
                ScenePlayerSpawner ComChar = GameObject.FindWithTag("Player Spawner").GetComponent<ScenePlayerSpawner>();
                // MuscVol runs opposite to FadeVal: FadeVal 1 gives 0, FadeVal 0 gives
                // TargetVolum, and FadeVal 0.25 with TargetVolum 0.7 gives 0.525. Mathf.Lerp
                // clamps, so FadeVal values outside 0..1 hold the end levels. The spawner is
                // looked up by tag every frame.
                MuscVol = Mathf.Lerp(0,TargetVolum,1 - ComChar.FadeVal);
                switch(TargetType){
                    #region Normal / Lower Normal Settings
                        case SceneTypes.Normal:
                            switch(CurrState){
                                case BoxesState.Exploring:
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,MuscVol);
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                                break;
                                case BoxesState.Fighting:
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,MuscVol * (MainVolOnFight * 0.01f));
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,MuscVol);
                                break;
                                case BoxesState.Fading:
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,0f);
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                                break;
                            }
                        break;
                        case SceneTypes.LowerNormal:
                            switch(CurrState){
                                case BoxesState.Exploring:
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,MuscVol * LowerNormalVol);
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                                break;
                                case BoxesState.Fighting:
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,MuscVol * (MainVolOnFight * 0.01f) * LowerNormalVol);
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,MuscVol * LowerNormalVol);
                                break;
                                case BoxesState.Fading:
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,0f);
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                                break;
                            }
                        break;
                    #endregion
                    #region Ice Designs
                        case SceneTypes.IceLevels:
                            switch(CurrState){
                                case BoxesState.Exploring:
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,MuscVol);
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                                break;
                                case BoxesState.Fighting:
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,MuscVol * (MainVolOnFight * 0.01f));
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,MuscVol);
                                break;
                                case BoxesState.Fading:
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,0f);
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                                break;
                            }
                        break;
                    #endregion
                    #region Special Settings
                        case SceneTypes.SoloFight:
                            switch(CurrState){
                                case BoxesState.Exploring:
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,0f);
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,MuscVol);
                                break;
                                case BoxesState.Fighting:
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,0f);
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,MuscVol);
                                break;
                                case BoxesState.Fading:
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,0f);
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                                break;
                            }
                        break;
                        case SceneTypes.Action:
                            switch(CurrState){
                                case BoxesState.Exploring:
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,MuscVol * (MainVolOnFight * 0.01f));
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,MuscVol);
                                break;
                                case BoxesState.Fighting:
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,MuscVol * (MainVolOnFight * 0.01f));
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,MuscVol);
                                break;
                                case BoxesState.Fading:
                                    GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,0f);
                                    BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                                break;
                            }
                        break;
                    #endregion
                    #region Muted
                        // Muted writes 0 directly rather than easing.
                        case SceneTypes.Muted:
                            switch(CurrState){
                                case BoxesState.Exploring:
                                    GetComponent<AudioSource>().volume = 0;
                                    BattleSoul.volume = 0;
                                break;
                                case BoxesState.Fighting:
                                    GetComponent<AudioSource>().volume = 0;
                                    BattleSoul.volume = 0;
                                break;
                                case BoxesState.Fading:
                                    GetComponent<AudioSource>().volume = 0;
                                    BattleSoul.volume = 0;
                                break;
                            }
                        break;
                    #endregion
                    #region Dual's Designs
                        // The dual-track fade-in reuses the position curves under different names.
                        // YValSetter here is the fraction from 0 at MinX to 1 at MaxX, Opposer1 is
                        // its reverse, and Opposer3 is the MiddleX-to-MinX fraction. NewVol is the
                        // main level and NewVol0 is DualSoul's.
                        case SceneTypes.DualTrack:
                        float NewVol = 0f,NewVol0 = 0f;//for each respective set of equations
                        float XValSetter = 0f,YValSetter = 0f,Opposer1 = 0f,Opposer2 = 0f,Opposer3 = 0f;//Preinit purely preset
                        switch(DualityCheckMode){
                            case DualityModes.NormalUseX:
                                XValSetter = PlayerS.transform.position.x;
                                YValSetter = Mathf.InverseLerp(MinX,MaxX,XValSetter);
                                Opposer1 = Mathf.InverseLerp(MaxX,MinX,XValSetter);
                                Opposer2 = Mathf.InverseLerp(MiddleX,MaxX,XValSetter);
                                Opposer3 = Mathf.InverseLerp(MiddleX,MinX,XValSetter);
                            break;
                            case DualityModes.VariantUseY:
                                XValSetter = PlayerS.transform.position.y;
                                YValSetter = Mathf.InverseLerp(MinX,MaxX,XValSetter);
                                Opposer1 = Mathf.InverseLerp(MaxX,MinX,XValSetter);
                                Opposer2 = Mathf.InverseLerp(MiddleX,MaxX,XValSetter);
                                Opposer3 = Mathf.InverseLerp(MiddleX,MinX,XValSetter);
                            break;
                        }
                        switch(DualityMode){//lerps for Fading,CrossFading&Full based on X value of player
                            case DualStates.Full:
                                NewVol = MuscVol;
                                NewVol0 = MuscVol;
                            break;
                            case DualStates.BothFadeAtBorders:
                            break;
                            case DualStates.BothFadeAtCenter:
                            break;
                            case DualStates.FadePrimaryAtLeft:
                                NewVol = Mathf.Lerp(0,MuscVol,Opposer3);
                                NewVol0 = MuscVol;
                            break;
                            case DualStates.FadePrimaryAtRight:
                                NewVol = Mathf.Lerp(0,MuscVol,YValSetter);
                                NewVol0 = MuscVol;
                            break;
                            case DualStates.FadeSecondaryAtLeft:
                                NewVol = MuscVol;
                                NewVol0 = Mathf.Lerp(0,MuscVol,Opposer3);
                            break;
                            case DualStates.FadeSecondaryAtRight:
                                NewVol = MuscVol;
                                NewVol0 = Mathf.Lerp(0,MuscVol,YValSetter);
                            break;
                            case DualStates.CrossFade:
                                // Example: with MinX 0, MaxX 10 and the player at 2.5, main gets
                                // 0.75 and DualSoul 0.25 of the rising MuscVol, matching the
                                // CrossFade used after the fade-in.
                                NewVol = Mathf.Lerp(0,MuscVol,Opposer1);
                                NewVol0 = Mathf.Lerp(0,MuscVol,YValSetter);
                            break;
                        }
                        switch(CurrState){
                            case BoxesState.Exploring:
                                GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,(NewVol));
                                DualSoul.volume = MakeVolVal(DualSoul.volume,(NewVol0));
                                BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                                if(DualBattleSoul != null){
                                    DualBattleSoul.volume = MakeVolVal(DualBattleSoul.volume,0f);
                                }
                            break;
                            case BoxesState.Fighting:
                                // In fights the battle sources take the full MuscVol, with no
                                // burst ducking during the fade-in.
                                GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,NewVol * (MainVolOnFight * 0.01f));
                                DualSoul.volume = MakeVolVal(DualSoul.volume,NewVol0 * (MainVolOnFight * 0.01f));
                                BattleSoul.volume = MakeVolVal(BattleSoul.volume,MuscVol);
                                if(DualBattleSoul != null){
                                    DualBattleSoul.volume = MakeVolVal(DualBattleSoul.volume,MuscVol);
                                }
                            break;
                            case BoxesState.Fading:
                                GetComponent<AudioSource>().volume = MakeVolVal(GetComponent<AudioSource>().volume,0f);
                                DualSoul.volume = MakeVolVal(DualSoul.volume,0f);
                                BattleSoul.volume = MakeVolVal(BattleSoul.volume,0f);
                                if(DualBattleSoul != null){
                                    DualBattleSoul.volume = MakeVolVal(DualBattleSoul.volume,0f);
                                }
                            break;
                        }
                        break;
                    #endregion
                }
        }
    #endregion
    #region SpecialIogs
        /// <summary>
        /// Mutes the beat source unless the player is Fighting in a Bursting or ManualControl
        /// battle state. The mute flag is written only when it differs, and it applies on top of
        /// the volume rules in StatesVolControlM.
        /// </summary>
        void BeatBoxMuterM(){//given that THE BOX DONT EVEN WANT TO PLAY ((ya and why exactly did it take this long to figure out?))
            if(Explorer.Over_State == Explore_Movement.Player_States.Fighting){
                if(Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting || Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.ManualControl){
                    if(BeatSoul.mute){
                        BeatSoul.mute = false;
                    }
                }else{
                    if(!BeatSoul.mute){
                        BeatSoul.mute = true;
                    }
                }
            }else{
                if(!BeatSoul.mute){
                        BeatSoul.mute = true;
                }
            }
        }
    #endregion
    #region EmergencyFetchers
        void InstaPlayerTrackingM(Vector3 TargetPos){
            transform.position = TargetPos;
        }
    #endregion
    #region Dual Song Scripters
        void MusicSettingM(){
            // Playback starts once per boot. BootMeM and NewBootMeM clear Setted to run it again.
            // While the scene is Starting, playback follows TargetType.
            if(Setted == false){
                // Action, Normal, SoloFight and LowerNormal share NormalPlayM; IceLevels, Muted
                // and DualTrack have their own start routines.
                switch(SceneType){
                    case SceneTypes.Action:
                        NormalPlayM();
                    break;
                    case SceneTypes.IceLevels:
                        IceScenePlayM();
                    break;
                    case SceneTypes.Muted:
                        MutedScenePlayM();
                    break;
                    case SceneTypes.Normal:
                        NormalPlayM();
                    break;
                    case SceneTypes.SoloFight:
                        NormalPlayM();
                    break;
                    case SceneTypes.DualTrack:
                        DualPlayM();
                    break;
                    case SceneTypes.LowerNormal:
                        NormalPlayM();
                    break;
                    case SceneTypes.Starting://it still has to be establishable so....
                        switch(TargetType){
                            case SceneTypes.Action:
                                NormalPlayM();
                            break;
                            case SceneTypes.IceLevels:
                                IceScenePlayM();
                            break;
                            case SceneTypes.Muted:
                                MutedScenePlayM();
                            break;
                            case SceneTypes.Normal:
                                NormalPlayM();
                            break;
                            case SceneTypes.SoloFight:
                                NormalPlayM();
                            break;
                            case SceneTypes.DualTrack:
                                DualPlayM();
                            break;
                            case SceneTypes.LowerNormal:
                                NormalPlayM();
                            break;
                        }
                    break;
                }
                // Set after the routine even when the routine played nothing, such as a main
                // source without a clip, so no retry follows.
                Setted = true;
            }
        }
        /// <summary>
        /// Starts a muted scene's sources. If the main clip's name matches the stored PastSong,
        /// every track restarts from sample 0, with reverb zones bypassed and the beat 0.1 s
        /// behind. Otherwise they start silent, with main and battle delayed 0.1 s and reverb zones
        /// not bypassed. Nothing plays when the main source or its clip is missing.
        /// </summary>
        void MutedScenePlayM(){
            if(GetComponent<AudioSource>() != null){
                if(GetComponent<AudioSource>().clip != null){
                    if(GetComponent<AudioSource>().clip.name == PlayerPrefs.GetString("PastSong")){
                        int StartPoint = 0;
                        GetComponent<AudioSource>().volume = MuscVol;BattleSoul.volume = 0f;
                        GetComponent<AudioSource>().Play();
                            GetComponent<AudioSource>().timeSamples = StartPoint;
                            BeatSoul.Play();BeatSoul.timeSamples = StartPoint;
                                if(BeatSoul.time - (BeatDealy) <= 0){
                                BeatSoul.Stop();BeatSoul.PlayDelayed(BeatDealy);
                                }else{
                                BeatSoul.time -= BeatDealy;
                            }
                            BattleSoul.Play();BattleSoul.timeSamples = StartPoint;
                        GetComponent<AudioSource>().loop = true;BeatSoul.loop = true;BattleSoul.loop = true;
                        GetComponent<AudioSource>().bypassReverbZones = true;BeatSoul.bypassReverbZones = true;BattleSoul.bypassReverbZones = true;
                    }else{
                        GetComponent<AudioSource>().volume = 0f;BattleSoul.volume = 0f;
                        GetComponent<AudioSource>().PlayDelayed(BeatDealy);
                        BeatSoul.Play();
                        BattleSoul.PlayDelayed(BeatDealy);
                        GetComponent<AudioSource>().loop = true;BeatSoul.loop = true;BattleSoul.loop = true;
                        GetComponent<AudioSource>().bypassReverbZones = false;BeatSoul.bypassReverbZones = false;BattleSoul.bypassReverbZones = false;
                    }
                }
            }
        }
        /// <summary>
        /// Continues ice-level music across scenes. When the stored PastSong is one of two fixed
        /// clip names, every track resumes at the stored PastSongTime sample, whatever the main
        /// source's own clip is. Any other stored song gives the silent, delayed start used by the
        /// other routines.
        /// </summary>
        void IceScenePlayM(){
            string ClipName = PlayerPrefs.GetString("PastSong");
            if(ClipName == "11- A Twinkle in the Cold - main" || ClipName == "13- A Twinkle in the Fire - main"){
                int StartPoint = PlayerPrefs.GetInt("PastSongTime");
                GetComponent<AudioSource>().volume = MuscVol;BattleSoul.volume = 0f;
                GetComponent<AudioSource>().Play();
                    GetComponent<AudioSource>().timeSamples = StartPoint;
                    BattleSoul.Play();BattleSoul.timeSamples = StartPoint;
                    BeatSoul.Play();BeatSoul.timeSamples = StartPoint;
                    if(BeatSoul.time - (BeatDealy) <= 0){
                        BeatSoul.Stop();BeatSoul.PlayDelayed(BeatDealy);
                        }else{
                        BeatSoul.time -= BeatDealy;
                    }
                GetComponent<AudioSource>().loop = true;BeatSoul.loop = true;BattleSoul.loop = true;
                GetComponent<AudioSource>().bypassReverbZones = true;BeatSoul.bypassReverbZones = true;BattleSoul.bypassReverbZones = true;
            }else{
                GetComponent<AudioSource>().volume = 0f;BattleSoul.volume = 0f;
                GetComponent<AudioSource>().PlayDelayed(BeatDealy);
                BeatSoul.Play();
                BattleSoul.PlayDelayed(BeatDealy);
                GetComponent<AudioSource>().loop = true;BeatSoul.loop = true;BattleSoul.loop = true;
                GetComponent<AudioSource>().bypassReverbZones = false;BeatSoul.bypassReverbZones = false;BattleSoul.bypassReverbZones = false;
            }
        }
        /// <summary>
        /// Standard start routine. A main clip whose name matches the stored PastSong resumes main,
        /// beat and battle at the stored PastSongTime sample, at MuscVol. A different clip starts
        /// silent, with main and battle delayed 0.1 s and the beat started at once, and
        /// StatesVolControlM fades them up.
        /// </summary>
        void NormalPlayM(){
            if(GetComponent<AudioSource>().clip != null){
                if(GetComponent<AudioSource>().clip.name == PlayerPrefs.GetString("PastSong")){
                    int StartPoint = PlayerPrefs.GetInt("PastSongTime");
                    GetComponent<AudioSource>().volume = MuscVol;BattleSoul.volume = 0f;
                    GetComponent<AudioSource>().Play();
                        GetComponent<AudioSource>().timeSamples = StartPoint;
                        BeatSoul.Play();BeatSoul.timeSamples = StartPoint;
                            if(BeatSoul.time - (BeatDealy) <= 0){
                            BeatSoul.Stop();BeatSoul.PlayDelayed(BeatDealy);
                            }else{
                            BeatSoul.time -= BeatDealy;
                            }
                        BattleSoul.Play();BattleSoul.timeSamples = StartPoint;
                    GetComponent<AudioSource>().loop = true;BeatSoul.loop = true;BattleSoul.loop = true;
                    GetComponent<AudioSource>().bypassReverbZones = true;BeatSoul.bypassReverbZones = true;BattleSoul.bypassReverbZones = true;
                }else{
                    // In this path the beat source starts 0.1 s before main and battle; in the
                    // matched path it starts 0.1 s behind them.
                    GetComponent<AudioSource>().volume = 0f;BattleSoul.volume = 0f;
                    GetComponent<AudioSource>().PlayDelayed(BeatDealy);
                    BeatSoul.Play();
                    BattleSoul.PlayDelayed(BeatDealy);
                    GetComponent<AudioSource>().loop = true;BeatSoul.loop = true;BattleSoul.loop = true;
                    GetComponent<AudioSource>().bypassReverbZones = false;BeatSoul.bypassReverbZones = false;BattleSoul.bypassReverbZones = false;
                }
            }
        }
        /// <summary>
        /// Dual-track start. If the stored PastSong matches either the main or the DualSoul clip
        /// name, every track resumes at PastSongTime, DualBattleSoul included. Otherwise all start
        /// silent, with main, dual, battle and any DualBattleSoul delayed 0.1 s. Both clips must be
        /// assigned, since their names are read directly.
        /// </summary>
        void DualPlayM(){
            if(GetComponent<AudioSource>().clip.name == PlayerPrefs.GetString("PastSong") || DualSoul.clip.name == PlayerPrefs.GetString("PastSong")){
                int StartPoint = PlayerPrefs.GetInt("PastSongTime");
                GetComponent<AudioSource>().volume = MuscVol;DualSoul.volume = MuscVol;BattleSoul.volume = 0f;
                GetComponent<AudioSource>().Play();DualSoul.Play();
                    GetComponent<AudioSource>().timeSamples = StartPoint;DualSoul.timeSamples = StartPoint;
                    BeatSoul.Play();BeatSoul.timeSamples = StartPoint;
                        if(BeatSoul.time - (BeatDealy) <= 0){
                        BeatSoul.Stop();BeatSoul.PlayDelayed(BeatDealy);
                        }else{
                        BeatSoul.time -= BeatDealy;
                        }
                    BattleSoul.Play();BattleSoul.timeSamples = StartPoint;
                GetComponent<AudioSource>().loop = true;BeatSoul.loop = true;BattleSoul.loop = true;DualSoul.loop = true;
                GetComponent<AudioSource>().bypassReverbZones = true;BeatSoul.bypassReverbZones = true;BattleSoul.bypassReverbZones = true;DualSoul.bypassReverbZones = true;
                // DualBattleSoul joins the resume at the same sample but silent, and the fight mix
                // raises it later.
                if(DualBattleSoul != null){
                    DualBattleSoul.volume = 0f;
                    DualBattleSoul.Play();DualBattleSoul.timeSamples = StartPoint;
                    DualBattleSoul.loop = true;DualBattleSoul.bypassReverbZones = true;
                }
            }else{
                GetComponent<AudioSource>().volume = 0f;DualSoul.volume = 0f;BattleSoul.volume = 0f;
                GetComponent<AudioSource>().PlayDelayed(BeatDealy);
                DualSoul.PlayDelayed(BeatDealy);
                BeatSoul.Play();
                BattleSoul.PlayDelayed(BeatDealy);
                GetComponent<AudioSource>().loop = true;BeatSoul.loop = true;BattleSoul.loop = true;DualSoul.loop = true;
                GetComponent<AudioSource>().bypassReverbZones = false;BeatSoul.bypassReverbZones = false;BattleSoul.bypassReverbZones = false;DualSoul.bypassReverbZones = false;
                if(DualBattleSoul != null){
                    DualBattleSoul.volume = 0f;
                    DualBattleSoul.PlayDelayed(BeatDealy);
                    DualBattleSoul.loop = true;DualBattleSoul.bypassReverbZones = true;
                }
            }
        }
        /// <summary>
        /// Eases a volume one step toward its target. Within ±0.025 it snaps to the target; outside
        /// that band it moves PitchLerper of the remaining gap. Example with PitchLerper 0.1, going
        /// from 0 to 0.7: 0.07, 0.133, 0.1897 and onward until within 0.025 of 0.7, then exactly
        /// 0.7. Each step is per frame with no time scaling, so a fade takes a set number of frames
        /// rather than seconds.
        /// </summary>
        float MakeVolVal(float ToMod,float TargetVal){
            if(ToMod >= TargetVal - (IncrVoler * 5) && ToMod <= TargetVal + (IncrVoler * 5)){
                ToMod = TargetVal;
            }else{
                ToMod = Mathf.Lerp(ToMod,TargetVal,PitchLerper);
            }
            return ToMod;
        }
        /// <summary>
        /// Same rule, applied to pitch: the same 0.025 snap band and PitchLerper step, so a pitch
        /// within 0.025 of its target jumps straight there.
        /// </summary>
        float MakeVolVal2(float ToMod,float TargetVal){
            if(ToMod >= TargetVal - (IncrVoler * 5) && ToMod <= TargetVal + (IncrVoler * 5)){
                ToMod = TargetVal;
            }else{
                ToMod = Mathf.Lerp(ToMod,TargetVal,PitchLerper);
            }
            return ToMod;
        }
    #endregion
}
