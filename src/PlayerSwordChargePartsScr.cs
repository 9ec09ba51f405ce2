/*
 * Plays the sword-charge particle and light effect beside the player while a charge is held.
 * Enabling resets it to Booting, which sets its position once at the player plus PlayerOffset and
 * starts looping particles and the light curve. Holding then checks Explorer each frame and
 * switches to Ending when combat or sword holding stops or the charge level is reached. The
 * particles then play out and the object goes back to the pool.
 */
using UnityEngine;

public class PlayerSwordChargePartsScr : MonoBehaviour
{
	GameObject PlayerS;
	Explore_Movement Explorer;
	public float NormalPlaybackSpeed;
	public float EndPlaybackSpeed;
	public Light Lighter;
	public float MaxIntent;
	public float LightCurveTime;
	float StartCurveTime;
	float EndCurveTime;
	public AnimationCurve LightCurve;

	public Vector3 PlayerOffset;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public enum Staters {Booting, Holding, Ending}
	public Staters CurrState;

	void OnEnable()
	{
		// The player is looked up only on the first enable; later reuses keep the cached
		// reference.
		if(Explorer == null)
		{
			PlayerS = Trackingtong.PlayerFindingMethod3();
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		if(Lighter != null)
		{
			Lighter.intensity = 0;
		}
		GetComponent<ParticleSystem>().Stop();
		GetComponent<ParticleSystem>().Clear();
		CurrState = Staters.Booting;
	}

	void Update ()
	{
		UberM();
	}

	void UberM()
	{
		switch(CurrState)
		{
			case Staters.Booting: BootingM();DisablingM(); break;
			case Staters.Holding: DisablingM(); break;
			case Staters.Ending: EndingM(); break;
		}
		LightingM();
	}

	void LightingM()
	{
		if(Lighter != null)
		{
			// Intensity follows LightCurve for LightCurveTime seconds after boot, then keeps its
			// last value. With a time of 1, half a second in evaluates the curve at 0.5.
			if(Time.time <= EndCurveTime)
			{
				Lighter.intensity = MaxIntent * LightCurve.Evaluate(Mathf.InverseLerp(StartCurveTime, EndCurveTime, Time.time));
			}
		}
	}

	void DisablingM()
	{
		if(Explorer.Over_State != Explore_Movement.Player_States.Fighting)
		{
			DisableMeM();
		}
		else if(Explorer.Fight_States != Explore_Movement.Fighting_States.HoldingSword)
		{
			DisableMeM();
		}
		else
		{
			// Which charged flag ends the effect depends on whether a second charge level is
			// available.
			if(Explorer.CanChargeSword2 == false)
			{
				if(Explorer.ChargedSword1 == true)
				{
					DisableMeM();
				}
			}
			else
			{
				if(Explorer.ChargedSword2 == true)
				{
					DisableMeM();
				}
			}
		}
	}

	void DisableMeM()
	{
		// Turning the loop off lets the existing particles finish at EndPlaybackSpeed instead of
		// cutting them off.
		GetComponent<ParticleSystem>().loop = false;
		GetComponent<ParticleSystem>().playbackSpeed = EndPlaybackSpeed;
		CurrState = Staters.Ending;
	}

	void EndingM()
	{
		// Goes back to the pool only once every particle has died.
		if(GetComponent<ParticleSystem>().IsAlive() == false)
		{
			ObjectPool.Recycle(transform);
		}
	}

	void BootingM()
	{
		transform.position = PlayerS.transform.position + PlayerOffset;
		GetComponent<ParticleSystem>().loop = true;
		GetComponent<ParticleSystem>().Play();
		GetComponent<ParticleSystem>().playbackSpeed = NormalPlaybackSpeed;

		StartCurveTime = Time.time;
		EndCurveTime = StartCurveTime + LightCurveTime;

		CurrState = Staters.Holding;
	}

}
