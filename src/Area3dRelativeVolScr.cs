/*
 * This fades an audio source in while the player is inside this object's collider bounds, moving
 * the source onto the player. If no MusicBox exists at start, the state stays FailCatching and the
 * boot is retried every frame. Each frame the state comes from the player's position, the state
 * sets TargetVol, and the volume eases toward that target. NormalMaker aims for a fixed SFX level,
 * MusicMaker rises with the music box's volume, and MusicInverser falls as it rises.
 */
using UnityEngine;
using System;

public class Area3dRelativeVolScr : MonoBehaviour {
	private Transform PlayerS;
	public GameObject SourceObjt;
	private AudioSource Audiert;
	private MusicBoxScript MuscBoxer;
	private float MaxMuscVol = 0f, MaxSfxVol = 0f;
	public float TargetVol, LerpSpeed;
	public bool UsesMult;
	[Range(0f,1f)]
	public float Multer;
	public enum Staters {
		Inactive, Active, FailCatching
	}
	public Staters CurrState;
	public enum Typers {
		MusicMaker, NormalMaker, MusicInverser
	}
	public Typers TyperOf;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	void Start () {
		Audiert = SourceObjt.GetComponent<AudioSource>();
		// The source starts silent and fades in through VolSetterM.
		Audiert.volume = 0f;
		if ((bool)GameObject.FindWithTag("MusicBox")) {
			NormalBootM();
		} else {
			FailBootM();
		}
	}
	void FailBootM(){
		CurrState = Staters.FailCatching;
	}
	void NormalBootM(){
		MuscBoxer = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();
		// Saved volumes are scaled by 0.1, and a missing key reads as 0: SFXVolume 5 with Multer
		// 0.5 gives MaxSfxVol 0.25.
		MaxMuscVol = 0.1f * PlayerPrefs.GetFloat("MusicVolume");
		MaxSfxVol = 0.1f * PlayerPrefs.GetFloat("SFXVolume") * (UsesMult?Multer:1f);
		CurrState = Staters.Inactive;
	}
	void Update () {
		UberM();
	}
	void UberM(){
		// Once a MusicBox is found, StateSetterM runs first and replaces CurrState once the player is found.
		if (CurrState != Staters.FailCatching) StateSetterM();
		switch (TyperOf){
		case Typers.MusicMaker:
			switch(CurrState){
			case Staters.FailCatching: 
				FailCatchingM();
				break;
			case Staters.Inactive:
				InactiveM();
				break;
			case Staters.Active:
				ActiveM();
				break;
			}
			break;
		
		case Typers.NormalMaker:
			switch(CurrState){
			case Staters.FailCatching: 
				FailCatchingM();
				break;
			case Staters.Inactive:
				InactiveM();
				break;
			case Staters.Active:
				ActiveM();
				break;
		}
			break;
			
		case Typers.MusicInverser:
			switch(CurrState){
			case Staters.FailCatching: 
				FailCatchingM();
				break;
			case Staters.Inactive:
				InactiveM();
				break;
			case Staters.Active:
				ActiveM();
				break;
			}
			break;
		}

		VolSetterM();
	}
	void FailCatchingM(){
		if ((bool)GameObject.FindWithTag("MusicBox")) {
			NormalBootM();
		}
	}
	void VolSetterM(){
		// The volume closes a fraction of the gap each frame: LerpSpeed 2 at 60 fps covers about
		// 3% of the remaining distance per frame.
		Audiert.volume = Mathf.Lerp(Audiert.volume, TargetVol, LerpSpeed * Time.deltaTime);
	}
	void StateSetterM(){
		if (PlayerS == null) {
			PlayerS = Trackingtong.PlayerFindingMethod3().transform;
		} else {
			// The player is tested against the collider's world-space bounding box, not its exact
			// shape.
			if (Trackingtong.IfObjectInBounds(false,
			                                  PlayerS.position,
			                                  GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.max.x,
			                                  GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.y,
			                                  GetComponent<Collider>().bounds.min.z, GetComponent<Collider>().bounds.max.z)) {
				CurrState = Staters.Active;
			} else {
				CurrState = Staters.Inactive;
			}
		}
	}
	void InactiveM(){
		TargetVol = 0f;
	}
	void ActiveM(){
		// The sound follows the player, so it plays at the listener anywhere inside the area.
		SourceObjt.transform.position = PlayerS.position;
		switch (TyperOf){
		case Typers.MusicMaker:
			// While the music box's scene type is Starting, TargetVol keeps its previous value.
			if (MuscBoxer.SceneType != MusicBoxScript.SceneTypes.Starting) {
				// The music's share of its maximum maps onto the SFX range: MaxMuscVol 0.5,
				// MaxSfxVol 0.3 and music at 0.25 give 0.15.
				TargetVol = Mathf.Lerp(0, MaxSfxVol, Mathf.InverseLerp(0, MaxMuscVol, MuscBoxer.GetComponent<AudioSource>().volume));
			}
			break;
		
		case Typers.NormalMaker:
			TargetVol = MaxSfxVol;
			break;
			
		case Typers.MusicInverser:
			if (MuscBoxer.SceneType != MusicBoxScript.SceneTypes.Starting) {
				// The reversed InverseLerp inverts the mapping: with the same maxima, music at 0.1
				// gives 0.8 of 0.3, which is 0.24.
				TargetVol = Mathf.Lerp(0, MaxSfxVol, Mathf.InverseLerp(MaxMuscVol, 0, MuscBoxer.GetComponent<AudioSource>().volume));
			}
			break;
		}
	}
}
