/*
 * Serializable settings for restyling a span of characters in a dialog line: color, bold, italic,
 * and an optional new size.
 */
using UnityEngine;

[System.Serializable]
public class DialogLineColorChangerBuilder {

	public int StartChangeChar;
	public int EndChangeChar;
	public Color ChangeColor = Color.black;

	public bool Bold;
	public bool Italic;

	public bool ReSize;
	public int Sizer;

}
