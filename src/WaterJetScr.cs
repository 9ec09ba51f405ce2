/*
 * Pushes the player toward the jet's collider center when they enter or stay in the trigger. The
 * push is scaled by the sprite's alpha and snapped to steps. Useable allows one launch per visit:
 * it is set on launch and cleared on exit. Solid jets stay fully visible with a looping idle
 * sound. Fader jets start hidden and move through Faded, FadingIn, Full and FadingOut as
 * MakeActive and MakeInactive are called, easing alpha toward 1 or 0. Values 0 to 3 hold push
 * strength, fade rate, snap margin and step count.
 */
using UnityEngine;
using System.Collections.Generic;
public class WaterJetScr : MonoBehaviour 
{
	public bool Useable = false;
	GameObject PlayerS;

	Explore_Movement Explorer;
	tk2dSprite Spritter;
	public int MaxPitchIncreaseTimes;
	public int CurrentPitchLevel;
	public float PitchIncreaseAmount;
	public AudioClip UseSound;
	public AudioClip IdleSound;
	public enum Typers
	{
		Solid,
		Fader
	}
	public Typers WhirlType;
	public enum FadeStaters
	{
		Faded,
		FadingIn,
		Full,
		FadingOut
	}
	public FadeStaters FadeState;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player") 
		{
			// The player and its movement script are cached on first contact and reused on later
			// contacts.
			if (Explorer == null)
			{	
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			// Useable is set even when LaunchThePlayerM skips the push because the sprite is too
			// faint. A jet that was faint on entry will not push until the player leaves and comes
			// back.
			if (!Useable)
			{
				LaunchThePlayerM();
				Useable = true;				
			}
		}

	}
	void OnTriggerStay(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player") 
		{
			if (Explorer == null)
			{	
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			if (!Useable)
			{
				LaunchThePlayerM();
				Useable = true;				
			}
		}
	}
	void OnTriggerExit(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player") 
		{
			if (Useable)
			{
				Useable = false;
			}
		}
	}

	void LaunchThePlayerM()
	{
		// Jets at alpha 0.15 or less push nothing, so a fading jet stops acting before it is fully
		// invisible.
		if (Spritter.color.a>0.15f)
		{
			// This runs before InRapidWater is set, so SoundPlayingM can tell a fresh launch from
			// a chained one.
			SoundPlayingM();
			Explorer.InRapidWater = true;
			Vector3 MovementHolder = Vector3.zero;
					// The push points from the player's center to the jet's center, and its length
					// is Values[0] times the current alpha.
					MovementHolder = ( (GetComponent<Collider>().bounds.center) -(PlayerS.GetComponent<Collider>().bounds.center) ).normalized*(Values[0].ParamValue*Spritter.color.a);
					// Snaps x and y toward zero to multiples of 1/Values[3]. Example: Values[3] of
					// 4 gives a step of 0.25, so 0.6 becomes 0.5 and -0.6 becomes -0.5. Magnitudes
					// of 1 or more, and z, are left unchanged.
					float Stepper = (1/Values[3].ParamValue);

					for (int i = 0; i<Mathf.RoundToInt(Values[3].ParamValue);i++)
					{					
						if (MovementHolder.x>=0)
						{
							if (MovementHolder.x>=(Stepper*i)  &&  MovementHolder.x<(Stepper*(i+1)))
							{
								MovementHolder.x = (Stepper*i);
							}
						}
						else
						{
							if (MovementHolder.x<=-(Stepper*i)  &&  MovementHolder.x>-(Stepper*(i+1)))
							{
								MovementHolder.x = -(Stepper*i);
							}
						}
						if (MovementHolder.y>=0)
						{
							if (MovementHolder.y>=(Stepper*i)  &&  MovementHolder.y<(Stepper*(i+1)))
							{
								MovementHolder.y = (Stepper*i);
							}
						}
						else
						{
							if (MovementHolder.y<=-(Stepper*i)  &&  MovementHolder.y>-(Stepper*(i+1)))
							{
								MovementHolder.y = -(Stepper*i);
							}
						}

					}


				if (Explorer.Values.Count>=107)
				{
					Explorer.Values[106].ParamValue  = Values[0].ParamValue;
				}
				Explorer.MovementVector = MovementHolder;
		}
	}

	void SoundPlayingM()
	{

		// A fresh launch resets the stored pitch level to 1. A chained launch while still in rapid
		// water raises it by one, up to MaxPitchIncreaseTimes. Pitch is 1 plus level times
		// PitchIncreaseAmount, so level 3 with 0.1 gives 1.3.
		if (!Explorer.InRapidWater)
		{
			Trackingtong.PlayOneShotOnSecondary(UseSound);
			CurrentPitchLevel = 1;
			Explorer.Values[93].ParamValue = CurrentPitchLevel;
		}	
		else
		{
			CurrentPitchLevel = Mathf.RoundToInt(Explorer.Values[93].ParamValue);
			if (CurrentPitchLevel<MaxPitchIncreaseTimes)
			{
				CurrentPitchLevel++;
			}
			Explorer.Values[93].ParamValue = CurrentPitchLevel;
			Trackingtong.PlayOneShotOnSecondaryPitch(UseSound, 1+(Explorer.Values[93].ParamValue*PitchIncreaseAmount) ) ;

		}
	}

	void OnEnable()
	{
		Spritter = GetComponent<tk2dSprite>();
		Color SpritColor = Spritter.color;
		switch (WhirlType)
		{
			case Typers.Solid:
				Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(),IdleSound);
				// Only alpha is set; the sprite keeps its RGB.
				Spritter.color = new Color(SpritColor.r,SpritColor.g,SpritColor.b,1);
			break;
			case Typers.Fader:
				Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
				Spritter.color = new Color(SpritColor.r,SpritColor.g,SpritColor.b,0);
			break;
		}
	}
	// Update is called once per frame
	void Update () 
	{
		UberM();
	}
	void UberM()
	{
		switch (WhirlType)
		{
			case Typers.Solid:
			break;
			case Typers.Fader:
			FaderManagerM();
			break;
		}
	}
	void FaderManagerM()
	{
		switch (FadeState)
		{
			case FadeStaters.Faded:

			break;
			case FadeStaters.FadingIn:
			//// Make Sprite Appear, Once Full -> FadeState = Full
				if (MakeSpritterAlphaM(1))
				{
					FadeState = FadeStaters.Full;
				}
			break;
			case FadeStaters.Full:
			
			break;
			case FadeStaters.FadingOut:
			//// Make Sprite disappear, Once faded -> FadeSTate = Faded
				if (MakeSpritterAlphaM(0))
				{
					Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
					FadeState = FadeStaters.Faded;
				}
			break;
		}
	}
	public void MakeInactive()
	{
		// Fade-out starts only from Full or FadingIn; calls in any other state are ignored.
		if (FadeState == FadeStaters.Full || FadeState== FadeStaters.FadingIn)
		{
			FadeState = FadeStaters.FadingOut;
		}
	}

	public void MakeActive()
	{
		if (FadeState == FadeStaters.Faded || FadeState == FadeStaters.FadingOut)
		{
			FadeState = FadeStaters.FadingIn;
			// The idle loop is restarted here because a completed fade-out stops the audio.
			Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(),IdleSound);
		}
	}

	bool MakeSpritterAlphaM(float TargetAlpha)
	{
		bool StateChangerHolder = false;
		Color ColorHolder = Spritter.color;
		// Outside the Values[2] margin around the target, alpha eases toward it at rate Values[1]
		// per second. Inside the margin, alpha snaps to the target so the exact equality check
		// below succeeds and ends the fade.
		if (ColorHolder.a>=(TargetAlpha+Values[2].ParamValue) || ColorHolder.a<=(TargetAlpha-Values[2].ParamValue))
		{
			ColorHolder.a = Mathf.Lerp(ColorHolder.a,TargetAlpha,Values[1].ParamValue*Time.deltaTime);
		}
		else
		{
			ColorHolder.a = TargetAlpha;
		}
		if (ColorHolder.a == TargetAlpha)
		{
			StateChangerHolder = true;
		}
		Spritter.color = ColorHolder;
		return StateChangerHolder;
	}
}
