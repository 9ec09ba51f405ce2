/*
 * When an object tagged "Player" enters or stays in this trigger, the main camera's
 * Character_Follow explore distance and height are swapped for this area's values, and the
 * camera's earlier values are saved the first time. On exit those saved values are put back. Enter
 * and stay run the same logic, so the override is reapplied if the distance changes while the
 * player is still inside.
 */
using UnityEngine;

public class AreaCameraModderScr : MonoBehaviour {

	/// <summary>
	/// Set the first time the camera's values are saved and never cleared, so every later visit
	/// restores the values saved on the first one.
	/// </summary>
	private bool Setted;

	public float ExpSize;
	public float ExpHeigh;
	public float Xoffset;

	float ExpSizeHolder;
	float ExpHeighHolder;
	float XoffsetHolder;

	Character_Follow CameraMan;

	void OnTriggerEnter(Collider Detektor){
		if (Detektor.gameObject.tag == "Player") {
			if (CameraMan == null) {
				CameraMan = GameObject.FindWithTag ("MainCamera").GetComponent<Character_Follow>();
			}

			if(CameraMan.Explore_Distance != ExpSize){
				if (!Setted) {
						ExpSizeHolder = CameraMan.Explore_Distance;
						ExpHeighHolder = CameraMan.Heigh_for_Explore;
					
						Setted = true;
				}
				CameraMan.MakeHeighHolder1(ExpHeigh);

				CameraMan.Explore_Distance = ExpSize;
			}


		}
	}

	void OnTriggerStay(Collider Detektor){
		if (Detektor.gameObject.tag == "Player") {
			if (CameraMan == null) {
				CameraMan = GameObject.FindWithTag ("MainCamera").GetComponent<Character_Follow>();
			}

			if(CameraMan.Explore_Distance != ExpSize){

				if(!Setted){
					ExpSizeHolder = CameraMan.Explore_Distance;
					ExpHeighHolder = CameraMan.Heigh_for_Explore;
					Setted = true;

				}

				CameraMan.MakeHeighHolder1(ExpHeigh);
				CameraMan.Explore_Distance = ExpSize;
			}
		}


	}

	void OnTriggerExit(Collider Detektor){
		if (Detektor.gameObject.tag == "Player") {
			if (CameraMan == null) {
				CameraMan = GameObject.FindWithTag ("MainCamera").GetComponent<Character_Follow>();
			}

			// Skips the restore if nothing was ever saved or if the camera already has the saved
			// distance.
			if(Setted && CameraMan.Explore_Distance != ExpSizeHolder){
				
				CameraMan.MakeHeighHolder1(ExpHeighHolder);
				CameraMan.Explore_Distance = ExpSizeHolder;
			}


		}

	}
}
