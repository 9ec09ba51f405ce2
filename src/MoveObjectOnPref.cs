/*
 * Runs once at start. It reads an integer PlayerPrefs key, and when that value is 1
 * (CheckForActive) or 0 (CheckForInactive), it moves each listed object to the target position at
 * the same index. It then disables itself.
 */
using UnityEngine;

	public class MoveObjectOnPref : MonoBehaviour 
	{
		public enum TypeOfCheck
		{
			CheckForActive,
			CheckForInactive
		};
		public string PrefToCheck;
		public GameObject[] ObjectsToMove;
		public Vector3[] TargetVectors;
		public TypeOfCheck CheckFor;



	// Use this for initialization
		void Start () 
		{
			switch(CheckFor)
			{
				case(TypeOfCheck.CheckForActive):
					// An absent key reads as 0, so in that case only CheckForInactive moves the
					// objects.
					if(PlayerPrefs.GetInt(PrefToCheck)==1)
					{
						// TargetVectors must be at least as long as ObjectsToMove.
						for(int i =0; i<ObjectsToMove.Length;i+=1)
						{
							ObjectsToMove[i].transform.position= TargetVectors[i];
						}
					}

					break;

				case(TypeOfCheck.CheckForInactive):
					if(PlayerPrefs.GetInt(PrefToCheck)==0)
					{
						for(int i =0; i<ObjectsToMove.Length;i+=1)
						{
							ObjectsToMove[i].transform.position= TargetVectors[i];
						}
					}
					break;
			}
			enabled=false;
		
		}
	
	
	}
