using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One screen of the factory console: the rect of each typed letter, in order.
/// </summary>
[System.Serializable]
public class RectListBuilder {

	public List<BaseRectsBuilder> RectsList = new List<BaseRectsBuilder>();
}
