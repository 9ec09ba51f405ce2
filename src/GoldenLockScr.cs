/*
 * Runs a lock's sprite animations and its destruction as a state machine. Idle loops the idle
 * clip; Opening plays the opening clip, and its completion callback schedules a deadline and
 * enters PreBooming. PreBooming scatters pooled explosions at random intervals until that
 * deadline, then plays the sound and switches to the boom clip, whose completion sets Done and
 * deactivates the object. Timers and tuning live at fixed indexes 0 to 10 of Values.
 */
using UnityEngine;

using System.Collections.Generic;

public class GoldenLockScr : MonoBehaviour {

	tk2dSpriteAnimator Minator;
	
	public Component ExplosionFab;
	public string IdleAnim;
	public string OpeningAnim;
	public string BoomAnim;
	
	public AudioClip ExplodingSound;
	
	public enum Staters{
		Idle,
		Opening,
		Booming,
		Done,
		PreBooming
	}
	public Staters CurrState;

	/// <summary>
	/// Index map: 0 boom deadline, 1 next explosion time, 2 current time, 3/4 delay range, 5/6
	/// interval range, 7 current depth, 8/9 sideways and upward spread, 10 depth step.
	/// </summary>
	public List<FloatsBuilder> Values=new List<FloatsBuilder>();
	
	PlayerTrackingFunctions Trackingtong=new PlayerTrackingFunctions();

	// Use this for initialization
	void Start () {
		Minator=GetComponent<tk2dSpriteAnimator>();
		ObjectPool.CreatePool<Component>(ExplosionFab);
		CurrState=Staters.Idle;
	}
	
	// Update is called once per frame
	void Update () {
		switch (CurrState){
		case Staters.Idle:
			MakeIfNotPlayingM(IdleAnim);
			break;

		case Staters.Opening:
			if (MakeIfNotPlayingM(OpeningAnim)){
				// The first frame starts the clip and returns false, so the callback is assigned
				// from the next frame on, while the clip is playing.
				Minator.AnimationCompleted=OpeningDelgator;
			}
			break;

		case Staters.PreBooming:
			PreBoomingM();
			break;
			
		case Staters.Booming:
			if (MakeIfNotPlayingM(BoomAnim)){
				Minator.AnimationCompleted=BoomingDelgator;
			}
			break;
		case Staters.Done:
		break;
		}
	}

	void BoomingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper){
		// The guard ignores completions that arrive once the state has moved on, since the same
		// animator callback field is reused for each clip.
		if (CurrState==Staters.Booming){
			CurrState=Staters.Done;
			gameObject.SetActive(false);
		}
	}

	void PreBoomingM(){
		Values[2].ParamValue=Time.time;
		// Example: if opening finished at time 10 with a delay range of 2 to 4, the deadline falls
		// between 12 and 14; before then, an explosion spawns whenever the time passes Values[1],
		// which then moves ahead by a random amount between Values[5] and Values[6].
		if (Values[2].ParamValue>Values[0].ParamValue){
			Trackingtong.PlayOneShotOnSecondary(ExplodingSound);
			CurrState=Staters.Booming;
		}else if (Values[2].ParamValue>Values[1].ParamValue){
			Vector3 ExplosionPos=transform.position;
			ExplosionPos+=transform.right*Random.Range(-Values[8].ParamValue,Values[8].ParamValue);
			ExplosionPos+=transform.up*Random.Range(-Values[9].ParamValue,Values[9].ParamValue);
			
			// Each explosion is pushed further back: depth starts at one step and grows by
			// Values[10] after each spawn, so with a step of 0.5 the explosions sit 0.5, 1 and 1.5
			// behind the lock.
			ExplosionPos-=transform.forward*Values[7].ParamValue;
			Values[7].ParamValue+=Values[10].ParamValue;

			ObjectPool.Spawn<Component>(ExplosionFab,ExplosionPos);
			
			Values[1].ParamValue=Values[2].ParamValue+Random.Range(Values[5].ParamValue,Values[6].ParamValue);
		}
	}

	void OpeningDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper){
		if (CurrState==Staters.Opening){
			Values[2].ParamValue=Time.time;
			Values[0].ParamValue=Values[2].ParamValue+Random.Range(Values[3].ParamValue,Values[4].ParamValue);
			Values[7].ParamValue=Values[10].ParamValue;
			CurrState=Staters.PreBooming;
		}
	}
	
	/// <summary>
	/// Returns true only when the clip was already playing; on the frame it starts the clip, it
	/// returns false.
	/// </summary>
	bool MakeIfNotPlayingM(string Anims){
		bool FinishedBool=false;
		if (!Minator.IsPlaying(Anims)){
			Minator.Play(Anims);
		}else{
			FinishedBool=true;
		}
		return FinishedBool;
	}
}
