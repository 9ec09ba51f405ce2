/*
 * Controls one journal entry. Each time it is enabled it reads PlayerPrefs through two condition
 * lists: StartPrefs decides whether the entry shows at all and DonePrefs whether it counts as
 * done. From these it shows or hides the text, the checkmark and the decor sprites under
 * SpriteObjtsAnchor, and it fades done text to the page's DoneTextAlpha. Awake must run first,
 * since it caches the text component and decor arrays that OnEnable uses.
 */
using System.Collections.Generic;
using UnityEngine;
using tk2dRuntime.TileMap;
using UnityEngine.UI;

public class JournalPerItemManagerScr : MonoBehaviour {

    public PrefCheckModes StartPrefsCheckMode;
    public PrefCheckModes DonePrefsCheckMode;
    public List<PrefsBuilderScript> StartPrefs = new List<PrefsBuilderScript>();
    public List<PrefsBuilderScript> DonePrefs = new List<PrefsBuilderScript>();

    public Text ObjectText;
    public GameObject TextObjt;
    public GameObject CheckmarkObjt;

    public GameObject SpriteObjtsAnchor;
    private GameObject[] DecorSprites;
    private JournalDecorSpriteScr[] DecorScrs;
    public enum DecorSpriteModes
    {
        OnFromStart, OnWhenDone
    }

    public TextStates CurrTextState;
    public enum TextStates
    {
        Inactive, Active, Done
    }

    public CheckmarkModes CheckmarkMode;
    public enum CheckmarkModes
    {
        CheckmarkWhileActive, CheckmarkOnDone
    }

    public DecorStates CurrDecorState;
    public enum DecorStates
    {
        Inactive, Active
    }

    public enum PrefCheckModes
    {
        JustOneEnough, AllMustBeSame, AllMustBeDiff
    }

    // Use this for initialization
    private void Awake()
    {
        // Without an assigned checkmark, the child named "Item Check" is used; if several share
        // that name, the last one found wins.
        if(CheckmarkObjt == null)
        {
            Transform[] Allransforms = GetComponentsInChildren<Transform>();
            if(Allransforms.Length > 0)
            {
                for (int i = 0; i < Allransforms.Length; i++)
                {
                    if (Allransforms[i].name == "Item Check")
                    {
                        CheckmarkObjt = Allransforms[i].gameObject;
                    }
                }
            }
        }
        ObjectText = TextObjt.GetComponent<Text>();

        DecorScrs = SpriteObjtsAnchor.GetComponentsInChildren<JournalDecorSpriteScr>();
        DecorSprites = new GameObject[DecorScrs.Length];
        for (int i = 0; i < DecorSprites.Length; i++)
        {
            DecorSprites[i] = DecorScrs[i].gameObject;
        }

        // Everything starts hidden, and OnEnable repeats this reset so each opening rebuilds
        // visibility from the current prefs.
        TextObjt.SetActive(false);
        if (CheckmarkObjt != null)
        {
            CheckmarkObjt.SetActive(false);
        }
        for (int i = 0; i < DecorSprites.Length; i++)
        {
            DecorSprites[i].SetActive(false);
        }
    }

    void OnEnable()
    {
        TextObjt.SetActive(false);
        // The text starts at full opacity; only done entries get their alpha lowered at the end of
        // this method.
        Color ColorHolder = ObjectText.color;
        ColorHolder.a = 1f;

        if (CheckmarkObjt != null)
        {
            CheckmarkObjt.SetActive(false);
        }
        for (int i = 0; i < DecorSprites.Length; i++)
        {
            DecorSprites[i].SetActive(false);
        }

        // A done entry still needs its start conditions met; if DonePrefs pass but StartPrefs
        // fail, the entry stays hidden.
        if (PrefListChecker(DonePrefs, DonePrefsCheckMode))
        {
            if (PrefListChecker(StartPrefs, StartPrefsCheckMode))
            {
                TextObjt.SetActive(true);
                CurrTextState = TextStates.Done;
                // Comparing with 0 matches CheckmarkWhileActive, the first enum value, so in the
                // done case the checkmark shows in either mode.
                if (CheckmarkMode == CheckmarkModes.CheckmarkOnDone || CheckmarkMode == 0)
                {
                    if (CheckmarkObjt != null)
                    {
                        CheckmarkObjt.SetActive(true);
                    }
                }
                for (int i = 0; i < DecorSprites.Length; i++)
                {
                    // DecorMode 0 is OnFromStart, so once the entry is done every decor sprite
                    // shows.
                    if (DecorScrs[i].DecorMode == 0 || DecorScrs[i].DecorMode == DecorSpriteModes.OnWhenDone)
                    {
                        DecorSprites[i].SetActive(true);
                        if (CurrDecorState != DecorStates.Active)
                        {
                            CurrDecorState = DecorStates.Active;
                        }
                    }
                }
            }
            else
            {
                CurrTextState = TextStates.Inactive;
                CurrDecorState = DecorStates.Inactive;
            }
        }
        else
        {
            if (PrefListChecker(StartPrefs, StartPrefsCheckMode))
            {
                TextObjt.SetActive(true);
                CurrTextState = TextStates.Active;
                // While the entry is only active, the checkmark shows only in CheckmarkWhileActive
                // mode, and only OnFromStart decor sprites appear.
                if (CheckmarkMode == 0)
                {
                    if (CheckmarkObjt != null)
                    {
                        CheckmarkObjt.SetActive(true);
                    }
                }
                for (int i = 0; i < DecorSprites.Length; i++)
                {
                    
                    if (DecorScrs[i].DecorMode == 0)
                    {
                        DecorSprites[i].SetActive(true);
                        if (CurrDecorState != DecorStates.Active)
                        {
                            CurrDecorState = DecorStates.Active;
                        }
                    }
                }
            }
            else
            {
                CurrTextState = TextStates.Inactive;
                CurrDecorState = DecorStates.Inactive;
            }
        }

        if (CurrTextState == TextStates.Done)
        {
                // Done text uses the alpha set on the parent journal manager, which must exist
                // above this entry.
                ColorHolder.a = GetComponentInParent<PlayerJournalManagerScr>().DoneTextAlpha;
        }
        ObjectText.color = ColorHolder;
    }

    /// <summary>
    /// Tells callers whether the start conditions currently hold, without changing any visibility.
    /// </summary>
    public bool PrefCheckerForEnable()
    {
        if(PrefListChecker(StartPrefs, StartPrefsCheckMode))
        {
            return true;
        }else
        {
            return false;
        }
    }

    /// <summary>
    /// Every mode returns false for an empty list. JustOneEnough is true when any entry's stored
    /// int equals its PrefValue, AllMustBeSame when all do and AllMustBeDiff when none do, and a
    /// missing key reads as 0. Example: with three entries where only the second matches, these
    /// give true, false and false, the last two loops stopping at index 1.
    /// </summary>
    bool PrefListChecker(List<PrefsBuilderScript> Lister, PrefCheckModes Modert)
    {
        bool ToReturn = false;
        switch(Modert)
        {
            case PrefCheckModes.JustOneEnough:
                if(Lister.Count > 0)
                {
                    for(int i = 0; i < Lister.Count; i++)
                    {
                        if(PlayerPrefs.GetInt(Lister[i].PrefName) == Lister[i].PrefValue)
                        {
                            ToReturn = true;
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
                        if (PlayerPrefs.GetInt(Lister[i].PrefName) == Lister[i].PrefValue)
                        {
                            break;
                        }
                        else if( i == Lister.Count -1)
                        {
                            // True is set only on reaching the last index without a break, so one
                            // match anywhere leaves the result false.
                            ToReturn = true;
                        }
                    }
                }
                break;
            case PrefCheckModes.AllMustBeSame:
                if (Lister.Count > 0)
                {
                    for (int i = 0; i < Lister.Count; i++)
                    {
                        if (PlayerPrefs.GetInt(Lister[i].PrefName) != Lister[i].PrefValue)
                        {
                            break;
                        }
                        else if( i == Lister.Count-1)
                        {
                            ToReturn = true;
                        }

                    }
                }
                break;
        }
        return ToReturn;
    }
}
