/*
 * Runs a repeating lightning cycle. Idle waits a random delay, LightsShowing plays a random
 * thunder clip, then a full-screen texture drawn in OnGUI fades in, holds for a random time and
 * fades out before Idle starts again. Start records each configured light's intensity as its
 * maximum, then zeroes and deactivates those lights. Every state except Idle and Inactive sets all
 * layer intensities to zero each frame through LighttsKillerM.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Final lightning manager scr.
/// </summary>
public class FinalLightningManagerScr : MonoBehaviour
{

	public StitchesFinalFightManager Manager;

	int LightsCounter;

	public enum Staters
	{
		Idle,
		LightsShowing,
		FilterFlashingIn,
		Inactive,
		FilterFlashingOut,
		FilterHolding
	}
	public Staters CurrState;
	/// <summary>
	/// Index meanings: 0 deadline, 1 phase start, 2 current time, 3 fade-in speed, 4 fade-out
	/// speed, 5 alpha tolerance, 7–8 idle delay range, 9–10 hold time range.
	/// </summary>
	public List <FloatsBuilder> Values=new List<FloatsBuilder>();
	float[] PerLayerLerpers;

	public Texture2D Filter;
	public Color GuiColor;
	[Range(0f, 1f)]public float FilterMaxOpp;

	public List <AudioClipsBuilder> ThunderSounds=new List<AudioClipsBuilder>();

	public List <LightAndIntentsBuilderHolder> Lightts=
		new List<LightAndIntentsBuilderHolder>();

	// Use this for initialization
	void Start()
	{

		// Alpha starts at 0 so the first fade-in begins from transparent.
		GuiColor.a=0f;

		// One entry per layer. FilterFadeOutM goes back to Idle only when every entry is at or
		// below zero, and MakeLayerLerpers sets them all to zero here.
		PerLayerLerpers=new float[Lightts.Count];

		// Must run before the intensities are zeroed, otherwise each light's stored maximum would
		// be 0.
		MakeIntentsHolder();
		MakeLayerLerpers(0f);

		for(int i=0; i<PerLayerLerpers.Length; i++)
		{

			MakeLayerLightsIntent(Lightts[i], 0f);

			if(Lightts[i].Lightts.Count>0)
			{
				for(int j=0; j<Lightts[i].Lightts.Count; j++)
				{
					if(Lightts[i].Lightts[j].Lightt!=null)
					{
						Lightts[i].Lightts[j].Lightt.gameObject.SetActive(false);
					}
				}
			}

		}

		MakeIdleM();

	}

	void OnGUI()
	{

		if(CurrState==Staters.FilterFlashingIn || CurrState==Staters.FilterFlashingOut || 
			CurrState==Staters.FilterHolding)
		{

			GUI.color=GuiColor;
			// A lower GUI.depth draws on top of OnGUI output that uses a higher depth.
			GUI.depth=-1;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);

		}

	}

	// Update is called once per frame
	void Update()
	{

		switch(CurrState)
		{
			case Staters.Inactive:
			{
				break;
			}
			case Staters.Idle:
			{
				IdleM();
				break;
			}
			case Staters.LightsShowing:
			{
				LighttsKillerM();
				LightsShowingM();
				break;
			}
			case Staters.FilterFlashingIn:
			{
				LighttsKillerM();
				FilterFadeInM();
				break;
			}
			case Staters.FilterHolding:
			{
				LighttsKillerM();
				FilterHoldingM();
				break;
			}
			case Staters.FilterFlashingOut:
			{
				LighttsKillerM();
				FilterFadeOutM();
				break;
			}
		}

	}

	void FilterFadeOutM()
	{

		// Fades toward 0 until alpha reaches the tolerance Values[5], then snaps to 0; for example
		// with tolerance 0.01, alpha 0.009 becomes 0.
		if(GuiColor.a>Values[5].ParamValue)
		{
			GuiColor.a=Mathf.Lerp(GuiColor.a, 0f, Values[4].ParamValue*Time.deltaTime);
		}
		else
		{

			GuiColor.a=0f;

			bool True=true;

			for(int i=0; i<PerLayerLerpers.Length; i++)
			{
				if(PerLayerLerpers[i]>0f)
				{
					True=false;
					break;
				}
			}

			if(True==true)
			{
				MakeIdleM();
			}

		}

	}

	void FilterHoldingM()
	{
		Values[2].ParamValue=Time.time;
		// The hold ends when the current time passes the deadline set in FilterFadeInM.
		if(Values[2].ParamValue>Values[0].ParamValue)
		{
			CurrState=Staters.FilterFlashingOut;
		}
	}

	void FilterFadeInM()
	{

		// Lerps toward 1 but stops within the tolerance of FilterMaxOpp and snaps to it; for
		// example max 0.6 and tolerance 0.02 stop at 0.58 or more and then set 0.6.
		if(GuiColor.a<FilterMaxOpp-Values[5].ParamValue)
		{
			GuiColor.a=Mathf.Lerp(GuiColor.a, 1f, Values[3].ParamValue*Time.deltaTime);
		}
		else
		{

			GuiColor.a=FilterMaxOpp;
			
			Values[2].ParamValue=Time.time;
			
			Values[1].ParamValue=Values[2].ParamValue;
			
			// The hold lasts a random Values[9] to Values[10] seconds.
			Values[0].ParamValue=Values[1].ParamValue+Random.Range(Values[9].ParamValue, 
				Values[10].ParamValue);

			CurrState=Staters.FilterHolding;

		}

	}

	void LighttsKillerM()
	{

		for(int i=0; i<PerLayerLerpers.Length; i++)
		{
			
			MakeLayerLightsIntent(Lightts[i], 0f);
			
		}

	}

	void LightsShowingM()
	{

		Values[2].ParamValue=Time.time;
		if(Values[2].ParamValue>Values[0].ParamValue)
		{

			PlayerTrackingFunctions Tracky=new PlayerTrackingFunctions();

			if(ThunderSounds.Count>0)
			{

				// The clip index comes from RandomizerMethod given the list count. The call is
				// made only when the list has at least one clip.
				Tracky.PlayOneShotOnSecondary(ThunderSounds[Tracky.RandomizerMethod(
					ThunderSounds.Count, 0, ThunderSounds.Count*1000, 0)].Clip);

			}

			// The filter fade-in starts even when no clip is configured.
			CurrState=Staters.FilterFlashingIn;
		}

	}

	void MakeLayerLerpers(float Maker)
	{

		for(int i=0; i<PerLayerLerpers.Length; i++)
		{
			PerLayerLerpers[i]=Maker;
		}

	}

	void IdleM()
	{

		Values[2].ParamValue=Time.time;
		// When the random idle delay runs out, the lightning sequence begins.
		if(Values[2].ParamValue>Values[0].ParamValue)
		{
			LightsCounter=0;
			CurrState=Staters.LightsShowing;
		}

	}

	void MakeIdleM()
	{

		Values[2].ParamValue=Time.time;

		Values[1].ParamValue=Values[2].ParamValue;

		// Idle lasts a random Values[7] to Values[8] seconds from now.
		Values[0].ParamValue=Values[1].ParamValue+Random.Range(Values[7].ParamValue, 
			Values[8].ParamValue);

		CurrState=Staters.Idle;

	}

	/// <summary>
	/// Makes the intents holder.
	/// </summary>
	void MakeIntentsHolder()
	{

		if(Lightts.Count>0)
		{

			for(int i=0; i<Lightts.Count; i++)
			{

				if(Lightts[i].Lightts.Count>0)
				{

					for(int j=0; j<Lightts[i].Lightts.Count; j++)
					{

						// Null entries are skipped here and in every other loop over the lights.
						if(Lightts[i].Lightts[j].Lightt!=null)
						{
							Lightts[i].Lightts[j].MaxIntentHolder=
								Lightts[i].Lightts[j].Lightt.intensity;
						}

					}

				}

			}

		}

	}

	/// <summary>
	/// Makes the layer lights intent.
	/// </summary>
	/// <param name="Builder">Builder.</param>
	/// <param name="Lerper">Lerper.</param>
	void MakeLayerLightsIntent(LightAndIntentsBuilderHolder Builder, float Lerper)
	{

		if(Builder.Lightts.Count>0)
		{
			
			for(int i=0; i<Builder.Lightts.Count; i++)
			{
				
				if(Builder.Lightts[i].Lightt!=null)
				{
					
					// The intensity is the stored maximum times Lerper; for example max 3 and
					// Lerper 0.5 give 1.5, and 0 turns the light off.
					Builder.Lightts[i].Lightt.intensity=Builder.Lightts[i].MaxIntentHolder*Lerper;
					
				}
				
			}
			
		}

	}

}
