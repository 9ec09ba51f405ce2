using UnityEngine;
using System.Collections.Generic;

public class pref : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}//Class;

[System.Serializable]
public class PrefBuilderListHolder{
	public List<PrefsBuilderScript> Listt = new List<PrefsBuilderScript>();
}

/// <summary>
/// Turns its own object off in Awake from a 0/1 pref; a missing key reads as 0, so CheckForActive
/// hides the object until the pref is set.
/// </summary>
public class PrefEnabler : MonoBehaviour {
	
	//Check for a true falso key.When thats true disabel
	
	public string PrefToCheck;
	
	public bool CheckForActive;
	public bool CheckForInactive;
	
	// Use this for initialization
	void Awake () {
		// A component that starts disabled skips both checks.
		if(enabled){
			if(CheckForActive){
				if(PlayerPrefs.GetInt (PrefToCheck) == 0){
					transform.gameObject.SetActive(false);
				}//Ifs;
			}//Ifs;
			
			if(CheckForInactive){
				if(PlayerPrefs.GetInt (PrefToCheck) == 1){
					transform.gameObject.SetActive(false);
				}//Ifs;
			}//Ifs;
		}//Ifs;
	}//Awake;
	
	// Update is called once per frame
	void Update () {
	}
}//Class;

/// <summary>
/// Writes the same prefs on Start and on every OnEnable, so toggling the object writes them again.
/// </summary>
public class PrefOnEnable : MonoBehaviour {
	
	public List<PrefTestSetterBuilder> ListOfPref = new List<PrefTestSetterBuilder>();
	
	
	// Use this for initialization
	void Start () {
		
		//Run Setters On Start;
		for(int i=0;i <ListOfPref.Count;i++){
			switch(ListOfPref[i].Typer){
				case PrefTestSetterBuilder.Typers.Int:
					// int.Parse and float.Parse throw on a Value that is not a number, which stops
					// the rest of the list from being written.
					PlayerPrefs.SetInt (ListOfPref[i].Pref,int.Parse (ListOfPref[i].Value));
				break;
				
				case PrefTestSetterBuilder.Typers.Float:
					PlayerPrefs.SetFloat (ListOfPref[i].Pref,float.Parse (ListOfPref[i].Value, System.Globalization.CultureInfo.InvariantCulture));
				break;
				
				case PrefTestSetterBuilder.Typers.String:
					PlayerPrefs.SetString (ListOfPref[i].Pref,ListOfPref[i].Value);
				break;
			}//Switchs;
		}//Fors;
		
	}//Start;
	void OnEnable () {
	for(int i=0;i <ListOfPref.Count;i++){
			switch(ListOfPref[i].Typer){
				case PrefTestSetterBuilder.Typers.Int:
					PlayerPrefs.SetInt (ListOfPref[i].Pref,int.Parse (ListOfPref[i].Value));
				break;
				
				case PrefTestSetterBuilder.Typers.Float:
					PlayerPrefs.SetFloat (ListOfPref[i].Pref,float.Parse (ListOfPref[i].Value, System.Globalization.CultureInfo.InvariantCulture));
				break;
				
				case PrefTestSetterBuilder.Typers.String:
					PlayerPrefs.SetString (ListOfPref[i].Pref,ListOfPref[i].Value);
				break;
			}//Switchs;
		}//Fors;
	}//OnEnable;
}//Class;

/// <summary>
/// Writes every listed int pref once per player trigger entry; entering again writes the same
/// values again.
/// </summary>
public class PrefOnTriggerCollisionSetter : MonoBehaviour {
	
	//Onlytrigger Sets Prefs[i] on Players True;
	//So basicly make a list for the first level, set the collider prefs there;
	public List<PrefsBuilderScript>ListOfPref = new List<PrefsBuilderScript>();
	
	void OnTriggerEnter(Collider Detektor){
		if(Detektor.gameObject.tag == "Player"){
			for(int i=0; i<ListOfPref.Count;i++){
				PlayerPrefs.SetInt (ListOfPref[i].PrefName,ListOfPref[i].PrefValue);
			}//Fors;
		}//Ifs;
	}//OnTriggerEnter;

	void Start () {
	
	}//Start;
	
	// Update is called once per frame
	void Update () {
	
	}//Update;
}//Class;

[System.Serializable]
public class PrefsBuilderScript{
	public string PrefName;
	public int PrefValue;
	
	public PrefsBuilderScript(string Name, int Value){
		PrefName = Name;
		PrefValue = Value;
	}//Constructor;
	
	/// <summary>
	/// Copy constructor; it copies only the name and the value.
	/// </summary>
	public PrefsBuilderScript(PrefsBuilderScript Builder){
		PrefName = Builder.PrefName;
		PrefValue = Builder.PrefValue;
	}//Copy Constructor;
	public PrefsBuilderScript(){
		PrefName = string.Empty;
		PrefValue = 0;
	}//Constructor;
}//PrefsBuilderScript;

public class PrefTestSetter : MonoBehaviour {
	
	public List<PrefTestSetterBuilder> ListOfPref = new List<PrefTestSetterBuilder>();
	
	
	// Use this for initialization
	void Start () {
		for(int i=0;i <ListOfPref.Count;i++){
			switch(ListOfPref[i].Typer){
				case PrefTestSetterBuilder.Typers.Int:
					PlayerPrefs.SetInt (ListOfPref[i].Pref,int.Parse (ListOfPref[i].Value));
				break;
				
				case PrefTestSetterBuilder.Typers.Float:
					PlayerPrefs.SetFloat (ListOfPref[i].Pref,float.Parse (ListOfPref[i].Value, System.Globalization.CultureInfo.InvariantCulture));
				break;
				
				case PrefTestSetterBuilder.Typers.String:
					PlayerPrefs.SetString (ListOfPref[i].Pref,ListOfPref[i].Value);
				break;
			}//Switchs;
		}//Fors;
		//Here is where to  refresih the Pref; that do represent specific actions, 
		//to unlock, actions, levels, skills or anything that really want to come our way...;
	}//Start;
	
	// Update is called once per frame
	void Update () {
		
	}
}//Class;

[System.Serializable]
public class PrefTestSetterBuilder{
	public string Pref;
	public string Value;
	public enum Typers{Int,Float,String};
	public Typers Typer;
	
}//Class;

/// <summary>
/// Every frame, turns each listed object on or off from a 0/1 pref, and Inverse flips the mapping;
/// values other than 0 and 1 leave the object as it is.
/// </summary>
public class PrefUpdateEnabler : MonoBehaviour {
	
	//Activates Or deactivates Objects when Prefs do do checks on previus Pref;
	//So when we kill folder1, we activate folder2;
	
	//State;
	//So objects get toggled on pref Change;
	
	public bool Inverse;
	public List<ObjectsAndPrefList> ObjectsList = new List<ObjectsAndPrefList>();
	
	// Use this for initialization
	void Start () {
		
	}//Start;
	
	// Update is called once per frame
	void Update () {
		//Actives and inactive;
		if(!Inverse){
			for(int i = 0;i<ObjectsList.Count;i++){
				if(PlayerPrefs.GetInt (ObjectsList[i].ObjectPrefToCheck) == 1){
					ObjectTivator (ObjectsList[i].ObjectToEnable,true);
				} else if(PlayerPrefs.GetInt (ObjectsList[i].ObjectPrefToCheck) == 0){
					ObjectTivator (ObjectsList[i].ObjectToEnable, false);
				}//Ifs;
			}//Fors;
		} else {
			for(int i = 0;i<ObjectsList.Count;i++){
				if(PlayerPrefs.GetInt (ObjectsList[i].ObjectPrefToCheck) == 1){
					ObjectTivator (ObjectsList[i].ObjectToEnable,false);
				} else if(PlayerPrefs.GetInt (ObjectsList[i].ObjectPrefToCheck) == 0){
					ObjectTivator (ObjectsList[i].ObjectToEnable, true);
				}//Ifs;
			}//Fors;
		}//Ifs;
	}//Update;
	
	/// <summary>
	/// Null entries are skipped so an empty list slot does not stop the loop.
	/// </summary>
	void ObjectTivator(GameObject Objt, bool Activer){
		if(Objt != null){
			Objt.SetActive (Activer);
		}//Ifs;
	}//ObjectTivator;
}//Class;
