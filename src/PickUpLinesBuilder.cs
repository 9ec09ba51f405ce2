/// <summary>
/// Serializable record of an Item string and four text lines, editable in the inspector.
/// </summary>
[System.Serializable]
public class PickUpLinesBuilder
{
    public string Item;
    public string Liner1;
    public string Liner2;
    public string Liner3;
    public string Liner4;
}
