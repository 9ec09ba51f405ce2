/*
 * Shows one water whirl at a time during the swimming part of the fight. It switches on when the
 * fight manager reports Swinming and off at ThirdTalk. While on, it alternates between a Faded
 * wait and an active window, picking a random whirl for each window. Values holds the timer: index
 * 0 is the end of the current wait or window, 1 its start and 2 the current time, 3 and 4 bound
 * the window length, and 5 and 6 bound the wait. Water and electric ray conditions can end a
 * window early.
 */
using UnityEngine;
using System.Collections.Generic;

public class TBurWaterOverWhirlsScr : MonoBehaviour
{
	public TBurFightManager FightScr;
	public GameObject[] ElecRays;
	public FactoryWorldWaterManager WaterManager;
	public TBurWaterWhirlsAnchorScr[] WhirlsScrs;
	/// <summary>
	/// Index into WhirlsScrs of the whirl shown in the current window.
	/// </summary>
	public int CurrWhirl;

	public Staters CurrState;
	public FadeStaters FadeState;

	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	public enum Staters
	{
		Inactive, Active
	}

	public enum FadeStaters
	{
		Faded, OnActive
	}

	// Use this for initialization
	void Start ()
	{
		// All whirls start off; the first window opens once the time passes whatever Values[0]
		// holds at the start.
		MakeAlWhirlsM (TBurWaterWhirlsAnchorScr.Staters.Inactive);
		FadeState = FadeStaters.Faded;
		CurrState = Staters.Inactive;
	}
	
	// Update is called once per frame
	void Update ()
	{
		UberM ();
	}

	void UberM()
	{
		switch (CurrState)
		{
			case Staters.Inactive:
				InactiveM ();
				break;
			case Staters.Active:
				ActiveM ();
				break;
		}
	}

	void ActiveM()
	{
		if (FightScr.CurrState == TBurFightManager.Staters.ThirdTalk)
		{
			CurrState = Staters.Inactive;
		}
		else
		{
			Values [2].ParamValue = Time.time;
			switch (FadeState)
			{
				case FadeStaters.Faded:
					if (Values [2].ParamValue > Values [0].ParamValue)
					{
						// The integer Random.Range excludes the upper bound, so any index from 0
						// to Length-1 can be picked, repeats included.
						CurrWhirl = Random.Range (0, WhirlsScrs.Length);
						Values [1].ParamValue = Values [2].ParamValue;
						Values [0].ParamValue = Values [1].ParamValue + Random.Range (Values [3].ParamValue, Values [4].ParamValue);
						MakeAllWhirlsButM (TBurWaterWhirlsAnchorScr.Staters.Inactive, CurrWhirl, TBurWaterWhirlsAnchorScr.Staters.Active);
						FadeState = FadeStaters.OnActive;
					}
					break;
				case FadeStaters.OnActive:
					if (Values [2].ParamValue > Values [0].ParamValue)
					{
						MakeAlWhirlsM (TBurWaterWhirlsAnchorScr.Staters.Inactive);
						Values [1].ParamValue = Values [2].ParamValue;
						Values [0].ParamValue = Values [1].ParamValue + Random.Range (Values [5].ParamValue, Values [6].ParamValue);
						FadeState = FadeStaters.Faded;
					}
					else if (WaterManager != null)
					{
						// The window ends early if the fluid level is under 3, the water is not
						// Idle, any electric ray is showing, or the damage level is None or
						// FirstPhase2. The wait that follows still uses Values[5] to Values[6].
						if (WaterManager.CurrFluidLevel < 3 || WaterManager.CurrFluidState != FactoryWorldWaterManager.SalsaStates.Idle || CheckElecRaysM () == true || FightScr.CurrDamageLevel == TBurFightManager.DamageLevels.None || FightScr.CurrDamageLevel == TBurFightManager.DamageLevels.FirstPhase2)
						{
							MakeAlWhirlsM (TBurWaterWhirlsAnchorScr.Staters.Inactive);
							Values [1].ParamValue = Values [2].ParamValue;
							Values [0].ParamValue = Values [1].ParamValue + Random.Range (Values [5].ParamValue, Values [6].ParamValue);
							FadeState = FadeStaters.Faded;
						}
						else
						{
							// Otherwise the chosen whirl is set active again and the rest
							// inactive, every frame.
							MakeAllWhirlsButM (TBurWaterWhirlsAnchorScr.Staters.Inactive, CurrWhirl, TBurWaterWhirlsAnchorScr.Staters.Active);
						}
					}
					else
					{
						// Without a water manager no early-exit check runs, so the whirl ends only
						// with its timer.
						MakeAllWhirlsButM (TBurWaterWhirlsAnchorScr.Staters.Inactive, CurrWhirl, TBurWaterWhirlsAnchorScr.Staters.Active);
					}
					break;
			}
		}
	}

	bool CheckElecRaysM()
	{
		bool Axel = false;

		if (ElecRays.Length > 0)
		{
			for (int i = 0; i < ElecRays.Length; i++)
			{
				// Null entries are skipped, and one active ray is enough.
				if (ElecRays [i] != null && ElecRays [i].activeInHierarchy == true)
				{
					Axel = true;
					break;
				}
			}
		}

		return Axel;
	}

	void InactiveM()
	{
		if (FightScr.CurrState == TBurFightManager.Staters.Swinming)
		{
			CurrState = Staters.Active;
		}
	}

	void MakeAllWhirlsButM(TBurWaterWhirlsAnchorScr.Staters ToMake, int Numberer, TBurWaterWhirlsAnchorScr.Staters ToMake2)
	{
		// Each non-null whirl other than Numberer gets ToMake, with FadingIn treated as Active and
		// FadingOut as Inactive. The whirl at Numberer gets MakeActiveM whatever ToMake2 is, and
		// if Numberer is out of range every whirl gets ToMake.
		if (WhirlsScrs.Length > 0)
		{
			for (int i = 0; i < WhirlsScrs.Length; i++)
			{
				if (WhirlsScrs[i] != null)
				{
					if (i != Numberer)
					{
						switch (ToMake)
						{
							case TBurWaterWhirlsAnchorScr.Staters.Active:
								WhirlsScrs [i].MakeActiveM ();
								break;
							case TBurWaterWhirlsAnchorScr.Staters.FadingIn:
								WhirlsScrs [i].MakeActiveM ();
								break;
							case TBurWaterWhirlsAnchorScr.Staters.Inactive:
								WhirlsScrs [i].MakeInactiveM ();
								break;
							case TBurWaterWhirlsAnchorScr.Staters.FadingOut:
								WhirlsScrs [i].MakeInactiveM ();
								break;
						}
					}
					else
					{
						switch (ToMake2)
						{
							case TBurWaterWhirlsAnchorScr.Staters.Active:
								WhirlsScrs [i].MakeActiveM ();
								break;
							case TBurWaterWhirlsAnchorScr.Staters.FadingIn:
								WhirlsScrs [i].MakeActiveM ();
								break;
							case TBurWaterWhirlsAnchorScr.Staters.Inactive:
								WhirlsScrs [i].MakeActiveM ();
								break;
							case TBurWaterWhirlsAnchorScr.Staters.FadingOut:
								WhirlsScrs [i].MakeActiveM ();
								break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Applies one state to every non-null whirl, using the same mapping as MakeAllWhirlsButM.
	/// </summary>
	void MakeAlWhirlsM(TBurWaterWhirlsAnchorScr.Staters ToMake)
	{
		if (WhirlsScrs.Length > 0)
		{
			for (int i = 0; i < WhirlsScrs.Length; i++)
			{
				if (WhirlsScrs[i] != null)
				{
					switch (ToMake)
					{
						case TBurWaterWhirlsAnchorScr.Staters.Active:
							WhirlsScrs [i].MakeActiveM ();
							break;
						case TBurWaterWhirlsAnchorScr.Staters.FadingIn:
							WhirlsScrs [i].MakeActiveM ();
							break;
						case TBurWaterWhirlsAnchorScr.Staters.Inactive:
							WhirlsScrs [i].MakeInactiveM ();
							break;
						case TBurWaterWhirlsAnchorScr.Staters.FadingOut:
							WhirlsScrs [i].MakeInactiveM ();
							break;
					}
				}
			}
		}
	}
}
