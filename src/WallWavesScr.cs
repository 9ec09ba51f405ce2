/*
 * Animates eight line objects as a ring that spreads out from the center, flickers through random
 * colors, then shrinks back and recycles itself. Each enable picks a random alpha, target width
 * and height, and grow speed, and starts a looping sound. While Growing, each frame adds GrowSpeed
 * to the shared distance, moves every line along its fixed direction by that distance, and scales
 * all lines to width, height and distance. Once the depth passes MaxAllowedSize, Fading runs the
 * same steps in reverse while alpha follows the remaining size.
 */
using UnityEngine;

public class WallWavesScr : MonoBehaviour 
{
	public GameObject[] Lines;
	public float MinAlpha;
	public float MaxAlpha;
	float AlphaHolder;

	Vector3 SizeHolder;
	float DistHolder = 0;
	float WidthHolder = 0;
	float HeighHolder = 0;
	public float MinGrowSpeed;
	public float MaxGrowSpeed;
	float GrowSpeed;

	public float MinWidth;
	public float MaxWidth;
	float TargetWidth;

	public float MinHeight;
	public float MaxHeight;
	float TargetHeigh;
	public Color[] LineColors;
	public  float MaxAllowedSize;
	float MaxSizerHoldert;
	public AudioClip WaveSound;
	float BlinkerTimer;

	public enum Staters
	{
		Growing,
		Fading
	}
	public Staters CurrState = Staters.Growing;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	// Use this for initialization
	void OnEnable () 
	{
		AlphaHolder = Random.Range(MinAlpha,MaxAlpha);
		SizeHolder = Vector3.zero;
		MakeLinesSizes(SizeHolder);
		DistHolder = 0;
		WidthHolder = 0;
		HeighHolder = 0;
		TargetWidth = Random.Range(MinWidth,MaxWidth);
		TargetHeigh = Random.Range(MinHeight,MaxHeight);
		GrowSpeed = Random.Range(MinGrowSpeed,MaxGrowSpeed);
		Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(), WaveSound);
		CurrState = Staters.Growing;

	}
	
	// Update is called once per frame
	void Update () 
	{
		ColorChangingM();
		switch (CurrState)
		{
			case Staters.Growing:
			AdderM();
			FarAwayM();
			SizerM();
			SizeCheckerM();
			break;
			case Staters.Fading:
			Reducer();
			FarAwayM();
			SizerM();
			break;
		}
	}

	void SizeCheckerM()
	{
		if (Lines[7].transform.localScale.z>MaxAllowedSize)
		{
			// Remembered so that Reducer can map the shrinking depth to an alpha that runs from 1
			// down to 0.
			MaxSizerHoldert = Lines[7].transform.localScale.z;
			CurrState = Staters.Fading;
		}
	}
	void SizerM()
	{
		SizeHolder = new Vector3(WidthHolder,HeighHolder,DistHolder);
		MakeLinesSizes(SizeHolder);

	}
	void FarAwayM()
	{
		// Indices 0–3 move along the axes and 4–7 along the diagonals. At 0.75 per axis, a
		// diagonal offset is about 1.06 times the distance, close to the axial lines. Lines needs
		// at least eight entries.
		Lines[0].transform.localPosition = PushInDirectionM(new Vector3(-1,0,0));
		Lines[1].transform.localPosition = PushInDirectionM(new Vector3(1,0,0));
		Lines[2].transform.localPosition = PushInDirectionM(new Vector3(0,0,-1));
		Lines[3].transform.localPosition = PushInDirectionM(new Vector3(0,0,1));
		
		Lines[4].transform.localPosition = PushInDirectionM(new Vector3(0.75f,0,0.75f));
		Lines[5].transform.localPosition = PushInDirectionM(new Vector3(-0.75f,0,0.75f));
		Lines[6].transform.localPosition = PushInDirectionM(new Vector3(0.75f,0,-0.75f));
		Lines[7].transform.localPosition = PushInDirectionM(new Vector3(-0.75f,0,-0.75f));
	}
	Vector3 PushInDirectionM(Vector3 PushDir)
	{
		Vector3 DirHolder = new Vector3();
		DirHolder+=PushDir*DistHolder;
		return DirHolder;
	}
	void AdderM()
	{
		// Distance has no limit. Width and height stop growing near their targets but can
		// overshoot them by up to one GrowSpeed step.
		DistHolder+=GrowSpeed;
		if (HeighHolder<TargetHeigh)
		{
			HeighHolder+=GrowSpeed;
		}
		if (WidthHolder<TargetWidth)
		{
			WidthHolder+=GrowSpeed;
		}
	}
	void Reducer()
	{
		DistHolder-=GrowSpeed;
		if (HeighHolder>0)
		{
			HeighHolder-=GrowSpeed;
		}
		if (WidthHolder>0)
		{
			WidthHolder-=GrowSpeed;
		}

		// Example: with MaxSizerHoldert 12 and the depth now 6, alpha is 0.5. At a depth of 0 or
		// below it is 0, so the sound stops and the wave recycles.
		AlphaHolder = Mathf.InverseLerp(0,MaxSizerHoldert,Lines[7].transform.localScale.z);
		if (AlphaHolder<=0)
		{
			Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
			ObjectPool.Recycle(transform);
		}


	}
	void MakeLinesSizes(Vector3 MakeSize)
	{
		for (int i = 0;i<Lines.Length;i++)
		{

			Lines[i].transform.localScale = MakeSize;
		}
	}
	void ColorChangingM()
	{
		float TempTime = Time.time;
		if (TempTime>BlinkerTimer)
		{
			int TempRan = Trackingtong.RandomizerMethod(LineColors.Length,0,LineColors.Length*1000,0);
			Color TempColor = LineColors[TempRan];
			TempColor.a = AlphaHolder;
			// If the picked color matches the current one, BlinkerTimer is left unchanged and a
			// new pick is tried next frame. Otherwise colors change at most every 0.05 seconds.
			if (Lines[Lines.Length-1].GetComponent<Renderer>().material.color!=TempColor)
			{
				for (int i = 0;i<Lines.Length;i++)
				{
					Lines[i].GetComponent<Renderer>().material.color = TempColor;
				}
				BlinkerTimer = TempTime+0.05f;
			}

		}
	}
}
