using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One layer of lights the final fight's lightning dims and restores together.
/// </summary>
[System.Serializable]
public class LightAndIntentsBuilderHolder {

	public List<LightAndIntentBuilder> Lightts = new List<LightAndIntentBuilder>();
}
