/*
 * Runs a splash screen as a per-frame state machine. Update dispatches on CurrState, and each
 * state handler fades an overlay alpha or waits on a timer or sprite animation before advancing
 * CurrState. The Ended state fades to black and then loads NextScene. OnGUI draws the Filter
 * texture twice over the whole screen, tinted by FlashColor and then FadeColor, so those two
 * alphas are what the handlers animate. CountToFade reads WaitTimes[2] and the other coroutines
 * read WaitTimes[0] and WaitTimes[1], so the array needs at least three entries.
 */
using System;
using System.Collections;
using UnityEngine;

public class SplashManager : MonoBehaviour
{
	public enum Modes
	{
		CastleAtFront = 0,
		CastleAtBack = 1,
		FadeFront = 2,
		FadeBack = 3
	}

	public enum Staters
	{
		Playing = 0,
		Ended = 1,
		Stopped = 2,
		FadingIn = 3,
		FadingOut = 4,
		IniFadingIn = 5,
		HoldingM = 6,
		PreLogoHolding = 7
	}

	public string NextScene;

	public float SoundDelay;

	public float[] WaitTimes;

	public float FadeSpeed;

	public Texture2D Filter;

	private ParticleSystem[] PartSystems;

	/// <summary>
	/// Alpha of the first overlay pass. Start sets it to 1, so the scene stays hidden until IniM
	/// fades it out.
	/// </summary>
	private Color FlashColor = Color.black;

	/// <summary>
	/// Alpha of the second overlay pass, raised by EndingFadeM. Reaching 1 triggers the scene load.
	/// </summary>
	private Color FadeColor = Color.black;

	public GameObject BackSprite;

	public GameObject FrontCastle;

	public GameObject BackCastle;

	public float TargetVol;

	public float VolSpeed;

	public AudioSource SingleSource;

	public AudioClip GlitchSound;

	public AudioSource AmbianceSource;

	public float PreLogoTime;

	public float LogoTimeHolder;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public Modes Mode;

	public Staters CurrState;

	private IEnumerator Startertor;

	private IEnumerator Countertor;

	private IEnumerator TorterStart;

	private bool LogoPlayed;

	private bool StartedCount;

	private void Awake()
	{
		Application.targetFrameRate = 60;
	}

	private void Start()
	{
		Application.targetFrameRate = 60;
		Camera.main.gameObject.transform.position = new Vector3(0f, 0f, -10f);
		Resolution[] resolutions = Screen.resolutions;
		// Falls back to the last listed resolution when none is at least as large as the current
		// one in both dimensions.
		int num = resolutions.Length - 1;
		for (int index = 0; index < resolutions.Length; index++)
		{
			if (Screen.currentResolution.width <= resolutions[index].width && Screen.currentResolution.height <= resolutions[index].height)
			{
				num = index;
				break;
			}
		}
		if (Screen.fullScreen)
		{
			Screen.SetResolution(resolutions[num].width, resolutions[num].height, true);
		}
		Camera.main.ResetAspect();
		Cursor.visible = false;
		// PlayerPrefs.GetInt returns 0 for a missing key, and the flag is set to 1 right after, so
		// case 0 runs on the first launch only. It replaces zero volumes with 5, forces full
		// screen and sets the letter speed.
		switch (PlayerPrefs.GetInt("MadeFullScreen"))
		{
		case 0:
			if (PlayerPrefs.GetFloat("SFXVolume") == 0f)
			{
				PlayerPrefs.SetFloat("SFXVolume", 5f);
			}
			if (PlayerPrefs.GetFloat("MusicVolume") == 0f)
			{
				PlayerPrefs.SetFloat("MusicVolume", 5f);
			}
			Screen.fullScreen = true;
			PlayerPrefs.SetInt("DialogsLetterSpeed", 1);
			break;
		case 1:
			break;
		}
		PlayerPrefs.SetInt("MadeFullScreen", 1);
		FlashColor.a = 1f;
		FadeColor.a = 0f;
		GameObject[] array = GameObject.FindGameObjectsWithTag("Explosion");
		PartSystems = new ParticleSystem[array.Length];
		for (int i = 0; i < array.Length; i++)
		{
			PartSystems[i] = array[i].GetComponent<ParticleSystem>();
		}
		Startertor = WaitToStop();
		TorterStart = StartCounter();
		// Stored so that FadingOutM starts this one instance.
		Countertor = CountToFade();
		GetComponent<AudioSource>().volume = 0.5f;
		LogoPlayed = false;
		Resolution[] array2 = Screen.resolutions;
		// The final resolution request uses the last entry of Screen.resolutions with its refresh
		// rate and keeps the current full-screen setting.
		Screen.SetResolution(array2[array2.Length - 1].width, array2[array2.Length - 1].height, Screen.fullScreen, array2[array2.Length - 1].refreshRate);
	}

	private void Update()
	{
		UberM();
	}

	private void OnGUI()
	{
		GUI.depth = 0;
		GUI.color = FlashColor;
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), Filter);
		GUI.color = FadeColor;
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), Filter);
	}

	/// <summary>
	/// Runs one handler per frame for the current state. Because fades step per frame, their
	/// durations depend on the frame rate, which Start requests as 60.
	/// </summary>
	private void UberM()
	{
		switch (CurrState)
		{
		case Staters.IniFadingIn:
			IniM();
			break;
		case Staters.PreLogoHolding:
			PreLogoHoldingM();
			break;
		case Staters.HoldingM:
			HoldingM();
			break;
		case Staters.Playing:
			MakeVol(TargetVol);
			break;
		case Staters.FadingIn:
			FadingInM();
			break;
		case Staters.FadingOut:
			FadingOutM();
			break;
		case Staters.Ended:
			MakeVol(0f);
			EndingFadeM();
			// Passes the current fade alpha and AmbianceSource to the tracking helper on each
			// frame of the ending fade.
			Trackingtong.LerpSpecificVolToZeroM(FadeColor.a, AmbianceSource);
			break;
		case Staters.Stopped:
			break;
		}
	}

	private void PreLogoHoldingM()
	{
		if (Time.time > LogoTimeHolder)
		{
			SingleSource.PlayDelayed(SoundDelay);
			FrontCastle.GetComponent<tk2dSpriteAnimator>().Play();
			CurrState = Staters.HoldingM;
		}
	}

	/// <summary>
	/// Until the animator reports it is playing, Play is retried each frame. After that, each later
	/// frame assigns Delgatoria as the completion callback, replacing any earlier one rather than
	/// adding to it, so Ended is set once the clip finishes.
	/// </summary>
	private void HoldingM()
	{
		if (!LogoPlayed)
		{
			if (FrontCastle.GetComponent<tk2dSpriteAnimator>().Playing)
			{
				LogoPlayed = true;
				return;
			}
			FrontCastle.GetComponent<tk2dSpriteAnimator>().Play();
		}
		else
		{
			FrontCastle.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = new Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(Delgatoria);
		}
	}

	private void Delgatoria(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper)
	{
		CurrState = Staters.Ended;
	}

	/// <summary>
	/// Clears the opening flash at twice FadeSpeed per frame. With FadeSpeed 0.02 the alpha goes 1,
	/// 0.96, 0.92 and so on, reaching non-positive after 25 frames, and the logo wait is then timed
	/// from that moment.
	/// </summary>
	private void IniM()
	{
		if (FlashColor.a > 0f)
		{
			FlashColor.a -= FadeSpeed * 2f;
		}
		else
		{
			LogoTimeHolder = Time.time + PreLogoTime;
			CurrState = Staters.PreLogoHolding;
		}
	}

	private IEnumerator StartCounter()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(WaitTimes[0], WaitTimes[1]));
		FrontCastle.GetComponent<tk2dSpriteAnimator>().Play();
		CurrState = Staters.FadingIn;
	}

	/// <summary>
	/// Raises the flash to full alpha, then hands over to FadingOutM.
	/// </summary>
	private void FadingInM()
	{
		if (FlashColor.a < 1f)
		{
			FlashColor.a += FadeSpeed;
		}
		else
		{
			CurrState = Staters.FadingOut;
		}
	}

	/// <summary>
	/// While the flash fades, both castle sprites gain FadeSpeed alpha per frame. This state keeps
	/// running until the coroutine sets Ended, so StartedCount ensures CountToFade is started only
	/// once.
	/// </summary>
	private void FadingOutM()
	{
		if (FlashColor.a > 0f)
		{
			BackCastle.GetComponent<tk2dSprite>().color = new Color(255f, 255f, 255f, BackCastle.GetComponent<tk2dSprite>().color.a + FadeSpeed);
			FrontCastle.GetComponent<tk2dSprite>().color = new Color(255f, 255f, 255f, FrontCastle.GetComponent<tk2dSprite>().color.a + FadeSpeed);
			FlashColor.a -= FadeSpeed;
		}
		else if (!StartedCount)
		{
			StartCoroutine(Countertor);
			StartedCount = true;
		}
	}

	private void EndingFadeM()
	{
		if (FadeColor.a < 1f)
		{
			FadeColor.a += FadeSpeed;
		}
		else
		{
			Application.LoadLevel(NextScene);
		}
	}

	/// <summary>
	/// Ends the sequence WaitTimes[2] seconds after the fade-out finished.
	/// </summary>
	private IEnumerator CountToFade()
	{
		yield return new WaitForSeconds(WaitTimes[2]);
		CurrState = Staters.Ended;
	}

	/// <summary>
	/// After a random wait, shows the flash at full alpha for 0.1 seconds while revealing the
	/// objects for the current Mode. In CastleAtBack mode it also pauses any playing explosion
	/// particles. It moves to Ended 2 seconds later.
	/// </summary>
	private IEnumerator WaitToStop()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(WaitTimes[0], WaitTimes[1]));
		FlashColor.a = 1f;
		switch (Mode)
		{
		case Modes.CastleAtFront:
			FrontCastle.SetActive(true);
			BackSprite.SetActive(true);
			break;
		case Modes.CastleAtBack:
		{
			BackCastle.SetActive(true);
			BackSprite.SetActive(true);
			ParticleSystem[] partSystems = PartSystems;
			foreach (ParticleSystem particleSystem in partSystems)
			{
				if (particleSystem.isPlaying)
				{
					particleSystem.Pause();
				}
			}
			break;
		}
		}
		yield return new WaitForSeconds(0.1f);
		FlashColor.a = 0f;
		yield return new WaitForSeconds(2f);
		CurrState = Staters.Ended;
	}

	/// <summary>
	/// Steps the volume by VolSpeed per frame toward target. With no clamp, the last step can pass
	/// the target.
	/// </summary>
	private void MakeVol(float target)
	{
		if (GetComponent<AudioSource>().volume < target)
		{
			GetComponent<AudioSource>().volume += VolSpeed;
		}
		else if (GetComponent<AudioSource>().volume > target)
		{
			GetComponent<AudioSource>().volume -= VolSpeed;
		}
	}
}
