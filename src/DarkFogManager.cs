/*
 * Keeps a layer of dark fog shrouds around the main camera and fades a looping sound in and out.
 * Start parents this object to the camera, builds a pool for each shroud prefab and spawns
 * Values[0] shrouds, rounded. Each frame one more is spawned while fewer than that many objects
 * tagged Silver Key exist. The sound follows the player. Its volume eases toward a cap taken from
 * the SFX setting while the handy character is consuming, and toward 0 otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class DarkFogManager : MonoBehaviour {

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	private GameObject PlayerS;
	private MrHandyCharacterScript HandyScr;

	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	public List<Component> ShroudFabs = new List<Component>(); 

	float MaxVol;
	public GameObject AudioObjt;

	public float VolLerpSpeed;

	bool RisingOff;

	// Use this for initialization

	void Start () {

		// The cap is a tenth of the stored SFX volume: 0.8 gives 0.08.
		MaxVol = (0.1f * PlayerPrefs.GetFloat("SFXVolume"));
		this.transform.parent = GameObject.FindWithTag("MainCamera").transform;
		this.transform.localPosition = new Vector3 (0, 0, 3.0f);

		foreach( Component ShroudFab in ShroudFabs){

			ObjectPool.CreatePool( ShroudFab );
		}
		for (int i = 0; i < Mathf.RoundToInt(Values [0].ParamValue); i ++) {
			SpawnM1 (Values[1].ParamValue, Values[2].ParamValue, Values[3].ParamValue, Values[4].ParamValue);
		}

	}
	
	// Update is called once per frame
	void Update () {

		CheckIfNotMaxed ();

		MakeSoundM ();
	}

	void MakeSoundM(){
		if (PlayerS == null) {
			PlayerS = Trackingtong.PlayerFindingMethod3();
		}
		else if (HandyScr == null) {
			HandyScr = Trackingtong.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy.GetComponent<MrHandyCharacterScript>();
		} else {
			
			AudioObjt.transform.position = PlayerS.transform.position;
			if (HandyScr.Consuming == true) {
				LerpAudioVolToM( MaxVol );
			} else {
				LerpAudioVolToM( 0 );
			}
		}
	}

	void LerpAudioVolToM( float Target){
		// Fixed-fraction lerp per frame: from 0 toward 0.08 with VolLerpSpeed 0.1, the volume goes
		// 0.008, then 0.0152, and so on.
		AudioObjt.GetComponent<AudioSource>().volume = Mathf.Lerp (AudioObjt.GetComponent<AudioSource>().volume, Target, VolLerpSpeed);
	}

	void CheckIfNotMaxed(){
		GameObject[] ShroudCount = GameObject.FindGameObjectsWithTag("Silver Key");
		if (ShroudCount.Length < Mathf.RoundToInt (Values [0].ParamValue)) {
			SpawnM1(Values[1].ParamValue, Values[2].ParamValue, Values[3].ParamValue, Values[4].ParamValue);
		}
	}

	void SpawnM1( float MinX, float MaxX, float MinY, float MaxY){
		int RandomNum = Trackingtong.RandomizerMethod (ShroudFabs.Count, 0, ShroudFabs.Count * 100, 0);
		
		// Scale, direction, alpha and speed are written onto the chosen prefab entry just before
		// it is spawned.
		ShroudFabs [RandomNum].transform.localScale = new Vector3( Random.Range(Values[5].ParamValue, Values[6].ParamValue), Random.Range(Values[7].ParamValue, Values[8].ParamValue), 1.0f);
		
		float RandomX = this.transform.position.x + Random.Range (MinX, MaxX);
		float RandomY = this.transform.position.y + Random.Range (MinY, MaxY);
		
		DarkShroudScr Shrouder = ShroudFabs [RandomNum].GetComponent<DarkShroudScr> ();
		// Shrouds placed left of the manager drift right and the rest drift left, so each one
		// heads across the camera's centre.
		if (RandomX < this.transform.position.x) {
			Shrouder.Direction = DarkShroudScr.MovingDirections.MovingRight;
		} else {
			Shrouder.Direction = DarkShroudScr.MovingDirections.MovingLeft;
		}
		
		Shrouder.TargetAlpha = Random.Range (Values[9].ParamValue, Values[10].ParamValue);
		Shrouder.MoveSpeed = Random.Range (Values[12].ParamValue, Values[13].ParamValue);
		
		ObjectPool.Spawn ( ShroudFabs [RandomNum] , new Vector3 (RandomX, RandomY, ( this.transform.position.z + Values[11].ParamValue) ) );
		
		// Values[11] ping-pongs between about -1 and 1 in 0.01 steps per spawn, giving successive
		// shrouds different z depths.
		if (RisingOff == true) {
			if (Values [11].ParamValue < 1) {
				Values [11].ParamValue += 0.01f;
			} else {
				RisingOff = false;
			}
		} else {
			if (Values [11].ParamValue > -1) {
				Values [11].ParamValue -= 0.01f;
			} else {
				RisingOff = true;
			}
		}
	}
}
