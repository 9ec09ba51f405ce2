using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of names inside an inspector list: the player's shield keeps one list of animation names
/// per shield level.
/// </summary>
[System.Serializable]
public class StringListBuilderSCr {

	public List<StringsBuilder> Listt = new List<StringsBuilder>();
}
