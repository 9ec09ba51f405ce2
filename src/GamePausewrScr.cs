/*
 * Sets Time.timeScale every frame from the player's state while Acting is true: StandarTime when
 * movement is off or not fighting, FrezzeTime when the pause menu or inventory is open. While
 * fighting with neither open, the scale is left as it is.
 */
using UnityEngine;

public class GamePausewrScr : MonoBehaviour {
	
    public bool Acting;

	public float StandarTime;
	public float FrezzeTime;
	
	Explore_Movement Explorer;
	PauseMenuScript PauseScr;
    PlayerInventory InventyScr;
    
    public string[] ExceptionScenes;
	
	void Start () {
        
        Acting = true;
		
		Explorer = GetComponent<Explore_Movement>();
		PauseScr = GetComponent<PauseMenuScript>();
        InventyScr = GetComponent<PlayerInventory>();

	}
	
	void Update () {
        
        if (Acting) {

        if(!Explorer.enabled) {

            MakeTimeCheckM(StandarTime);
            
        }
        else if (PauseScr.enabled || InventyScr.DisplayInventory ) {
            
            MakeTimeCheckM(FrezzeTime);
            
        } else if (Explorer.Over_State != Explore_Movement.Player_States.Fighting) {
            
            MakeTimeCheckM(StandarTime);
            
        }

        }

    }

	public void RestoreTimeM() {
		
		MakeTimeCheckM(StandarTime);
		
	}
	
	/// <summary>
	/// Writes timeScale only when it differs from the requested value.
	/// </summary>
	void MakeTimeCheckM (float Mkert) {

        if (Time.timeScale != Mkert) {
		
		Time.timeScale = Mkert;
		
        }

	}

}
