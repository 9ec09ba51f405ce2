/*
 * Plays the take-off clip and fly animation whenever the object is enabled, and drifts it upward
 * every frame. After two seconds it enables the fight manager, which it finds by name, and passes
 * itself to ObjectPool.Recycle.
 */
using UnityEngine;
using System.Collections;

	public class MoothQueenFightStart : MonoBehaviour 
	{
		public AudioClip TakeOffSound;

		IEnumerator FightStartTimer ()
		{
			yield return new WaitForSeconds (2);
			GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>().enabled=true;
			ObjectPool.Recycle <MoothQueenFightStart>(this);
		}
		void OnEnable ()
		{
			GetComponent<AudioSource>().PlayOneShot(TakeOffSound);
			GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
			StartCoroutine (FightStartTimer ());
		}
	// Update is called once per frame
		void Update () 
		{
			transform.Translate(Vector3.up* 2 * Time.deltaTime);
		}
	}
