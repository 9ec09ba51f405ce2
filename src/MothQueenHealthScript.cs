using UnityEngine;

	/// <summary>
	/// Empty placeholder; it has no state and does nothing each frame.
	/// </summary>
	public class MothQueenHealthScript : MonoBehaviour 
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
