/*
 * Sets the rigidbody velocity straight toward the object returned by PlayerFindingMethod3 at
 * constant Speed, and flips the sprite to face it. It re-aims on enable and then once every
 * FramesForCorrection frames.
 */
using UnityEngine;

	public class MoveOnEnableToPlayer : MonoBehaviour 
	{
		public float Speed;
		int FramesHolder;
		PlayerTrackingFunctions Trackingtong = (new PlayerTrackingFunctions());
		public int FramesForCorrection=5;
	// Use this for initialization

		void OnEnable ()
		{
			UpdateDirM();
		}
	
	// Update is called once per frame
		void Update () 
		{
			if (Time.frameCount > FramesHolder) 
			{
				UpdateDirM ();			
			}
		}

		void UpdateDirM ()
		{
		GameObject Target = Trackingtong.PlayerFindingMethod3();
			GetComponent<Rigidbody>().velocity = (((Target.transform.position - transform.position).normalized) * Speed);
			if (( Target.transform.position.x > transform.position.x))
			{
			GetComponent<tk2dSprite>().FlipX=false;
			}
			else
			{
			GetComponent<tk2dSprite>().FlipX=true;
			}

			// For example, at frame 100 with a value of 5, FramesHolder becomes 105 and the next
			// re-aim runs at frame 106.
			FramesHolder = Time.frameCount + FramesForCorrection;
		}
		
	}
