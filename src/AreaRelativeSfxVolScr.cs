/*
 * Fades an audio source toward a target volume in each LateUpdate and moves the source onto the
 * player while the player is inside this object's collider bounds. Each frame the player's
 * position picks the state, the state picks the target, and the volume is lerped toward that
 * target. Target levels come from saved volume preferences scaled by 0.1, and two of the modes tie
 * the target to the music box's current volume.
 */
using UnityEngine;

public class AreaRelativeSfxVolScr : MonoBehaviour {

	Transform PlayerS;

	public GameObject SourceObjt;

	AudioSource Audiert;

	MusicBoxScript MuscBoxer;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	float MaxMuscVol;
	float MaxSfxVol;

	public float TargetVol;
	public float LerpSpeed;

	public bool UsesMult;
	[Range(0,1)]public float Multer;

	public enum Staters{Inactive, Active}
	public Staters CurrState;

	public enum Typers{MusicMaker, NormalMaker, MusicInverser}
	public Typers TyperOf;

	void Start () {
		Audiert = SourceObjt.GetComponent<AudioSource> ();
		Audiert.volume = 0;

		MuscBoxer = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();

		MaxMuscVol = 0.1f * PlayerPrefs.GetFloat("MusicVolume");
		// Example: SFXVolume 5 with UsesMult and Multer 0.5 gives 0.1 * 5 * 0.5 = 0.25.
		MaxSfxVol = 0.1f * PlayerPrefs.GetFloat("SFXVolume") * (UsesMult ? Multer : 1);

		CurrState = Staters.Inactive;
	}

	void LateUpdate () {
		UberM ();
	}

	void UberM(){
		StateSetterM ();

		switch (CurrState) {
		case Staters.Inactive:
			InactiveM ();
			break;
		case Staters.Active:
			ActiveM ();
			break;
		}

		VolSetterM ();
	}

	void VolSetterM(){
		// Each frame closes LerpSpeed * deltaTime of the remaining gap, so the volume approaches
		// the target gradually; a factor of 1 or more jumps straight to the target.
		Audiert.volume = Mathf.Lerp (Audiert.volume, TargetVol, LerpSpeed * Time.deltaTime);
	}

	void StateSetterM(){
		if (PlayerS == null) {
			// On the frame the player is first found, the state is not updated; that waits until
			// the next frame.
			PlayerS = Trackingtong.PlayerFindingMethod3 ().transform;
		} else if (Trackingtong.IfObjectInBounds (false, PlayerS, gameObject.GetComponent<Collider> ().bounds.min.x, gameObject.GetComponent<Collider> ().bounds.max.x, 
			gameObject.GetComponent<Collider> ().bounds.min.y, gameObject.GetComponent<Collider> ().bounds.max.y)) {
			CurrState = Staters.Active;
		} else {
			CurrState = Staters.Inactive;
		}
	}

	void InactiveM(){
		TargetVol = 0;
	}

	void ActiveM(){
		SourceObjt.transform.position = PlayerS.position;

		switch (TyperOf) {
		case Typers.MusicMaker:
			if (MuscBoxer.SceneType != MusicBoxScript.SceneTypes.Starting) {
				// Maps the music volume's share of its maximum onto the sfx range: music at 0.05
				// with a 0.1 maximum gives half of MaxSfxVol. While the scene type is Starting,
				// the previous target is kept.
				TargetVol = Mathf.Lerp (0, MaxSfxVol, Mathf.InverseLerp (0, MaxMuscVol, MuscBoxer.GetComponent<AudioSource> ().volume));
			}
			break;

		case Typers.NormalMaker:
			TargetVol = MaxSfxVol;
			break;

		case Typers.MusicInverser:
			if (MuscBoxer.SceneType != MusicBoxScript.SceneTypes.Starting) {
				// The range is reversed here, so louder music gives a quieter target and silent
				// music gives MaxSfxVol.
				TargetVol = Mathf.Lerp (0, MaxSfxVol, Mathf.InverseLerp (MaxMuscVol, 0, MuscBoxer.GetComponent<AudioSource> ().volume));
			}
			break;
		}
	}
}
