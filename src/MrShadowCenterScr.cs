/*
 * Swings an object back and forth around its local z axis and slides it between a centre position
 * and a mirrored side position to match its current angle. Each frame Update stamps the time,
 * rotates, checks two timers that flip direction and reroll speed, then derives the position from
 * the resulting angle. OnEnable rerolls direction, speed, timers and starting angle, so each
 * activation starts differently.
 */
using UnityEngine;

public class MrShadowCenterScr : MonoBehaviour {

	//Publics//
	public Vector3 CenterPos;
	public Vector3 SideRightPos;

	public float MinRottSpeed;
	public float MaxRottSpeed;
	private float RottSpeed;
	public float MinSpeedTime;
	public float MaxSpeedTime;
	private float MaxTimeHolder;

	private float MinStartRott;
	public float MaxStartRott;

	public float MinRottTime;
	public float MaxRottTime;
	private float MaxRottTimeHolder;

	private float MinRott;
	public float MaxRott;
	private float Tir; //Value of time//

	//Enums//
	private RottDirs RottDir;

	//Mes//
	void Awake () {
		// The lower limits mirror the public upper ones, so the swing is symmetric about zero;
		// Awake runs before the first OnEnable, so StarterM already sees them set.
		MinStartRott = -MaxStartRott;
		MinRott = -MaxRott;
	}

	//On Enable//
	void OnEnable() {
		StarterM();
	}


	//Tick//
	void Update() {
		//All mes controllers//
		Tir = Time.time;

		//Main methods follows//
		RotterM();

		//Time controller//
		RottTimeDetectM();
		RottSpeedTimeM();

		//Pos hadler//
		PosHandlerM();
	}


	// Methods//

	//Main Methods//
	//Pos handler//
	private void PosHandlerM() {
		//Mes//
		float i = 0;
		float CurrMax = transform.localRotation.eulerAngles.z;

		// eulerAngles.z runs from 0 to 360, so angles above 180 are turned into signed ones, for
		// example 350 becomes -10, which then compares against MinRott.
		if(CurrMax > 180) {
			CurrMax -= 360;
		}

		if(CurrMax >= 0) {
			// With MaxRott 30 and angle 15, i is 0.5, halfway to SideRightPos; InverseLerp clamps,
			// so angles past the limit stay at the side.
			i = Mathf.InverseLerp(0 , MaxRott , CurrMax);
			transform.localPosition = Vector3.Lerp(CenterPos , SideRightPos , i);
		}else if(CurrMax < 0) {
			i = Mathf.InverseLerp(0 , MinRott , CurrMax);
			// Negative angles move towards SideRightPos mirrored in x, keeping both sides
			// symmetric.
			transform.localPosition = Vector3.Lerp(CenterPos , new Vector3(-SideRightPos.x , SideRightPos.y , SideRightPos.z) , i);

		}
	}

	//Times//
	private void RottSpeedTimeM() {
		//Algorith to elimate problems//
		if(Tir > MaxTimeHolder) {
			RottSpeed = Random.Range(MinRottSpeed , MaxRottSpeed);
			MaxTimeHolder = Tir + Random.Range(MinSpeedTime , MaxSpeedTime);
		}
	}
	private void RottTimeDetectM() {
		//Sets the raw value//
		if(Tir > MaxRottTimeHolder) {
			SwitchRottM();
		}
	}

	//Rot's turn//
	private void RotterM() {
		float CurrIni = transform.localRotation.eulerAngles.z;
		if(CurrIni > 180) {
			CurrIni -= 360;
		}

		switch(RottDir) {
		case RottDirs.RottLeft:
			transform.Rotate(Vector3.back*RottSpeed*Time.deltaTime);
			// The angle was read before this frame's rotation, so the swing can pass the limit by
			// one frame's step before reversing.
			if(CurrIni <= MinRott) {
				SwitchRottM();
			}
			break;
		case RottDirs.RottRight:
			transform.Rotate(Vector3.forward*RottSpeed*Time.deltaTime);
			if(CurrIni >= MaxRott) {
				SwitchRottM();
			}
			break;
		}
	}

	//Status Changers and initializer//
	private void SwitchRottM() {
		switch(RottDir) {
		case RottDirs.RottLeft:
			RottDir = RottDirs.RottRight;
			break;
		case RottDirs.RottRight:
			RottDir = RottDirs.RottLeft;
			break;
		}

		// Every switch, whether from a limit or the timer, restarts the switch timer.
		MaxRottTimeHolder = Tir + Random.Range(MinRottTime , MaxRottTime);
	}

	private void StarterM() {
		int i = 0;

		Tir = Time.time;
		MaxRottTimeHolder = Tir + Random.Range(MinRottTime , MaxRottTime);
		MaxTimeHolder = Tir + Random.Range(MinSpeedTime , MaxSpeedTime);
		RottSpeed = Random.Range(MinRottSpeed , MaxRottSpeed);

		// Both directions get even odds.
		i = Random.Range(0 , 40000);
		if(i < 20000) {
			RottDir = RottDirs.RottLeft;
		}else {
			RottDir = RottDirs.RottRight;
		}

		transform.localRotation = Quaternion.Euler(0 , 0 , Random.Range(MinStartRott , MaxStartRott));
	}

	//Enumers//
	/// <summary>
	/// ENUMS
	/// Enumeradores
	/// </summary>
	public enum RottDirs {RottLeft , RottRight};
}
