/*
 * Stores an integer ItemId on a GameObject; Start and Update do nothing.
 */
using UnityEngine;

public class ItemIdHolderScript : MonoBehaviour
{
    public int ItemId;

	void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}
}
