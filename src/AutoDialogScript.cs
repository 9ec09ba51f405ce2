/*
 * Shows a list of dialog entries as an on-screen GUI panel that slides in from above or below the
 * screen. It types each entry's three lines one letter at a time, playing a sound per letter and
 * swapping between two speaker icon frames, then slides back out and disables itself. OnEnable
 * picks a random resting position and off-screen start, clears the typing state and chooses a
 * pitch profile. Update then runs three phases in order: the slide-in while Bounced is false, the
 * typing phase that starts the line coroutines one after another, and the slide-out after the last
 * entry. OnGUI rebuilds every rectangle from BaseRect and Offsets each call and passes positions
 * to the icon and box components, so Offsets needs at least seven entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AutoDialogScript : MonoBehaviour
{ 
    public int GuiDepth;
    int ScrWid;
    int ScreHei;
    /// <summary>
    /// Scales a 1024x768 reference layout to the current screen; it is rebuilt each Update, and
    /// OnGUI draws nothing while it is still all zero, before the first Update.
    /// </summary>
    Matrix4x4 matrix1;
    public float DialogWaitTime;    
    public float OffScreenOffset;
    public float MinBaseOffsetX;
    public float MaxBaseOffsetX;
    public float MinBaseOffsetY;
    public float MaxBaseOffsetY;
    /// <summary>
    /// Spread of the random resting Y around MinBaseOffsetY: one direction gets the full value, the
    /// other a quarter of it.
    /// </summary>
    public float OffsetterDifferY = 80;
    float TargetX;
    float TargetY;
    /// <summary>
    /// Off-screen Y that the panel slides in from and back out to.
    /// </summary>
    float OffTarget;
    public Rect BaseRect;
    public Texture2D DialogBox;
    public float LettersTime;
    public GUIStyle LettersStyle;
    public GUIStyle NameStyle;

    public List<GuiXYoffsets> Offsets = new List<GuiXYoffsets>();
    public List<Texture2D> Icons = new List<Texture2D>();
    public List<DialogBuilder> Dialogs = new List<DialogBuilder>();
    public List<AbcSoundArray> LetterSounds = new List<AbcSoundArray>();

    public int IconNumber;
    /// <summary>
    /// Letters typed between icon frame swaps: 0 swaps on every letter, 1 on every second letter.
    /// </summary>
    public int LetterPerIcon;
    int LettersIconCounter;
    int DialogsNumber;
    public int CurrentDialog;
    public string Name;

    /// <summary>
    /// Text shown so far for each line; each typing coroutine adds one character per step, and
    /// OnGUI draws these strings.
    /// </summary>
    string FirstLine;
    string SecondLine;
    string ThirdLine;

    /// <summary>
    /// Update runs every frame while a typing coroutine runs over many frames, so the Started flags
    /// stop a line's coroutine being launched twice, and each Complete flag lets the next line
    /// begin.
    /// </summary>
    bool Skipped;
    bool StartedFirst;
    bool FirstLineComplete;
    bool StartedSecond;
    bool SecondLineComplete;
    bool StartedThird;
    bool ThirdLineComplete;
    bool NextDialog;

    Explore_Movement.Player_States State;
    string Letter;

    public DialogIconScript Iconner;
    public DialogBoxScript Boxer;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public AnimationCurve BounceCurve;
    /// <summary>
    /// Slots 0 and 1 take the icon and box Y in Awake; slots 2 and 3 hold the start and end time of
    /// the current slide, read through InverseLerp.
    /// </summary>
    public float[] ObjectsYs;
    public float BounceTime;
    public bool Bounced;
    public bool StartDebounce;
    public bool DeBounced;
    DialogPitchShiftBuilder ActingPitcher;

    public DialogsTypes TypeOfDialog;

    void Awake()
    {
        // Needs a DialogScript on the same object for the letter sounds.
        LetterSounds = GetComponent<DialogScript>().LetterSounds;
        BounceCurve = GetComponent<DialogScript>().BounceCurve;

        // A stored value of 1 selects 0.04 s per letter with a swap every second letter; any other
        // value, including 0 when the key is absent, selects 0.06 s with a swap on every letter.
        int PrefTime = PlayerPrefs.GetInt("DialogsLetterSpeed");
        if (PrefTime == 1)
        {
            LettersTime = 0.04f;
            LetterPerIcon = 1;
        }
        else
        {
            LettersTime = 0.06f;
            LetterPerIcon = 0;
        }

        Icons.Clear();
        // A texture's position in Icons is the icon number that dialog entries use; Resources.Load
        // gives null for a missing file, so that index holds null.
        for (int i = 0; i < 164; i++)
        {
            Texture2D TempTe = Resources.Load<Texture2D>("Character Icons/Icon " + i.ToString());
            Icons.Add(TempTe);
        }        

        // Replaces the curve copied from DialogScript, and needs an object tagged "Item Database"
        // that carries a DialogCurveHolder.
        DialogCurveHolder GetCurveDB = GameObject.FindGameObjectWithTag("Item Database").GetComponent<DialogCurveHolder>();
        BounceCurve = GetCurveDB.BounceCurve;
        BounceTime = GetCurveDB.BounceTime;

        // Iconner, Boxer and ObjectsYs are set only when both components exist, and OnEnable,
        // Update and OnGUI use all three.
        if (GetComponent<DialogIconScript>() && GetComponent<DialogBoxScript>())
        {
            Iconner = GetComponent<DialogIconScript>();
            Boxer = GetComponent<DialogBoxScript>();
            TestUpM();
            ObjectsYs = new float[5] { Iconner.IconPosY, Boxer.BoxPosY, 0, 0, 0 };
        }        
    }

    void TestUpM()
    {
        switch (TypeOfDialog)
        {
            case DialogsTypes.Normal:
                break;

            case DialogsTypes.Queen:
                break;           
        }
    }

    void OnEnable ()
    {
        CurrentDialog = 0;
        Bounced = false;
        StartDebounce = false;
        DeBounced = false;
        LettersIconCounter = 0;
        DialogsNumber = Dialogs.Count;
        TargetX = UnityEngine.Random.Range(MinBaseOffsetX, MaxBaseOffsetX);
        // Only results 0 and 1 set TargetY. With OffsetterDifferY at 80, case 0 adds between -20
        // and +80 to MinBaseOffsetY and case 1 adds between -80 and +20; GUI y grows downward.
        switch (Trackingtong.RandomizerMethod(2,0,2000,0))
        {
            case 0:
                TargetY = MinBaseOffsetY + UnityEngine.Random.Range(-OffsetterDifferY * 0.25f, OffsetterDifferY);
                break;

            case 1:
                TargetY = MinBaseOffsetY + UnityEngine.Random.Range(-OffsetterDifferY, OffsetterDifferY * 0.25f);
                break;
        }

        BaseRect.x = TargetX;
        // The integer range gives 0 to 99, so 51 of the 100 values start the panel above the
        // screen and 49 start it below.
        int RandomizerD = UnityEngine.Random.Range(0, 100);
        if (RandomizerD <= 50)
        {
            OffTarget = 0 - OffScreenOffset;
        }
        else
        {
            OffTarget = Screen.height + OffScreenOffset;
        }
        BaseRect.y = OffTarget;

        Rect BarA = new Rect(BaseRect.x + Offsets[0].OffsetX, BaseRect.y + Offsets[0].OffsetY, 0, 0);
        Rect BarB = new Rect(BaseRect.x + Offsets[1].OffsetX, BaseRect.y + Offsets[1].OffsetY, 0, 0);
        Rect BarC = new Rect(BaseRect.x + Offsets[2].OffsetX, BaseRect.y + Offsets[2].OffsetY, 0, 0);
        Rect BarD = new Rect(BaseRect.x + Offsets[3].OffsetX, BaseRect.y + Offsets[3].OffsetY, 0, 0);
        // Only BarE and BarF are used here, to place the icon and box before the first OnGUI.
        Rect BarE = new Rect(BaseRect.x + Offsets[4].OffsetX, BaseRect.y + Offsets[4].OffsetY, Iconner.IconSizeX, Iconner.IconSizeY);
        Rect BarF = new Rect(BaseRect.x + Offsets[5].OffsetX, BaseRect.y + Offsets[5].OffsetY, Iconner.IconSizeX, Iconner.IconSizeY);

        FirstLine = string.Empty;
        SecondLine = string.Empty;
        ThirdLine = string.Empty;
        Name = string.Empty;
        
        Iconner.IconPosX = BarE.x;
        Iconner.IconPosY = BarE.y;
        Boxer.BoxPosX = BarF.x;
        Boxer.BoxPosY = BarF.y;

        // Finds where the current icon sits in Icons; if it appears twice, the last match wins.
        for (int i = 0; i < Icons.Count; i++)
        {
            if (Iconner.Icon == Icons[i])
            {
                IconNumber = i;
            }
        }

        GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
        Iconner.Icon = null;
        Boxer.enabled = true;
        Iconner.enabled = true;
        // The first entry's icon is shown from the start, so Dialogs must not be empty.
        Iconner.Icon = Icons[Dialogs[CurrentDialog].Icon];
        // Starts the slide-in clock, which runs for BounceTime seconds from now.
        ObjectsYs[2] = Time.time;
        ObjectsYs[3] = Time.time + BounceTime;

        FirstLine = string.Empty;
        SecondLine = string.Empty;
        ThirdLine = string.Empty;

        Skipped = false;
        StartedFirst = false;
        FirstLineComplete = false;
        StartedSecond = false;
        SecondLineComplete = false;
        StartedThird = false;
        ThirdLineComplete = false;
        NextDialog = false;

        ActingPitcMakerM();
    }

    /// <summary>
    /// Takes the first profile in the list from FindListOfOverPitcherM whose SpeakerName matches
    /// the current entry's Name. If Dialogs is empty, the index is past the end, or no name
    /// matches, it uses a new default DialogPitchShiftBuilder, so LetterSoundSelect always has one.
    /// It is called only from OnEnable, so the first entry's speaker sets the pitch for the whole
    /// run.
    /// </summary>
    void ActingPitcMakerM()
    {
        bool Success = false;
        if (CurrentDialog <= Dialogs.Count - 1)
        {
            List<DialogPitchShiftBuilder> TempList = Trackingtong.FindListOfOverPitcherM();
            if (TempList.Count > 0)
            {
                for (int i = 0; i < TempList.Count; i++)
                {
                    if (Dialogs[CurrentDialog].Name == TempList[i].SpeakerName)
                    {
                        ActingPitcher = TempList[i];
                        Success = true;
                        break;
                    }
                }
            }           
        }

        if (!Success)
        {
            ActingPitcher = new DialogPitchShiftBuilder();
        }
    }

    void Update ()
    {
        var resY = 768;
        var resX = 1024;
        matrix1 = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / (float)resX, Screen.height / (float)resY, 1));
        ScrWid = Screen.width;
        ScreHei = Screen.height;

        if (!Bounced)
        {
            if (Time.time <= ObjectsYs[3])
            {
                switch(TypeOfDialog)
                {                    
                    case DialogsTypes.Normal:
                        // t runs from 0 to 1 over the slide, and Y moves from OffTarget toward
                        // TargetY plus the curve-scaled Offsets[6].OffsetY overshoot. Example:
                        // OffTarget -100, TargetY 300, offset 40, curve value 1 and t 0.5 give
                        // Lerp(-100, 340, 0.5) = 120.
                        BaseRect.y = Mathf.Lerp(OffTarget, TargetY + (Offsets[6].OffsetY * BounceCurve.Evaluate(Mathf.InverseLerp(ObjectsYs[2], ObjectsYs[3], Time.time))), Mathf.InverseLerp(ObjectsYs[2], ObjectsYs[3], Time.time));
                        break;

                    case DialogsTypes.Queen:
                       
                        break;
                }
            }
            else
            {
                switch (TypeOfDialog)
                {
                    case DialogsTypes.Normal:
                        // Snapping to TargetY makes the resting point exact, whatever the curve's
                        // end value or the timing of the last frame.
                        BaseRect.y = TargetY;
                        break;

                    case DialogsTypes.Queen:
                        
                        break;
                }
                Bounced = true;
            }
        }

        else if (Bounced == true && StartDebounce == false)
        {
            if (NextDialog == false)
            {
                // Until the entry begins typing, shows its icon and takes that icon's index as the
                // base frame; IconsSwitchingM alternates between this index and the next one.
                if (StartedFirst == false && CurrentDialog < Dialogs.Count)
                {
                    Iconner.Icon = Icons[Dialogs[CurrentDialog].Icon];

                    for (int i = 0; i < Icons.Count; i++)
                    {
                        if (Iconner.Icon == Icons[i])
                        {
                            IconNumber = i;
                        }
                    }
                }
                
                
                Name = Dialogs[CurrentDialog].Name;

                // These run every frame and start at most one new line each time, in the order
                // first, second, third.
                if (FirstLineComplete == false && !StartedFirst)
                {
                    StartCoroutine(FirstLineTypping());
                }

                if (FirstLineComplete == true && !StartedSecond)
                {
                    StartCoroutine(SecondLineTypping());
                }

                if (SecondLineComplete == true && !StartedThird)
                {
                    StartCoroutine(ThirdLineTypping());
                }
            }
            

            // NextDialog is set by WaitToNext once the third line is done; the base frame is put
            // back so the icon does not stay on the alternate frame.
            if (NextDialog == true)
            {
                if (GetComponent<DialogIconScript>().Icon != Icons[IconNumber])
                {
                    GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
                }
                // On the last entry, starts the slide-out, which takes half of BounceTime.
                if (CurrentDialog == Dialogs.Count - 1)
                {
                    ObjectsYs[2] = Time.time;
                    ObjectsYs[3] = ObjectsYs[2] + (BounceTime / 2);
                    StartDebounce = true;
                }
                else if (CurrentDialog < Dialogs.Count)
                {
                    // Moves to the next entry and clears its text and flags, so the next frame
                    // starts typing its first line.
                    Skipped = false;
                    CurrentDialog += 1;
                    FirstLine = string.Empty;
                    SecondLine = string.Empty;
                    ThirdLine = string.Empty;

                    StartedFirst = false;
                    FirstLineComplete = false;
                    StartedSecond = false;
                    SecondLineComplete = false;
                    StartedThird = false;
                    ThirdLineComplete = false;
                    NextDialog = false;
                }
            }
        }

        else if (Bounced == true && StartDebounce == true)
        {
            if (DeBounced == false)
            {
                if (Time.time <= ObjectsYs[3])
                {
                    // Mirrors the slide-in, starting at TargetY and moving toward OffTarget with
                    // the same curve-scaled overshoot.
                    BaseRect.y = Mathf.Lerp(TargetY, OffTarget + (Offsets[6].OffsetY * BounceCurve.Evaluate(Mathf.InverseLerp(ObjectsYs[2], ObjectsYs[3], Time.time))), Mathf.InverseLerp(ObjectsYs[2], ObjectsYs[3], Time.time));
                }
                else
                {
                    DeBounced = true;
                }
            }
            else
            {
                // Runs the frame after the slide-out time has passed.
                EndingM();
            }
        }
    }

    /// <summary>
    /// Turning this component off again means the next enable runs OnEnable and starts from the
    /// first entry.
    /// </summary>
    void EndingM()
    {
        Iconner.enabled = false;
        Boxer.enabled = false;
        this.enabled = false;
    }

    void MakeValueM(float CheckValue, float MakeValue)
    {
        if (CheckValue != MakeValue)
        {
            CheckValue = MakeValue;
        }
    }

    /// <summary>
    /// Example with LetterPerIcon 1: the first call only raises the counter to 1, and the second
    /// call swaps the frame and resets it, so frames swap every second letter. If IconNumber is the
    /// last index, there is no second frame and the base frame is kept. An icon that matches
    /// neither frame is left unchanged.
    /// </summary>
    void IconsSwitchingM()
    {
        if (LettersIconCounter >= LetterPerIcon)
        {
            if (Icons.Count > IconNumber + 1)
            {
                if (GetComponent<DialogIconScript>().Icon == Icons[IconNumber])
                {
                    GetComponent<DialogIconScript>().Icon = Icons[IconNumber + 1];
                }
                else if (GetComponent<DialogIconScript>().Icon == Icons[IconNumber + 1])
                {
                    GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
                }
            }
            else
            {
                if (GetComponent<DialogIconScript>().Icon != Icons[IconNumber])
                {
                    GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
                }
            }
            LettersIconCounter = 0;
        }
        else
        {
            LettersIconCounter += 1;
        }
    }

    /// <summary>
    /// An empty line is marked done at once, so the second line starts on the next frame. Otherwise
    /// each letter is added, the icon is swapped and a sound plays when an AudioSource is present
    /// (waiting one extra frame), and then it waits LettersTime. The line is marked done only after
    /// the last letter's wait.
    /// </summary>
    IEnumerator FirstLineTypping()
    {
        if (Dialogs[CurrentDialog].Line1 == string.Empty)
        {
            StartedFirst = true;
            FirstLineComplete = true;
        }
        else
        {
            StartedFirst = true;
            foreach (char letter in Dialogs[CurrentDialog].Line1.ToCharArray())
            {
                FirstLine = FirstLine + letter;
                IconsSwitchingM();
                Letter = letter.ToString();
                if (GetComponent<AudioSource>() != null)
                {
                    LetterSoundSelect(Letter);
                    yield return 0;
                }
                yield return new WaitForSeconds(LettersTime);
                if (FirstLine.ToCharArray().Length == Dialogs[CurrentDialog].Line1.ToCharArray().Length)
                {
                    FirstLineComplete = true;
                }
            }
        }
    }

    /// <summary>
    /// Works the same way as the first line, and its completion lets the third line start.
    /// </summary>
    IEnumerator SecondLineTypping()
    {
        if (Dialogs[CurrentDialog].Line2 == string.Empty)
        {
            StartedSecond = true;
            SecondLineComplete = true;
        }
        else
        {
            StartedSecond = true;
            foreach (char letter in Dialogs[CurrentDialog].Line2.ToCharArray())
            {
                SecondLine = SecondLine + letter;
                IconsSwitchingM();
                Letter = letter.ToString();
                if (GetComponent<AudioSource>() != null)
                {
                    LetterSoundSelect(Letter);
                    yield return 0;
                }
                yield return new WaitForSeconds(LettersTime);
                if (SecondLine.ToCharArray().Length == Dialogs[CurrentDialog].Line2.ToCharArray().Length)
                {
                    SecondLineComplete = true;
                }
            }
        }        
    }

    /// <summary>
    /// Works like the other lines, but when it finishes it starts WaitToNext once, guarded by
    /// ThirdLineComplete, and puts back the base icon frame.
    /// </summary>
    IEnumerator ThirdLineTypping()
    {
        if (Dialogs[CurrentDialog].Line3 == string.Empty)
        {
            StartedThird = true;
            if (!ThirdLineComplete)
            {
                StartCoroutine(WaitToNext());
            }
            ThirdLineComplete = true;

            if (GetComponent<DialogIconScript>().Icon != Icons[IconNumber])
            {
                GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
            }
        }
        else
        {
            StartedThird = true;
            foreach (char letter in Dialogs[CurrentDialog].Line3.ToCharArray())
            {
                ThirdLine = ThirdLine + letter;
                IconsSwitchingM();
                Letter = letter.ToString();
                if (GetComponent<AudioSource>() != null)
                {                    
                    LetterSoundSelect(Letter);
                    yield return 0;
                }
                yield return new WaitForSeconds(LettersTime);
                if (ThirdLine.ToCharArray().Length == Dialogs[CurrentDialog].Line3.ToCharArray().Length)
                {
                    if (!ThirdLineComplete)
                    {
                        StartCoroutine(WaitToNext());
                    }
                    ThirdLineComplete = true;

                    if (GetComponent<DialogIconScript>().Icon != Icons[IconNumber])
                    {
                        GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Waits DialogWaitTime after the third line so the finished entry stays readable before Update
    /// moves on.
    /// </summary>
    IEnumerator WaitToNext()
    {
        CurrentDialog = CurrentDialog;
        yield return new WaitForSeconds(DialogWaitTime);
        NextDialog = true;
    }

    void OnGUI()
    {
        GUI.depth = GuiDepth;
        if (matrix1 != Matrix4x4.zero)
        {
            GUI.matrix = matrix1;

            Rect BarA = new Rect(BaseRect.x + Offsets[0].OffsetX, BaseRect.y + Offsets[0].OffsetY, 0, 0);
            Rect BarB = new Rect(BaseRect.x + Offsets[1].OffsetX, BaseRect.y + Offsets[1].OffsetY, 0, 0);
            Rect BarC = new Rect(BaseRect.x + Offsets[2].OffsetX, BaseRect.y + Offsets[2].OffsetY, 0, 0);
            Rect BarD = new Rect(BaseRect.x + Offsets[3].OffsetX, BaseRect.y + Offsets[3].OffsetY, 0, 0);
            Rect BarE = new Rect(BaseRect.x + Offsets[4].OffsetX, BaseRect.y + Offsets[4].OffsetY, Iconner.IconSizeX, Iconner.IconSizeY);
            Rect BarF = new Rect(BaseRect.x + Offsets[5].OffsetX, BaseRect.y + Offsets[5].OffsetY, Boxer.BoxSizeX, Boxer.BoxSizeY);
            Iconner.IconPosX = BarE.x;
            Iconner.IconPosY = BarE.y;
            Boxer.BoxPosX = BarF.x;
            Boxer.BoxPosY = BarF.y;

            // Text is drawn only in the typing phase, so the panel slides in and out without its
            // labels.
            if (Bounced == true && StartDebounce == false)
            {
                GUI.Label(BarA, FirstLine, LettersStyle);
                GUI.Label(BarB, SecondLine, LettersStyle);
                GUI.Label(BarC, ThirdLine, LettersStyle);
                GUI.Label(BarD, Name, NameStyle);
            }
        }
    }

    /// <summary>
    /// Plays the first LetterSounds entry whose Letter string exactly matches the typed character
    /// and has a sound, at the chosen pitch. Matches with a null sound are skipped and the search
    /// goes on; a letter with no match stays silent.
    /// </summary>
    void LetterSoundSelect(string EnteredLetter)
    {
        for (int i = 0; i < LetterSounds.Count; i++)
        {
            if (EnteredLetter == LetterSounds[i].Letter)
            {
                if (LetterSounds[i].Sound != null)
                {
                    Trackingtong.PlayOneShotOnSecondaryPitch(LetterSounds[i].Sound, ActingPitcher.Pitcher);
                    break;
                }                
            }
        }
    }

    public enum DialogsTypes
    {
        Normal,
        Queen,
    }
}
