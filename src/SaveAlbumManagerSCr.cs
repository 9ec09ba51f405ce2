/*
 * Runs a paged music album menu that is pinned in front of the camera. It also restores the saved
 * music choice at load time. OnEnable resets the menu and starts Booting, which waits about five
 * frames, then Moving, which finds the camera, then Holding, which follows the camera, turns
 * pages, shows only the current page and handles quitting. Per-cassette scripts call the public
 * selection, highlight and song methods each frame; these read stick and button input and write
 * the music choice to PlayerPrefs. Starter and SelectingM share the same preferences, so a pause
 * or a pick made here decides what Starter plays later.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveAlbumManagerSCr : MonoBehaviour
{
    /// <summary>
    /// Booting, then Moving, then Holding. OnEnable is the only place that resets the state to
    /// Booting.
    /// </summary>
    public enum Staters {Booting,Moving,Holding}
    public tk2dSprite BgSprite;
    public string ControllerSprite, KeyboardSprite;
    public PrefsBuilderScript ActiveMusicPref, DefaultMusicPref,CustomMusicPref;
    GameObject PlayerS;
    Explore_Movement Explorer;
    /// <summary>
    /// Indices used here: 0 page turn, 1 selection move, 2 new song picked, 3 inactive cassette, 4
    /// pause or resume, 5 menu opened, 6 menu closed. The list needs at least seven entries.
    /// </summary>
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    public SaveSceneMusicChangerScr Manager;
    GameObject CameraObjt;
    public Vector3 CameraOffset;
    public GameObject BgObjt, CanvasObjt;
    [Range(0, 1)]
    public float DoneTextAlpha;
    public int CurrPage;
    public GameObject[] Pages;
    public GameObject HighLightObjt;
    tk2dSprite HiglightSpritter;
    public string PlaySprite, PauseSprite;
    bool FirstSounded;
    public List<string> SongNamesArray = new List<string>();
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// The frame count after which Booting may hand over to Moving.
    /// </summary>
    int FramesHolder;
    public Staters CurrState;
    /// <summary>
    /// LimitedStick latches after one stick move until the stick returns near centre. Switcheroo
    /// and Lefter carry a page-turn request and its direction inside the page switchers.
    /// </summary>
    bool LimitedStick,Switcheroo,LimitedAxis,Lefter;

    /// <summary>
    /// Switches the object on only briefly, which also runs OnEnable. It then deactivates the
    /// object again, so the menu is not left open.
    /// </summary>
    public void Starter()
    {
        gameObject.SetActive(true);
        // If the active pref differs from its stored value, the scene is muted. Otherwise, if the
        // default pref differs, the saved cassette is played. If both match, nothing changes.
        if (PlayerPrefs.GetInt(ActiveMusicPref.PrefName) != ActiveMusicPref.PrefValue)
        {
            Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
        }
        else if (PlayerPrefs.GetInt(DefaultMusicPref.PrefName) != DefaultMusicPref.PrefValue)
        {
            TryMakeSongM();
        }
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // Lookups run only while Explorer is unset. If the player is not found, they are retried
        // on the next enable.
        if(Explorer == null)
        {
            HiglightSpritter = HighLightObjt.GetComponent<tk2dSprite>();
            PlayerS = Trackingtong.PlayerFindingMethod3();
            if (PlayerS != null)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        }
        BgObjt.SetActive(true);
        CanvasObjt.SetActive(true);
        CurrPage = 0;
        // Example: enabled on frame 100, FramesHolder becomes 105 and Booting ends on frame 106.
        FramesHolder = Time.frameCount + 5;
        // On an instance whose first PlaySoundM call this is, for example through Starter's brief
        // activation, no sound plays.
        PlaySoundM(Sounds[5].Clip);
        CurrState = Staters.Booting;
    }

    /// <summary>
    /// The very first call on an instance only sets FirstSounded and plays nothing. Every later
    /// call plays the clip through the secondary player.
    /// </summary>
    void PlaySoundM(AudioClip Clipper)
    {
        if (FirstSounded)
        {
            Trackingtong.PlayOneShotOnSecondary(Clipper);
        }
        else
        {
            FirstSounded = true;
        }
    }

    void Update()
    {
        UberM();
    }

    void UberM()
    {
        // Runs before the state work every frame, so it needs Explorer to be set.
        BgManageM();
        switch (CurrState)
        {
            case Staters.Booting:
                BootingM();
                break;
            case Staters.Moving:
                MovingM();
                break;
            case Staters.Holding:
                HoldingM();
                break;
        }
    }

    void BgManageM()
    {
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                MakeBg(KeyboardSprite);
                break;
            case Explore_Movement.InputType.PcController:
                MakeBg(ControllerSprite);
                break;
        }
    }

    void MakeBg(string ToMake)
    {
        // SetSprite is called only when the sprite name differs, so each frame does not reassign
        // the same sprite.
        if (BgSprite.CurrentSprite.name != ToMake)
        {
            BgSprite.SetSprite(ToMake);
        }
    }

    public void MakeSongM()
    {
        // The stored cassette number minus one is matched against clip names. For example, pref 3
        // gives "2-". Because Contains is used, "12-..." also matches, and the first match in
        // array order wins.
        string TapeNum = (PlayerPrefs.GetInt(CustomMusicPref.PrefName) - 1).ToString();
        AudioClip[] SongsArray = Resources.LoadAll<AudioClip>("Music/Juke Box Songs");
        if (SongsArray.Length > 0)
        {
            for (int i = 0; i < SongsArray.Length; i++)
            {
                if (SongsArray[i].name.Contains(TapeNum + "-"))
                {
                    Trackingtong.MakeTotalMusicBoxPlay(SongsArray[i], true, true, true);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Works like MakeSongM, but matches against the SongNamesArray names and loads only the
    /// matching clip by path. If nothing matches, no clip is loaded.
    /// </summary>
    public void TryMakeSongM()
    {
        string TapeNum = (PlayerPrefs.GetInt(CustomMusicPref.PrefName) - 1).ToString();
        if (SongNamesArray.Count > 0)
        {
            for (int i = 0; i < SongNamesArray.Count; i++)
            {
                if (SongNamesArray[i].Contains(TapeNum + "-"))
                {
                    Trackingtong.MakeTotalMusicBoxPlay(Resources.Load<AudioClip>("Music/Juke Box Songs/"+SongNamesArray[i]), true, true, true);
                    break;
                }
            }
        }
        // Runs whether or not a song was found.
        Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Normal, 0f);
    }

    public void MakeSongM(AudioClip ToMakeSong)
    {
        string TapeNum = (PlayerPrefs.GetInt(CustomMusicPref.PrefName) - 1).ToString();
        AudioClip[] SongsArray = Resources.LoadAll<AudioClip>("Music/Juke Box Songs");
        if (SongsArray.Length > 0)
        {
            for (int i = 0; i < SongsArray.Length; i++)
            {
                if (SongsArray[i].name.Contains(TapeNum + "-"))
                {
                    Trackingtong.MakeTotalMusicBoxPlay(SongsArray[i], true, true, true);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Handles a confirm press (joystick button 0 or 2) on one cassette. An inactive cassette only
    /// plays a sound. Otherwise the press pauses, resumes or switches to that cassette's song,
    /// depending on what the music box is playing.
    /// </summary>
    public void SelectingM(SaveAlbumPerTapeManagerScr TaperScr, MusicAlbumSelectionsBuilder Builder)
    {
        if (Input.GetButtonDown("joystick button 0") || Input.GetButtonDown("joystick button 2"))
        {
            if (TaperScr.CasetteMode == SaveAlbumPerTapeManagerScr.TextStates.Inactive)
            {
                PlaySoundM(Sounds[3].Clip);
            }
            else
            {
                AudioSource MusicBoxS = Trackingtong.MusicBoxFinder().GetComponent<AudioSource>();
                // This starts as just the number prefix. It becomes the full song name only if
                // SongNamesArray has a match, so the comparisons below use whichever one it ends
                // up as.
                string SongNamey = (Builder.CasettePref.PrefValue - 1).ToString();
                if (SongNamesArray.Count > 0)
                {
                    for (int i = 0; i < SongNamesArray.Count; i++)
                    {
                        if (SongNamesArray[i].Contains(SongNamey + "-"))
                        {
                            SongNamey = SongNamesArray[i];
                            break;
                        }
                    }
                }
                // With no music box source, nothing happens and no sound plays.
                if (MusicBoxS != null)
                {
                    if (MusicBoxS.clip != null)
                    {
                        if (MusicBoxS.isPlaying)
                        {
                            if (MusicBoxS.clip.name == SongNamey)
                            {
                                PlaySoundM(Sounds[4].Clip);
                                // Pausing writes 0 to the active pref and 1 to the default pref.
                                // When ActiveMusicPref.PrefValue is nonzero, Starter later picks
                                // the muted scene type.
                                PlayerPrefs.SetInt(ActiveMusicPref.PrefName, 0);
                                PlayerPrefs.SetInt(DefaultMusicPref.PrefName, 1);
                                Trackingtong.MakeMusicBoxPausePlay();
                            }
                            else
                            {
                                PlaySoundM(Sounds[2].Clip);
                                PlayerPrefs.SetInt(ActiveMusicPref.PrefName, ActiveMusicPref.PrefValue);
                                PlayerPrefs.SetInt(DefaultMusicPref.PrefName, 0);
                                // Switching songs saves the cassette choice and the new-icon pref,
                                // then hides the cassette's new-icon object.
                                PlayerPrefs.SetInt(Builder.CasettePref.PrefName, Builder.CasettePref.PrefValue);
                                PlayerPrefs.SetInt(TaperScr.NewIconPref.PrefName, TaperScr.NewIconPref.PrefValue);
                                Trackingtong.ObjectCheckDisabler(TaperScr.NewIconObjt);
                                TryMakeSongM();
                            }
                        }
                        else
                        {
                            // A stopped music box holding this same clip is resumed rather than
                            // restarted, and the prefs are set as if the song had been picked.
                            if (MusicBoxS.clip.name == SongNamey)
                            {
                                PlaySoundM(Sounds[4].Clip);
                                PlayerPrefs.SetInt(ActiveMusicPref.PrefName, ActiveMusicPref.PrefValue);
                                PlayerPrefs.SetInt(DefaultMusicPref.PrefName, 0);
                                PlayerPrefs.SetInt(Builder.CasettePref.PrefName, Builder.CasettePref.PrefValue);
                                Trackingtong.MakeMusicBoxResumePlay(true);
                            }
                            else
                            {
                                PlaySoundM(Sounds[2].Clip);
                                PlayerPrefs.SetInt(ActiveMusicPref.PrefName, ActiveMusicPref.PrefValue);
                                PlayerPrefs.SetInt(DefaultMusicPref.PrefName, 0);
                                PlayerPrefs.SetInt(Builder.CasettePref.PrefName, Builder.CasettePref.PrefValue);
                                PlayerPrefs.SetInt(TaperScr.NewIconPref.PrefName, TaperScr.NewIconPref.PrefValue);
                                Trackingtong.ObjectCheckDisabler(TaperScr.NewIconObjt);
                                TryMakeSongM();
                            }
                        }
                    }
                    else
                    {
                        // With no clip loaded at all, the press always counts as picking a new
                        // song.
                        PlaySoundM(Sounds[2].Clip);
                        PlayerPrefs.SetInt(ActiveMusicPref.PrefName, ActiveMusicPref.PrefValue);
                        PlayerPrefs.SetInt(DefaultMusicPref.PrefName, 0);
                        PlayerPrefs.SetInt(Builder.CasettePref.PrefName, Builder.CasettePref.PrefValue);
                        PlayerPrefs.SetInt(TaperScr.NewIconPref.PrefName, TaperScr.NewIconPref.PrefValue);
                        Trackingtong.ObjectCheckDisabler(TaperScr.NewIconObjt);
                        TryMakeSongM();
                    }
                }
            }
        }
    }

    public void SelectionSwitcherM(ref int CurrentSelection, MusicAlbumSelectionsBuilder Builder)
    {
        // The dead zone is ±0.5 on both axes. The stick must come back inside it on both axes
        // before another move is accepted.
        if(Input.GetAxis("X axis") >= -0.5f && Input.GetAxis("X axis") <= 0.5f && Input.GetAxis("Y axis") >= -0.5f && Input.GetAxis("Y axis") <= 0.5f)
        {
            if (LimitedStick)
            {
                LimitedStick = false;
            }
        }
        // The checks run in the order left, right, down, up, and the first one that passes sets
        // the latch. For example, X=-0.8 with Y=0.9 moves left only.
        if (Input.GetAxis("X axis") < -0.5f && !LimitedStick)
        {
            CurrentSelection = Builder.LeftSwitch;
            PlaySoundM(Sounds[1].Clip);
            LimitedStick = true;
        }
        if (Input.GetAxis("X axis") > 0.5f && !LimitedStick)
        {
            CurrentSelection = Builder.RightSwitch;
            PlaySoundM(Sounds[1].Clip);
            LimitedStick = true;
        }
        if (Input.GetAxis("Y axis") < -0.5f && !LimitedStick)
        {
            CurrentSelection = Builder.DownSwitch;
            PlaySoundM(Sounds[1].Clip);
            LimitedStick = true;
        }
        if (Input.GetAxis("Y axis") > 0.5f && !LimitedStick)
        {
            CurrentSelection = Builder.UpSwitch;
            PlaySoundM(Sounds[1].Clip);
            LimitedStick = true;
        }
    }

    /// <summary>
    /// Same as SelectionSwitcherM, but pushing left turns to the previous page instead of moving
    /// the selection. The latch is set even at the first page, where nothing changes.
    /// </summary>
    public void SelectionSwitcherLeftM(ref int CurrentSelection, MusicAlbumSelectionsBuilder Builder)
    {
        if (Input.GetAxis("X axis") >= -0.5f && Input.GetAxis("X axis") <= 0.5f && Input.GetAxis("Y axis") >= -0.5f && Input.GetAxis("Y axis") <= 0.5f)
        {
            if (LimitedStick)
            {
                LimitedStick = false;
            }
        }
        if (Input.GetAxis("X axis") < -0.5f && !LimitedStick)
        {
            PagesSwitcherMethod(true);
            LimitedStick = true;
        }
        if (Input.GetAxis("X axis") > 0.5f && !LimitedStick)
        {
            CurrentSelection = Builder.RightSwitch;
            PlaySoundM(Sounds[1].Clip);
            LimitedStick = true;
        }
        if (Input.GetAxis("Y axis") < -0.5f && !LimitedStick)
        {
            CurrentSelection = Builder.DownSwitch;
            PlaySoundM(Sounds[1].Clip);
            LimitedStick = true;
        }
        if (Input.GetAxis("Y axis") > 0.5f && !LimitedStick)
        {
            CurrentSelection = Builder.UpSwitch;
            PlaySoundM(Sounds[1].Clip);
            LimitedStick = true;
        }
    }

    /// <summary>
    /// Mirrors the left variant: pushing right turns to the next page.
    /// </summary>
    public void SelectionSwitcherRightM(ref int CurrentSelection, MusicAlbumSelectionsBuilder Builder)
    {
        if (Input.GetAxis("X axis") >= -0.5f && Input.GetAxis("X axis") <= 0.5f && Input.GetAxis("Y axis") >= -0.5f && Input.GetAxis("Y axis") <= 0.5f)
        {
            if (LimitedStick)
            {
                LimitedStick = false;
            }
        }
        if (Input.GetAxis("X axis") < -0.5f && !LimitedStick)
        {
            CurrentSelection = Builder.LeftSwitch;
            PlaySoundM(Sounds[1].Clip);
            LimitedStick = true;
        }
        if (Input.GetAxis("X axis") > 0.5f && !LimitedStick)
        {
            PagesSwitcherMethod(false);
            LimitedStick = true;
        }
        if (Input.GetAxis("Y axis") < -0.5f && !LimitedStick)
        {
            CurrentSelection = Builder.DownSwitch;
            PlaySoundM(Sounds[1].Clip);
            LimitedStick = true;
        }
        if (Input.GetAxis("Y axis") > 0.5f && !LimitedStick)
        {
            CurrentSelection = Builder.UpSwitch;
            PlaySoundM(Sounds[1].Clip);
            LimitedStick = true;
        }
    }

    /// <summary>
    /// Only reads input and does not set the latch, so a following switcher call in the same frame
    /// still sees the push.
    /// </summary>
    public bool LeftInputDetectM()
    {
        bool WasLeft = false;
        if (Input.GetAxis("X axis") < -0.5f && !LimitedStick)
        {
            WasLeft = true;
        }
        return WasLeft;
    }

    public bool RightInputDetectM()
    {
        bool WasRight = false;
        if (Input.GetAxis("X axis") > 0.5f && !LimitedStick)
        {
            WasRight = true;
        }
        return WasRight;
    }

    public void MakeHighlightM(GameObject BaseObjt, Vector3 Offset)
    {
        HighLightObjt.transform.position = BaseObjt.transform.position + Offset;
    }
    /// <summary>
    /// Chooses the highlight icon: the pause sprite for an inactive cassette or for this cassette's
    /// clip while it plays, and the play sprite in every other case.
    /// </summary>
    public void MakeHighlightM(GameObject BaseObjt, Vector3 Offset, SaveAlbumPerTapeManagerScr TaperScr, MusicAlbumSelectionsBuilder Builder)
    {
        HighLightObjt.transform.position = BaseObjt.transform.position + Offset;
        if (TaperScr.CasetteMode == SaveAlbumPerTapeManagerScr.TextStates.Inactive)
        {
            MakeHighSPrite(PauseSprite);
        }
        else
        {
            AudioSource MusicBoxS = Trackingtong.MusicBoxFinder().GetComponent<AudioSource>();
            if (MusicBoxS.isPlaying)
            {
                // Clips are compared by reference here, while SelectingM compares by name.
                if (MusicBoxS.clip == Builder.CasetteSong)
                {
                    MakeHighSPrite(PauseSprite);
                }
                else
                {
                    MakeHighSPrite(PlaySprite);
                }
            }
            else
            {
                if (MusicBoxS.clip == Builder.CasetteSong)
                {
                    MakeHighSPrite(PlaySprite);
                }
                else
                {
                    MakeHighSPrite(PlaySprite);
                }
            }
        }
    }
    void MakeHighSPrite(string ToMake)
    {
        if(HiglightSpritter.CurrentSprite.name != ToMake)
        {
            HiglightSpritter.SetSprite(ToMake); 
        }
    }
    void HoldingM()
    {
        KeepMeAtposM();
        // Page input is handled before page visibility is applied, so a new page shows in the same
        // frame.
        PagesSwitcherMethod();
        MakeAllPagesActiveBut();
        QuitterM();
    }

    void QuitterM()
    {
        if (Input.GetButtonDown("joystick button 1") || Input.GetKeyDown(KeyCode.Escape))
        {
            QuitM();
        }
    }

    /// <summary>
    /// Deactivating the object ends the menu's Update. The next enable starts again from page 0 in
    /// Booting.
    /// </summary>
    void QuitM()
    {
        PlaySoundM(Sounds[6].Clip);
        Manager.QuitSelectionM();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Controller buttons 4 and 5, or the Q and E keys, turn to the previous or next page. If both
    /// are pressed in one frame, the later check wins: left on a controller, right on a keyboard.
    /// </summary>
    void PagesSwitcherMethod()
    {
        Switcheroo = false;
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.PcController:
                if (Input.GetButtonDown("joystick button 5"))
                {
                    Lefter = false;
                    Switcheroo = true;
                }
                if (Input.GetButtonDown("joystick button 4"))
                {
                    Lefter = true;
                    Switcheroo = true;
                }
                break;
            case Explore_Movement.InputType.MouseAndKey:
                if (Input.GetKeyDown(KeyCode.Q))
                {
                    Lefter = true;
                    Switcheroo = true;
                }
                if (Input.GetKeyDown(KeyCode.E))
                {
                    Lefter = false;
                    Switcheroo = true;
                }
                break;
        }
        if (Switcheroo)
        {
            bool ArrowSwitcherDone = false;
            int LocalCurrentPage = CurrPage;
            switch (Lefter)
            {
                case false:
                    // Turns stop at the ends. For example, with three pages, pressing next on page
                    // 2 changes nothing and plays no sound.
                    if(CurrPage < Pages.Length - 1)
                    {
                        LocalCurrentPage = CurrPage + 1;
                        ArrowSwitcherDone = true;
                    }
                    break;
                case true:
                    if(CurrPage > 0)
                    {
                        LocalCurrentPage = CurrPage - 1;
                        ArrowSwitcherDone = true;
                    }
                    break;
            }
            if (ArrowSwitcherDone)
            {
                PlaySoundM(Sounds[0].Clip);
                CurrPage = LocalCurrentPage;
            }
        }
    }
    /// <summary>
    /// True means previous page and false means next page. Returns whether the page actually
    /// changed.
    /// </summary>
    public bool PagesSwitcherMethod(bool LefterRighter)
    {
        bool Switched = false;
        Switcheroo = true;
        Lefter = LefterRighter;
        if (Switcheroo)
        {
            bool ArrowSwitcherDone = false;
            int LocalCurrentPage = CurrPage;
            switch (Lefter)
            {
                case false:
                    if (CurrPage < Pages.Length - 1)
                    {
                        LocalCurrentPage = CurrPage + 1;
                        ArrowSwitcherDone = true;
                    }
                    break;
                case true:
                    if (CurrPage > 0)
                    {
                        LocalCurrentPage = CurrPage - 1;
                        ArrowSwitcherDone = true;
                    }
                    break;
            }
            if (ArrowSwitcherDone)
            {
                PlaySoundM(Sounds[0].Clip);
                CurrPage = LocalCurrentPage;
                Switched = true;
            }
        }
        return Switched;
    }
    void MovingM()
    {
        // When the camera is not cached yet, this frame only looks it up; the snap and the switch
        // to Holding happen on a later frame.
        if (CameraObjt == null)
        {
            CameraObjt = GameObject.FindWithTag("MainCamera");
        }
        else
        {
            KeepMeAtposM();
            CurrState = Staters.Holding;
        }
    }

    void KeepMeAtposM()
    {
        transform.position = CameraObjt.transform.position + CameraOffset;
    }
    void BootingM()
    {
        // Every page is switched off and then only the current page is shown again, on each
        // Booting frame until the wait ends.
        for (int i = 0; i < Pages.Length; i++)
        {
            Pages[i].SetActive(false);
        }
        MakeAllPagesActiveBut();
        if (Time.frameCount > FramesHolder)
        {
            CurrState = Staters.Moving;
        }
    }

    /// <summary>
    /// Hands every page except CurrPage to ObjectCheckDisabler and CurrPage to ObjectCheckEnabler.
    /// </summary>
    void MakeAllPagesActiveBut()
    {
        for (int i = 0; i < Pages.Length; i++)
        {
            if (i != CurrPage)
            {
                Trackingtong.ObjectCheckDisabler(Pages[i]);
            }
            else
            {
                Trackingtong.ObjectCheckEnabler(Pages[CurrPage]);
            }
        }
    }
}
