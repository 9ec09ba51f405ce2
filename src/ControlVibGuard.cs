/*
 * Once another script sets Starter while controller input is active, waits SafeTime (0.5 s), asks
 * whether a controller is connected, then clears Starter so it can be triggered again.
 */
using UnityEngine;

public class ControlVibGuard : MonoBehaviour {
	
	Explore_Movement Explorer;
	public bool Starter = false;
	bool SettedStart = false;
	float MaxTime;
	float SafeTime = 0.5f;
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	// Use this for initialization
	void Start () {
		Explorer = GetComponent<Explore_Movement>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Explore_Movement.InputType.PcController == Explorer.CurrentInput){
			if(Starter){
				if(SettedStart == false){
					// The deadline is fixed on the first frame Starter is seen and is cleared when
					// the check runs.
					MaxTime = Time.time + SafeTime;
					SettedStart = true;
				}
				else{
					if(Time.time >= MaxTime){
						Explore_Movement.InputType ControllerType = Explore_Movement.InputType.MouseAndKey;
						Trackingtong.CheckIfControllerConnectedM(ref ControllerType);
						if(ControllerType == Explore_Movement.InputType.PcController){
						}
						SettedStart = false;
						Starter = false;
					}
				}
			}
		}
	}
}
