/*
 * Walks a kid leftward at MoveSpeed while looping a moving sound and animation. Once its x drops
 * below TargetX it stops the sound, plays the idle animation and enters Idle, the state the kids
 * manager waits for.
 */
using UnityEngine;

/// <summary>
/// Final kids mover scr.
/// </summary>
public class FinalKidsMoverScr : MonoBehaviour
{
	tk2dSpriteAnimator Minator;

	public string MovingAnim;
	public string IdleAnim;

	public float TargetX;
	public float MoveSpeed;

	public AudioClip MovingSound;

	public enum Staters
	{
		Moving,
		Idle
	}
	public Staters CurrState;
	
	//Constructing Tracking Function Class
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Start()
	{
		// Each kid gets a speed between 95% and 105% of the set value; for example 2 becomes 1.9
		// to 2.1.
		MoveSpeed*=Random.Range(0.95f, 1.05f);
		Minator=GetComponent<tk2dSpriteAnimator>();
		Minator.Play(IdleAnim);
	}

	// Update is called once per frame
	void Update()
	{
		switch(CurrState)
		{
			case Staters.Moving:
			{
				// A kid that is already left of TargetX when set Moving stops on its first frame.
				if(transform.position.x<TargetX)
				{
					Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
					Minator.Play(IdleAnim);
					CurrState=Staters.Idle;
				}
				else
				{
					// The looped sound restarts only when the source is silent, so it is not
					// restarted every frame.
					if(!GetComponent<AudioSource>().isPlaying)
					{
						Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), MovingSound);
					}
					Trackingtong.MakeAnimPlay(Minator, MovingAnim);
					transform.Translate(Vector3.left*Time.deltaTime*MoveSpeed);
				}
				break;
			}
			case Staters.Idle:
			{
				break;
			}
		}
	}
}
