/*
 * Deactivates every listed object that is active in the hierarchy each time this component is
 * enabled, not only at startup.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectsDisablerOnStartup : MonoBehaviour
{
    public List<GameObject> ObjectsToDisable = new List<GameObject>();

	void OnEnable()
    {
		for (int Numerito = 0; Numerito < ObjectsToDisable.Count; Numerito++)
        {
			if (ObjectsToDisable[Numerito].activeInHierarchy)
            {
				ObjectsToDisable[Numerito].SetActive(false);
			}
		}
	}
	
	void Update ()
    {
        
    }
}
