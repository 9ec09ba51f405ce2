using UnityEngine;

/// <summary>
/// Empty component; it has no effect as shown.
/// </summary>
public class XCorrecterOnSpriteFlip : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{		
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
