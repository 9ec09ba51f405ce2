/*
 * Keeps a capped number of clouds drifting across the scene by spawning randomized pooled prefabs
 * on a random timer. Start points every prefab in the same direction and creates its pool, then
 * clears the flag that lets Update launch the spawn loop. Each frame Update counts objects tagged
 * "Explosion": below the limit it starts one self-repeating coroutine, and at or above it stops
 * the loop. Each spawn step picks a prefab, randomizes that prefab's scale, flip, opacity and
 * speed, then spawns it at the spawner's x and a random y.
 */
using UnityEngine;
using System.Collections;

public class CloudsSpawnerScript : MonoBehaviour
{
	public CloudMoveScript.Directions CloudsDirection;
	public int CloudsLimit;
	/// <summary>
	/// Min and max pairs: each array is read only at indices 0 and 1.
	/// </summary>
	public float[] WaitTime;
	public float CloudsTargetX;
	public float[] SpawnY;
	public float[] CloudsSizesX;
	public float[] CloudsSizesY;
	public float[] CloudsSpeeds;
	public float[] CloudOppacities;
	public Component[] Clouds;

	private GameObject[] CloudsInScene;
	/// <summary>
	/// Starts true so Update cannot start a loop before Start has built the pools.
	/// </summary>
	private bool StartedRutine = true;

	// Use this for initialization
	void Start ()
	{
		for (int CountInLoop = 0; CountInLoop < Clouds.Length; CountInLoop++) 
		{
			Clouds[CountInLoop].GetComponent<CloudMoveScript>().Direction = CloudsDirection;
			Clouds[CountInLoop].CreatePool();
		}
		StartedRutine = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		CloudsInScene = GameObject.FindGameObjectsWithTag ("Explosion");
		if (CloudsInScene.Length < CloudsLimit) 
		{
			if (!StartedRutine) 
			{
				StartCoroutine (WaitToSpawn ());
				StartedRutine = true;
			}
		} 
		else 
		{
			// Stopping and clearing the flag lets the next frame below the limit start a fresh
			// loop.
			StopAllCoroutines();
			StartedRutine = false;
		}
	}

	IEnumerator WaitToSpawn ()
	{
		CloudsSpawnMethod ();
		yield return new WaitForSeconds (Random.Range (WaitTime [0], WaitTime [1]));
		// Spawns, waits, then starts itself again, so one running chain spawns until stopped.
		StartCoroutine (WaitToSpawn ());
	}

	void CloudsSpawnMethod()
	{
		// Integer range is exclusive, so 0 to 119 splits into four bins of 30: 45 picks Clouds[1],
		// 100 picks Clouds[3]. Clouds needs at least four entries.
		int ChanceInMethod = Random.Range (0, 120);
		//30-30-30-30
		if (ChanceInMethod < 30) 
		{
			CloudRandomizerMethod (Clouds[0]);
			Clouds [0].Spawn (new Vector3 (transform.position.x, Random.Range (SpawnY [0], SpawnY [1]), -5f));
		}
		else if (ChanceInMethod >= 30 && ChanceInMethod < 60) 
		{
			CloudRandomizerMethod (Clouds[1]);
			Clouds[1].Spawn (new Vector3 (transform.position.x, Random.Range (SpawnY[0],SpawnY[1]), -5f));
		}
		else if (ChanceInMethod >= 60 && ChanceInMethod < 90) 
		{
			CloudRandomizerMethod (Clouds[2]);
			Clouds[2].Spawn (new Vector3 (transform.position.x, Random.Range (SpawnY[0],SpawnY[1]), -5f));
		}
		else if (ChanceInMethod >= 90) 
		{
			CloudRandomizerMethod (Clouds[3]);
			Clouds[3].Spawn (new Vector3 (transform.position.x, Random.Range (SpawnY[0],SpawnY[1]), -5f));
		}

	}

	/// <summary>
	/// Alters the prefab itself before it is spawned and returns that same prefab.
	/// </summary>
	Component CloudRandomizerMethod(Component CloudFab)
	{
		tk2dSprite CloudsSprite = CloudFab.GetComponent<tk2dSprite> ();
		CloudMoveScript CloudMoveScr = CloudFab.GetComponent<CloudMoveScript> ();
		CloudFab.transform.localScale = new Vector3 (Random.Range (CloudsSizesX [0], CloudsSizesX [1]), Random.Range (CloudsSizesY [0], CloudsSizesY [1]), 1);
		// Each axis flips when below 100 out of 0 to 199, a one-in-two chance.
		int OddsOfFlippingX = Random.Range (0, 200);
		int OddsOfFlippingY = Random.Range (0, 200);
		if (OddsOfFlippingX < 100) 
		{
			if (!CloudsSprite.FlipX) 
			{
				CloudsSprite.FlipX = true;
			}
		} 
		else if (CloudsSprite.FlipX) 
		{
			CloudsSprite.FlipX = false;
		}
		if (OddsOfFlippingY < 100) 
		{
			if (!CloudsSprite.FlipY) 
			{
				CloudsSprite.FlipY = true;
			}
		} 
		else if (CloudsSprite.FlipY) 
		{
			CloudsSprite.FlipY = false;
		}
		CloudsSprite.color = new Color (255, 255, 255, Random.Range (CloudOppacities [0], CloudOppacities [1]));
		CloudMoveScr.Speed = Random.Range (CloudsSpeeds [0], CloudsSpeeds [1]);
		// Every cloud shares the same target x; only its speed varies.
		CloudMoveScr.TargetX = CloudsTargetX;

		return CloudFab;
	}
}
