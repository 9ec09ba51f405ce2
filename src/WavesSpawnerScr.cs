/*
 * Every HoldTime seconds, if fewer than MaxWaves objects tagged ForestLeaves exist, spawns a
 * pooled wave near the player. The wave is placed within OffsetX of the player's x, at a random
 * height between MinY and MaxY, at this object's depth. A tick with no player found only looks the
 * player up and spawns nothing.
 */
using UnityEngine;

public class WavesSpawnerScr : MonoBehaviour 
{

	public Component[] WavesFabs;
	public int MaxWaves;
	public float MinY;
	public float MaxY;
	public float OffsetX;
	public float HoldTime;
	float MaxTime;
	GameObject PlayerS;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	// Use this for initialization
	void Start () 
	{
		for (int i = 0; i<WavesFabs.Length;i++)
		{
			ObjectPool.CreatePool<Component>(WavesFabs[i]);
		}
		MaxTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Time.time>MaxTime)
		{
			GameObject[] WavesOnScreen= GameObject.FindGameObjectsWithTag("ForestLeaves");
			if (WavesOnScreen.Length < MaxWaves)
			{
				if (PlayerS == null)
				{
					Trackingtong.PlayerFindingMethod2(ref PlayerS);
				}
				else
				{
					ObjectPool.Spawn<Component>(WavesFabs[Random.Range(0,1)],new Vector3(PlayerS.transform.position.x+Random.Range(-OffsetX,OffsetX),Random.Range(MinY,MaxY),transform.position.z));
				}
			}
			MaxTime = Time.time+HoldTime;
		}
	}
}
