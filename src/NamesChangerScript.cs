using UnityEngine;

public class NamesChangerScript : MonoBehaviour {

    public string Name;
    void Start () {
        // Runs once at start; the Name field may be empty.
        gameObject.transform.name = Name;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
