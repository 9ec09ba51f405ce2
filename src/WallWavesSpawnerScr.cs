/*
 * Spawns a random number of pooled wave objects from its own position, one after each random wait,
 * then recycles itself. Integer Random.Range excludes MaxWaves, so MinWaves 2 and MaxWaves 5 give
 * 2 to 4 waves.
 */
using UnityEngine;

public class WallWavesSpawnerScr : MonoBehaviour 
{
	public Component WavesFab;
	bool MadeFabs = false;
	public int MinWaves;
	public int MaxWaves;
	int WavesAmount;
	
	int Counter;
	public float MinWaitTime;
	public float MaxWaitTime;
	float TimeHolder;
	// Use this for initialization
	void OnEnable () 
	{
		if (!MadeFabs)
		{
			ObjectPool.CreatePool<Component>(WavesFab);
		}
		Counter = 0;
		WavesAmount = Random.Range(MinWaves,MaxWaves);
		TimeHolder = Time.time+Random.Range(MinWaitTime,MaxWaitTime);
	}
	
	// Update is called once per frame
	float Tir;
	void Update () 
	{
		Tir = Time.time;
		if (Tir>TimeHolder)
		{
			if (Counter<WavesAmount)
			{
				ObjectPool.Spawn<Component>(WavesFab,transform.position,transform.rotation);
				Counter++;
				TimeHolder = Tir+Random.Range(MinWaitTime,MaxWaitTime);
			}
			else
			{
				ObjectPool.Recycle(transform);
			}
		}
	}
}
