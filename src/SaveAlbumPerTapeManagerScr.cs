using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI; 

/// <summary>
/// Shows one tape in the save album as unlocked or locked from saved PlayerPrefs values, and flags
/// it as new until NewIconPref holds its expected value.
/// </summary>
public class SaveAlbumPerTapeManagerScr : MonoBehaviour {
    //This checks what mode we are using to check if the sprite on the save book should swing between regular and new.
    public enum TextStates {Inactive,Active};
    /// <summary>
    /// JustOneEnough unlocks when any listed key holds its value, AllMustBeSame when every one
    /// does, AllMustBeDiff when none does. An empty list stays locked in every mode.
    /// </summary>
    public enum PrefCheckModes {JustOneEnough, AllMustBeSame, AllMustBeDiff};
    public PrefCheckModes ActivePrefsCheckMode = PrefCheckModes.JustOneEnough;
    //The Icon that must not be present on the save book to decide if the save book should show the new icon.
    public PrefsBuilderScript NewIconPref;

    //The string that is displayed as part of this save section on the save book.
    //This is just a text label, the game does not actually retrieve this from a save
    //because we do not actually save which level was completed.
    private Text ObjectText;
    //The object that holds the text that displays what to do in this part of the game.
    public GameObject TextObjt;
    private Text MisteryObjectText;
    public GameObject MisteryTextObjt;

    //The sprite for the cassette art. The Active & Inactive Sprites are just 
    //different sprite names on the same sprite atlas.
    private tk2dSprite CasetterSpritter;
    public GameObject CasetteObjt;
    public string InactiveSpriteName;
    public string ActiveSpriteName;

    //The icons for this tape that indicate if it was never played before, or was beat between the last
    //time the tape list was displayed. 
    public GameObject NewIconObjt;

    //Just a group of sprites that were set in the scene that denote physical features that
    //the cassettes should have only be seen when this trape has been played before.
    public GameObject SpriteObjtsAnchor;
    GameObject[] DecorSprites;

    //Just keeping track of which display mode this tape has.
    public TextStates CasetteMode;

    //Other Current States to keep track of.
    public TextStates CurrTextState;
    public TextStates CurrDecorState;

    //The preference keys this tape should check to decide if it should be displayed.
    //Some levels could be thought of as prerequisites for other levels, the
    //keys in this list can resolve to a label, which is displayed, or
    //an item, which is displayed at some delay after it was earned.
    //Ther is a set of prefrence keys that are used in this list to decide
    //what the next order the tapes are picked up.
    public List<PrefsBuilderScript> ActivePrefs = new List<PrefsBuilderScript>();
    //either some, or all of the Preference Keys in this list must be present to display
    //this lable/Item on the scrapbook.
    
    //Use this for initializations
    void Awake () {
        // Components are cached here because Awake runs before the first OnEnable, which uses
        // them.
        CasetterSpritter = CasetteObjt.GetComponent<tk2dSprite>();
        MisteryObjectText = MisteryTextObjt.GetComponent<Text>();
        ObjectText = TextObjt.GetComponent<Text>();
        TextObjt.SetActive(false);

        // GetComponentsInChildren skips inactive children by default, so decor sprites must be
        // active in the scene to be collected. They are switched off right after.
        tk2dSprite[] TempSprtes = SpriteObjtsAnchor.GetComponentsInChildren<tk2dSprite>();
        DecorSprites = new GameObject[TempSprtes.Length];
        for (int i = 0; i < DecorSprites.Length; i++) {
            DecorSprites[i] = TempSprtes[i].gameObject;
            DecorSprites[i].SetActive(false);
        }
        //End Sprite Section
        SpriteObjtsAnchor.SetActive(false);
    }
	
    /// <summary>
    /// Runs every time the page is shown, so the tape reflects the saved values at that moment.
    /// Everything is hidden first so each branch only turns on what it needs.
    /// </summary>
    void OnEnable() {
        //Apparently the text boxes are supposed to disappear when the book is turned.
        
        MisteryTextObjt.SetActive(false);
        TextObjt.SetActive(false);
        for (int i = 0; i < DecorSprites.Length; i++)
        {
            DecorSprites[i].SetActive(false);
        }

        //Check to see if this needs to be set ot inactive,
        //or is this appearing for the first time.
        //Only those checkers should be involved in which
        //mode this is set to.
        if ((!PrefListChecker(ActivePrefs, ActivePrefsCheckMode)))
        {
            CasetterSpritter.SetSprite(InactiveSpriteName);
            // Needs a SaveAlbumManagerSCr on this object or a parent. Locked tapes take its
            // DoneTextAlpha so they read as dimmed.
            CasetterSpritter.color = new Color(Color.white.r, Color.white.g, Color.white.b, GetComponentInParent<SaveAlbumManagerSCr>().DoneTextAlpha);
            MisteryTextObjt.SetActive(true);
            MisteryObjectText.color = new Color(Color.black.r, Color.black.g, Color.black.b, GetComponentInParent<SaveAlbumManagerSCr>().DoneTextAlpha);
            NewIconObjt.SetActive(false);
            CasetteMode = TextStates.Inactive;
            CurrTextState = TextStates.Inactive;
            CurrDecorState = TextStates.Inactive;
        }
        else
        {
            CasetterSpritter.SetSprite(ActiveSpriteName);
            CasetterSpritter.color = new Color(Color.white.r, Color.white.g, Color.white.b, 1.0f);
            TextObjt.SetActive(true);
            ObjectText.color = new Color(Color.black.r, Color.black.g, Color.black.b, 1.0f);
            SpriteObjtsAnchor.SetActive(true);
            for (int i = 0; i < DecorSprites.Length; i++)
            {
                DecorSprites[i].SetActive(true);
            }
            // GetInt returns 0 for a missing key, so with a PrefValue of 0 an unsaved key already
            // counts as seen and no new icon shows.
            if (PlayerPrefs.GetInt(NewIconPref.PrefName) == NewIconPref.PrefValue)
            {
                NewIconObjt.SetActive(false);
            }
            else
            {
                NewIconObjt.SetActive(true);
            }
            CasetteMode = TextStates.Active;
            CurrTextState = TextStates.Active;
            CurrDecorState = TextStates.Active;
        }
    }

    //Use this to check which prefs engine this should be inlisted to check with. This is for the
    //manager script to checker to certain what disables this item can still be placed in the
    //scrollist.
    public bool PrefCheckerForEnable()
    {
        // Lets the manager ask whether this tape is unlocked without running OnEnable.
        return PrefListChecker(ActivePrefs, ActivePrefsCheckMode);
    }

    //This will check to see if the PlayerPrefs exist to figure out of it should be simply
    //set to inactive, or totally removed from list of items to cycles through.
    bool PrefListChecker(List<PrefsBuilderScript> Lister, PrefCheckModes Modert)
    {
        bool Outcome = false;

        switch (Modert)
        {
            case PrefCheckModes.JustOneEnough:
                if (Lister.Count > 0)
                {
                    for (int i = 0; i < Lister.Count; i++ )
                    {
                        // A key that was never saved reads as 0 here, so a PrefValue of 0 matches
                        // it.
                        if (PlayerPrefs.GetInt(Lister[i].PrefName) == Lister[i].PrefValue)
                        {
                            Outcome = true;
                            break;
                        }
                    }
                }
                break;
            case PrefCheckModes.AllMustBeDiff:
                if (Lister.Count > 0)
                {
                    for (int i = 0; i < Lister.Count; i++)
                    {
                        if (PlayerPrefs.GetInt(Lister[i].PrefName) != Lister[i].PrefValue)
                        {
                            // Outcome becomes true only when the loop reaches the last entry
                            // without breaking, so one match anywhere leaves it false.
                            if (i == (Lister.Count - 1))
                            {
                                Outcome = true;
                            }   
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                break;
            case PrefCheckModes.AllMustBeSame:
                if (Lister.Count > 0)
                {
                    for (int i = 0; i < Lister.Count; i++)
                    {
                        if (PlayerPrefs.GetInt(Lister[i].PrefName) == Lister[i].PrefValue)
                        {
                            // Same pattern: true only if every key up to the last one matches.
                            if (i == (Lister.Count - 1))
                            {
                                Outcome = true;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                break;
        }
        return Outcome;
    }
}
