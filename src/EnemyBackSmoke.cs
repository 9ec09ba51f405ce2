/*
 * Each frame, plays a door-dust clip on the right smoke object while a left idle or run animation
 * plays, and on the left smoke object for the right ones; the two checks run independently.
 */
using UnityEngine;

public class EnemyBackSmoke : MonoBehaviour 
{
    public GameObject RightSmoke, LeftSmoke;
    public string LeftIdle, LeftRun,
                  RightIdle, RightRun;

    tk2dSpriteAnimator Anim;

	void Start () 
    {
       Anim = this.GetComponent<tk2dSpriteAnimator>();
	}
	
	void Update () 
    {
        if(Anim.IsPlaying(LeftIdle) || Anim.IsPlaying(LeftRun))
        {
            RightSmoke.GetComponent<tk2dSpriteAnimator>().Play("Door Dust L");
        }

        if(Anim.IsPlaying(RightRun) || Anim.IsPlaying(RightIdle))
        {
            LeftSmoke.GetComponent<tk2dSpriteAnimator>().Play("Door Dust R");
        }
    
	}
}
