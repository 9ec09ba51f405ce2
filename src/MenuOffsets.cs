using UnityEngine;

[System.Serializable]
public class MenuOffsets // preferences menu dvelopment: creates a class for the Pixeloffsets
{
    public string Offset;
    public int Value;

    void ValueFiller(string name, int number)
    {
        Offset = name;
        Value = number;
    }
}
