/*
 * Animates one epilogue picture in two timed phases. First it slides from a random off-screen
 * point to a randomized spot near CorePosition while rotating to a tilted arrival angle. Then it
 * stays put while rotating to its final random angle. Both phases share MakeRotAndPosM, which
 * lerps by the elapsed fraction of the current time window, and AtPos turns true at the end for
 * the epilogue manager to poll.
 */
using UnityEngine;

public class EpiloguePictureScr : MonoBehaviour {
	public enum Staters
	{
		Arriving,
		AtPos
	}
	public bool AtPos;
	public float AriveTime;
	public float SettingTime;
	private float MaxTimeHolder, StartTimeHolder;
	// Positions
	public Vector3 CorePosition;
	public float OffsetX, OffsetY;
	public float OffScreenOffsetX, OffScreenMinOffsetY, OffScreenMaxOffsetY;
	//generated
	public Vector3 OffScreenPos, ArrivePos;
	//Rotations
	public float MinFinalRot, MaxFinalRot, MinRotOffset, MaxRotOffset;
	[Range(0,1)]public float SettingRottFract;
	public Vector3 OffScreenRot, ArriveRott, SettedRot;
	//Staters
	public Staters CurrState;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	// Use this for initialization
	void Start () {
		AtPos = false;
		ArrivePos = CorePosition + new Vector3(Random.Range(-OffsetX, OffsetX), Random.Range(-OffsetY, OffsetY), 0);
		OffScreenPos = ArrivePos + new Vector3(Random.Range(-OffScreenOffsetX, OffScreenOffsetX), Random.Range(OffScreenMinOffsetY, OffScreenMaxOffsetY),0);
		SettedRot = new Vector3(0,0,Random.Range(MinFinalRot, MaxFinalRot));
		float RotOff = Random.Range(MinRotOffset, MaxRotOffset);
		// The branch tilts the arrival angle to one side of the final angle, ending at SettedRot.z
		// plus or minus RotOff × (1 − SettingRottFract); for example, 10 + 20 × 0.75 = 25.
		switch(Trackingtong.RandomizerMethod(2,0,2000,0))
		{
		case 0:
			ArriveRott = new Vector3(0,0,SettedRot.z + (RotOff * SettingRottFract));
			ArriveRott = new Vector3(0,0,SettedRot.z + (RotOff * (1 - SettingRottFract)));
			break;
		case 1:
			ArriveRott = new Vector3(0,0,SettedRot.z - (RotOff * SettingRottFract));
			ArriveRott = new Vector3(0,0,SettedRot.z - (RotOff * (1 - SettingRottFract)));
			break;
		}
		StartTimeHolder = Time.time;
		MaxTimeHolder = StartTimeHolder + AriveTime;
		CurrState = Staters.Arriving;
	}
	
	// Update is called once per frame
	void Update () {
		UberM();
	}
	void UberM()
	{
		switch(CurrState)
		{
		case Staters.Arriving:
			if(MakeRotAndPosM(OffScreenPos, ArrivePos, OffScreenRot, ArriveRott))
			{
				// The time window restarts for the settling phase, which lasts SettingTime.
				StartTimeHolder = Time.time;
				MaxTimeHolder = StartTimeHolder + SettingTime;
				CurrState = Staters.AtPos;
			}
			break;
		case Staters.AtPos:
			if(AtPos == false)
			{
				if(MakeRotAndPosM(ArrivePos, ArrivePos, ArriveRott, SettedRot))
				{
					AtPos = true;
				}
			}
			break;
		}
	}
	bool MakeRotAndPosM(Vector3 FromPos, Vector3 ToPos, Vector3 FromRot, Vector3 ToRot)
	{
		bool ReturnBool = false;
		// Past the end of the window the method reports completion without moving; inside it,
		// InverseLerp gives the fraction, so halfway through a 2 s window yields 0.5.
		if(Time.time > MaxTimeHolder)
		{
			ReturnBool = true;
		}
		else
		{
			float PosLerper = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Time.time);
			transform.localPosition = Vector3.Lerp(FromPos, ToPos, PosLerper);
			transform.rotation = Quaternion.Lerp(Quaternion.Euler(FromRot), Quaternion.Euler(ToRot), PosLerper);
		}
		return ReturnBool;
	}
}
