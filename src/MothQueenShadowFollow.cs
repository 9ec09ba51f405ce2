using UnityEngine;

	public class MothQueenShadowFollow : MonoBehaviour 
	{
		public GameObject Queen;
	// Use this for initialization
		void Start () 
		{
		
		}
	
	// Update is called once per frame
		void Update () 
		{
			// Only X follows the queen, shifted by a fixed small offset; Y and Z stay where the
			// shadow was placed, so it keeps to the ground.
			transform.position = new Vector3 (Queen.transform.position.x+(-0.08526134f), transform.position.y,transform.position.z);
		}
	}
