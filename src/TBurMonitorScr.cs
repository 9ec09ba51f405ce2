/*
 * Runs an in-world monitor that either cycles random showcase animations or, for cut scenes, pops
 * open to show an idle, talking, calling or blank picture. Update advances the opening and closing
 * scale, then SpriteItM picks the animation for the current picture while the monitor is not Off.
 * All timing is shared through Values: index 0 is the end of the current phase, 1 its start and 2
 * the current time. Indices 3 and 4 bound the showcase interval, 7 and 8 shape opening, and 9 sets
 * the closing length, so Values needs at least ten entries before any open or close.
 */
using UnityEngine;
using System.Collections.Generic;

public class TBurMonitorScr : MonoBehaviour
{
	private tk2dSprite Spritter;
	private tk2dSpriteAnimator Minator;

	private string[] IdleSprites;
	private string[] TalkingSprites;
	public string BlankAnim, CallAnim, IdleAnim, TalkingAnim;

	public string[] ShowcaseAnims;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	public MonitorTypes MonitorType;
	public Staters CurrState;
	public PictureStates PictureState;

	public enum MonitorTypes
	{
		ShowCaser, CutScene
	}

	public enum PictureStates
	{
		IdleNpc, TalkingNpc, Showcasing, Calling, Blank
	}

	public enum Staters
	{
		Off, TurningOn, On, TurningOff
	}

	// Use this for initialization
	void Start ()
	{
		Spritter = GetComponent<tk2dSprite> ();

		Minator = GetComponent<tk2dSpriteAnimator> ();

		switch (MonitorType)
		{
			case MonitorTypes.ShowCaser:
				// Starts on a random showcase animation and schedules the next change between
				// Values[3] and Values[4] seconds from now.
				Trackingtong.MakeAnimPlay (Minator, ShowcaseAnims [Trackingtong.RandomizerMethod (ShowcaseAnims.Length, 0, ShowcaseAnims.Length * 1000, 0)]);
				Values [2].ParamValue = Time.time;
				Values [1].ParamValue = Values [2].ParamValue;
				Values [0].ParamValue = Values [1].ParamValue + Random.Range (Values [3].ParamValue, Values [4].ParamValue);
				PictureState = PictureStates.Showcasing;
				CurrState = Staters.On;
				break;
			case MonitorTypes.CutScene:
				PictureState = PictureStates.IdleNpc;
				CurrState = Staters.Off;
				// Cut scene monitors start collapsed to zero scale and wait for MakeTurnOn or
				// MakeForcedTurnOn.
				transform.localScale = Vector3.zero;
				break;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch (CurrState)
		{
			case Staters.Off:
				break;
			case Staters.TurningOn:
				TurnOnM ();
				break;
			case Staters.On:
				break;
			case Staters.TurningOff:
				TurnOffM ();
				break;
		}

		SpriteItM ();
	}

	/// <summary>
	/// Unlike MakeTurnOn, this works from any state: it snaps the scale to zero and restarts the
	/// opening with the given picture.
	/// </summary>
	public void MakeForcedTurnOn(PictureStates PicState)
	{
		transform.localScale = Vector3.zero;
		Values [2].ParamValue = Time.time;
		Values [1].ParamValue = Values [2].ParamValue;
		Values [0].ParamValue = Values [1].ParamValue + Values [7].ParamValue;
		PictureState = PicState;
		CurrState = Staters.TurningOn;
	}

	void TurnOffM()
	{
		// InverseLerp clamps to 0..1, so the scale shrinks evenly from 1 to 0 over Values[9]
		// seconds and stays at zero.
		float Lerpee = Mathf.InverseLerp (Values [1].ParamValue, Values [0].ParamValue, Time.time);
		transform.localScale = Vector3.Lerp (new Vector3 (1f, 1f, 1f), Vector3.zero, Lerpee); 
		if (Lerpee >= 1f)
		{
			CurrState = Staters.Off;
		}
	}

	/// <summary>
	/// Ignored unless On, so a close cannot cut into an opening; the picture falls back to IdleNpc.
	/// </summary>
	public void MakeTurnOff()
	{
		if (CurrState == Staters.On)
		{
			Values [2].ParamValue = Time.time;
			Values [1].ParamValue = Values [2].ParamValue;
			Values [0].ParamValue = Values [1].ParamValue + Values [9].ParamValue;
			PictureState = PictureStates.IdleNpc;
			CurrState = Staters.TurningOff;
		}
	}

	public void MakeTurnOff(PictureStates PicState)
	{
		if (CurrState == Staters.On)
		{
			Values [2].ParamValue = Time.time;
			Values [1].ParamValue = Values [2].ParamValue;
			Values [0].ParamValue = Values [1].ParamValue + Values [9].ParamValue;
			PictureState = PicState;
			CurrState = Staters.TurningOff;
		}
	}

	void SpriteItM()
	{
		if (CurrState != Staters.Off)
		{
			// Refreshes the current time on each visible frame, and RandomSPriteM compares it
			// against the end time.
			Values [2].ParamValue = Time.time;
			switch (PictureState)
			{
				case PictureStates.Blank:
					Trackingtong.MakeAnimPlay (Minator, BlankAnim);
					break;
				case PictureStates.Calling:
					Trackingtong.MakeAnimPlay (Minator, CallAnim);
					break;
				case PictureStates.IdleNpc:
					Trackingtong.MakeAnimPlay (Minator, IdleAnim);
					break;
				case PictureStates.TalkingNpc:
					Trackingtong.MakeAnimPlay (Minator, TalkingAnim);
					break;
				case PictureStates.Showcasing:
					RandomSPriteM (ShowcaseAnims);
					break;
			}
		}
	}

	void RandomSPriteM(string[] Stringy)
	{
		// Once the interval passes, it plays another random showcase animation, which may be the
		// current one again, and schedules the next change between Values[3] and Values[4]
		// seconds.
		if (Values [2].ParamValue > Values [0].ParamValue)
		{
			Trackingtong.MakeAnimPlay (Minator, ShowcaseAnims [Trackingtong.RandomizerMethod (ShowcaseAnims.Length, 0, ShowcaseAnims.Length * 1000, 0)]);
			Values [1].ParamValue = Values [2].ParamValue;
			Values [0].ParamValue = Values [1].ParamValue + Random.Range (Values [3].ParamValue, Values [4].ParamValue);
		}
	}

	//Utility
	int RandomizerMethod(int Possibilities, int Min, int Max, int Returner)
	{
		// Splits Min..Max into Possibilities buckets of width Max / Possibilities. With 3, 0 and
		// 3000 the width is 1000, so a roll of 1500 gives 1. A roll past the last full bucket,
		// which can happen when Max is not a multiple, returns Returner unchanged.
		int RandValue = Random.Range (Min, Max);
		int Divider = Max / Possibilities;
		for (int i = 0; i < Possibilities; i++)
		{
			if (RandValue >= Divider * i && RandValue < Divider * (i + 1))
			{
				Returner = i;
				break;
			}
		}
		return Returner;
	}

	void NextSPriteM(float Timer, string[] Stringy)
	{
		if (Values [2].ParamValue > Values [0].ParamValue)
		{
			// Steps to the sprite after the current one, wrapping to the first. If the current
			// sprite is not in the list, nothing changes, but the timer still restarts for Timer
			// seconds.
			if (Stringy.Length > 0)
			{
				int SpriteSpot = 0;
				for (int i = 0; i < Stringy.Length; i++)
				{
					if (Spritter.CurrentSprite.name == Stringy [i])
					{
						if (i >= (Stringy.Length - 1))
						{
							Spritter.SetSprite (Stringy [0]);
						}
						else
						{
							Spritter.SetSprite (Stringy [i + 1]);
						}
						break;
					}
				}
			}
			
			Values [1].ParamValue = Values [2].ParamValue;
			Values [0].ParamValue = Values [1].ParamValue + Timer;
		}
	}

	void TurnOnM()
	{
		// Opening has two phases: x and z grow over Values[7]*Values[8] seconds, then y grows
		// until Values[0]. With start 10, Values[7] 1 and Values[8] 0.4, width opens from 10 to
		// 10.4 and height from 10.4 to 11.
		float LerpeeFst = Mathf.InverseLerp (Values [1].ParamValue, Values [1].ParamValue + (Values [7].ParamValue * Values [8].ParamValue), Time.time);
		float LerpeeSec = Mathf.InverseLerp (Values [1].ParamValue + (Values [7].ParamValue * Values [8].ParamValue), Values [0].ParamValue, Time.time);
		Vector3 TargetScale = new Vector3 (Mathf.Lerp (0f, 1f, LerpeeFst), Mathf.Lerp (0f, 1f, LerpeeSec), Mathf.Lerp (0f, 1f, LerpeeFst));
		transform.localScale = TargetScale;

		if (LerpeeSec >= 1f)
		{
			CurrState = Staters.On;
		}
	}

	/// <summary>
	/// Only from Off; the monitor opens over Values[7] seconds showing the idle picture.
	/// </summary>
	public void MakeTurnOn()
	{
		if (CurrState == Staters.Off)
		{
			Values [2].ParamValue = Time.time;
			Values [1].ParamValue = Values [2].ParamValue;
			Values [0].ParamValue = Values [1].ParamValue + Values [7].ParamValue;
			PictureState = PictureStates.IdleNpc;
			CurrState = Staters.TurningOn;
		}
	}
}
