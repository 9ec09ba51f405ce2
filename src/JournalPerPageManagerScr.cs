/*
 * Collects the journal entry managers under a page and records each entry's object and starting
 * local position, with a per-entry missing flag, and has a helper that counts line breaks in a
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class JournalPerPageManagerScr : MonoBehaviour {

    public GameObject[] Items;
    JournalPerItemManagerScr[] ItemsScr;

    Vector3[] OriginalPoosers;
    Vector3[] TempPoosers;
    bool[] MissingPos;

    int LineCounter;



    // Use this for initialization
    void Awake()
    {
        // Items is rebuilt from the managers found, replacing any inspector assignment, and all
        // the per-entry arrays share its length.
        ItemsScr = GetComponentsInChildren<JournalPerItemManagerScr>();

        Items = new GameObject[ItemsScr.Length];
        OriginalPoosers = new Vector3[Items.Length];
        TempPoosers = new Vector3[OriginalPoosers.Length];
        MissingPos = new bool[Items.Length];

        for (int i = 0; i < Items.Length; i++)
        {
            Items[i] = ItemsScr[i].gameObject;
            OriginalPoosers[i] = Items[i].transform.localPosition;
            MissingPos[i] = false;
        }

    }

    void OnEnable()
    {
    }

    /// <summary>
    /// Adds one to LineCounter for each newline found, never resetting it, and resumes two
    /// characters past each newline; for "ab\ncd\nef" it adds 2.
    /// </summary>
    void LinesInTextTurner( string Textt)
    {
        if(Textt.Contains("\n"))
        {
            string TestSubt = Textt;
            for (int counter = 0; ; counter++)
            {
                if (TestSubt.Length > 0)
                {
                    if (TestSubt.Contains("\n"))
                    {
                        LineCounter += 1;
                        if (TestSubt.IndexOf("\n") > 0)
                            TestSubt = TestSubt.Substring(TestSubt.IndexOf("\n") + 2);
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }
        }
    }
}
