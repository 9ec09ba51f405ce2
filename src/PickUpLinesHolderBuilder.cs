/*
 * Serializable holder for four text lines, copied from the first four entries of a list, which
 * must have at least four entries. Appending string.Empty turns a null entry into an empty string,
 * so each field is non-null.
 */
using System.Collections.Generic;

[System.Serializable]
public class PickUpLinesHolderBuilder
{
    public string Liner1;
    public string Liner2;
    public string Liner3;
    public string Liner4;

    public PickUpLinesHolderBuilder(List<string> Liners)
    {
        Liner1 = Liners[0] + string.Empty;
        Liner2 = Liners[1] + string.Empty;
        Liner3 = Liners[2] + string.Empty;
        Liner4 = Liners[3] + string.Empty;
    }
}
