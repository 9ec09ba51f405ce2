/*
 * Shows a pop-up box on screen with up to four text lines taken from the item database. The box
 * slides vertically into place, holds for a random time, slides away, and then hands itself back
 * to the object pool. OnEnable copies the four lines and counts the non-empty ones to pick a
 * layout. It also resets the vertical offset. Update cycles the box textures on a timer and steps
 * a three-state machine: Downing, Holding, Leaving. OnGUI draws the current texture with the
 * labels spaced around the box centre. All timings and offsets live in fixed slots of the Values
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PickUpLinersFabScr : MonoBehaviour {

    /// <summary>
    /// Found in Awake by the "Item Database" tag. OnEnable reads its Liner1 to Liner4 fields, so
    /// that object must exist before this one is enabled.
    /// </summary>
    private ItemDatabase Baser;

    // Stringer Components
    public int GuiDepther;

    public Rect MainRect;
    Rect CurrRect;

    public Texture2D[] BoxTextures;
    int CurrBoxer;

    public GUIStyle LettersStyle;

    /// <summary>
    /// The constructor capacity creates no entries. OnEnable writes indexes 0 to 3 directly, so the
    /// list must already hold at least four entries, for example from the inspector.
    /// </summary>
    public List<string> Stringers = new List<string>(4);
    public enum LineTypers {
        OneLiner,
        TwoLiner,
        ThreeLiner,
        FourLiner,
        Noner
    }
    public LineTypers LineTyper;

    /// <summary>
    /// Read by fixed index up to 12. Slot 2 caches the current time, 4 is the live vertical offset
    /// and 3 its starting value. Slot 0 is the hold deadline, 1 the next texture change, 7 the exit
    /// target, 8 and 9 the random hold range, 10 the texture interval, 11 the line spacing and 12
    /// the box's extra y shift.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public enum Staters {
        Downing,
        Holding,
        Leaving 
    }
    public Staters CurrState;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Filled by ScreenMatrixAdjuster in Awake and again every Update, then applied as GUI.matrix
    /// in OnGUI.
    /// </summary>
    Matrix4x4 Matrixt;
    void Awake() {
        Baser = GameObject.FindWithTag("Item Database").GetComponent<ItemDatabase>();
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
    }
    
    void OnEnable(){
        CurrBoxer = 0;
        Stringers[0] = Baser.Liner1;
        Stringers[1] = Baser.Liner2;
        Stringers[2] = Baser.Liner3;
        Stringers[3] = Baser.Liner4;
        LineModeCheckerM();
        // A recycled instance keeps its last offset, so it is reset to the starting value each
        // time the object is enabled again.
        Values[4].ParamValue = Values[3].ParamValue;
        // Builds the rect now so the first OnGUI has a valid position before Update runs.
        RectUpdaterM();
        CurrState = Staters.Downing;
    }

    void Update() {
        // Referencings and either rest or update ui
        RectUpdaterM();
        Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
        // More basic floaters to update
        Values[2].ParamValue = Time.time;

        // Anims stepper thingy
        BoxUpdaterM();

        switch(CurrState){
            case Staters.Downing:
                // When LerpOffsetToM reports the offset has reached 0, the hold deadline is set to
                // now plus a random span. Example: at time 10 with a range of 2 to 3, the box
                // leaves at some time between 12 and 13.
                if(Trackingtong.LerpOffsetToM(ref Values[4].ParamValue, 0f, Values[6].ParamValue, Values[5].ParamValue)){
                    Values[0].ParamValue = Values[2].ParamValue + Random.Range(Values[8].ParamValue, Values[9].ParamValue);
                    CurrState = Staters.Holding;
                }
                break;
            case Staters.Holding:
                // Stays in place until the cached time passes the deadline set when Downing
                // finished.
                if(Values[2].ParamValue > Values[0].ParamValue){
                    CurrState = Staters.Leaving;
                }
                break;
            case Staters.Leaving:
                // Moves the offset toward Values[7]. Once that finishes, the object is returned to
                // ObjectPool instead of destroyed, which is why OnEnable resets state.
                if(Trackingtong.LerpOffsetToM(ref Values[4].ParamValue, Values[7].ParamValue, Values[6].ParamValue, Values[5].ParamValue)) {
                    ObjectPool.Recycle(transform);
                }
                break;
        }
    }

    void OnGUI() {
        GUI.depth = GuiDepther;
        GUI.matrix = Matrixt;

        // Only the box texture gets the Values[12] shift; the labels in LinesDrawerM use the
        // unshifted CurrRect.
        GUI.DrawTexture(new Rect(CurrRect.x, CurrRect.y + Values[12].ParamValue, CurrRect.width, CurrRect.height), BoxTextures[CurrBoxer]);
        LinesDrawerM();

    }

    /// <summary>
    /// Centres the lines on CurrRect.y using spacing s = Values[11]. Two lines sit at -s/2 and
    /// +s/2, three at -s, 0 and +s, and four at -1.5s, -0.5s, +0.5s and +1.5s. With s = 20 and four
    /// lines that gives -30, -10, +10, +30. Noner draws no text.
    /// </summary>
    void LinesDrawerM() {
        switch(LineTyper){
            case LineTypers.OneLiner:
                GUI.Label(CurrRect, Stringers[0], LettersStyle);
                break;
            case LineTypers.TwoLiner:
                GUI.Label(new Rect(CurrRect.x, CurrRect.y - Values[11].ParamValue / 2, CurrRect.width, CurrRect.height), Stringers[0], LettersStyle);
                GUI.Label(new Rect(CurrRect.x, CurrRect.y + Values[11].ParamValue / 2, CurrRect.width, CurrRect.height), Stringers[1], LettersStyle);
                break;
            case LineTypers.ThreeLiner:
                GUI.Label(new Rect(CurrRect.x, CurrRect.y - Values[11].ParamValue, CurrRect.width, CurrRect.height), Stringers[0], LettersStyle);
                GUI.Label(new Rect(CurrRect.x, CurrRect.y, CurrRect.width, CurrRect.height), Stringers[1], LettersStyle);
                GUI.Label(new Rect(CurrRect.x, CurrRect.y + Values[11].ParamValue, CurrRect.width, CurrRect.height), Stringers[2], LettersStyle);
                break;
            case LineTypers.FourLiner:
                GUI.Label(new Rect(CurrRect.x, CurrRect.y - Values[11].ParamValue * 1.5f, CurrRect.width, CurrRect.height), Stringers[0], LettersStyle);
                GUI.Label(new Rect(CurrRect.x, CurrRect.y - Values[11].ParamValue * 0.5f, CurrRect.width, CurrRect.height), Stringers[1], LettersStyle);
                GUI.Label(new Rect(CurrRect.x, CurrRect.y + Values[11].ParamValue * 0.5f, CurrRect.width, CurrRect.height), Stringers[2], LettersStyle);
                GUI.Label(new Rect(CurrRect.x, CurrRect.y + Values[11].ParamValue * 1.5f, CurrRect.width, CurrRect.height), Stringers[3], LettersStyle);
                break;
        }
    }

    /// <summary>
    /// Advances to the next texture once the cached time passes Values[1], wrapping to 0 after the
    /// last one. For example, three textures go 0, 1, 2, 0. It then schedules the next change
    /// Values[10] seconds later.
    /// </summary>
    void BoxUpdaterM(){
        if(Values[2].ParamValue > Values[1].ParamValue){
            if(CurrBoxer < BoxTextures.Length - 1){
                CurrBoxer++;
            }
            else {
                CurrBoxer = 0;
            }

            Values[1].ParamValue = Values[2].ParamValue + Values[10].ParamValue;
        }
    }

    void RectUpdaterM(){
        // MainRect.x and y are halved to get a centre point, and the box is centred on it.
        // Example: MainRect (1280, 720, 400, 100) gives x = 440 and y = 310 plus the Values[4]
        // offset.
        CurrRect = new Rect(MainRect.x / 2 - MainRect.width / 2, MainRect.y / 2 - MainRect.height / 2 + Values[4].ParamValue, MainRect.width, MainRect.height);
    }

    void LineModeCheckerM() {
        // Noner stays selected when no line is non-empty, or when the count exceeds four because
        // the list is longer than four.
        LineTyper = LineTypers.Noner;

        int TrueLiner = 0;
        for(int i = 0; i < Stringers.Count; i++)
        {
            if(Stringers[i].Length > 0){
                TrueLiner +=1;
            }
        }

        switch(TrueLiner){
            case 1:
                LineTyper = LineTypers.OneLiner;
                break;
            case 2:
                LineTyper = LineTypers.TwoLiner;
                break;
            case 3:
                LineTyper = LineTypers.ThreeLiner;
                break;
            case 4:
                LineTyper = LineTypers.FourLiner;
                break;
        }
    }

}
