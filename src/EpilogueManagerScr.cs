/*
 * Runs the epilogue as a timed state machine. After an initial delay it has the text manager show
 * the paper, waits for each block of text, then either throws in the next picture or, once every
 * picture is out and the text manager signals credits mode, waits for the credits to finish. After
 * the credits it zooms the camera onto the last picture, fades a full-screen texture to opaque and
 * loads the Finale scene. Values holds timing and camera numbers by index, with Values[0] as the
 * current deadline and Values[1] as the start of a timed phase. SongSwitchingM runs every frame
 * before the state handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class EpilogueManagerScr : MonoBehaviour {

	public Object NextSceneObjt;



	//Values
	public List<FloatsBuilder>Values = new List<FloatsBuilder>();
	//Sounds
	public List<AudioClipsBuilder>Sounds = new List<AudioClipsBuilder>();



	public enum Staters
	{
		AwaitingIniTime,
		AwaitingPaper,
		ThrowingPicture,
		AwaitingText,
		AwaitingNextPress,
		AwaitingCredits,
		FinalZoomIn,
		FinalFadeIn
	}
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public CreditsSceneScr CreditsRiserScr;
	public EpilogueTextManagerScr TextManagerScr;

	public int PictCounter;
	public GameObject[] Pictures;
	/// <summary>
	/// Holds each picture's EpiloguePictureScr in the same order as Pictures, so its AtPos flag can
	/// be polled without GetComponent.
	/// </summary>
	private EpiloguePictureScr[] PictureScrs;

	public GameObject CameraObjt;
	public MusicBoxScript MuscBox;
	private Vector3 CameraPooser;

	public bool SwitchedSong;
	public AudioClip EndsAmbience;

	public Texture2D Filter;
	public Color GuiColor;

	//Staters
	public Staters CurrState;

	/// <summary>
	/// Highest playback time seen on the music box; used to tell when playback stops advancing and
	/// to resume from that point.
	/// </summary>
	public float TimeSampler;
	public bool PlayingOnce;
	void Start()
	{
		PictCounter = 0;
		PictureScrs = new EpiloguePictureScr[Pictures.Length];
		for (int i = 0; i < Pictures.Length; i++)
		{
			PictureScrs[i] = Pictures[i].GetComponent<EpiloguePictureScr>();
		}
		// Example: Values[2] = 3 at Time.time 10 sets a deadline of 13 for IniWaitM.
		Values[1].ParamValue = Time.time;
		Values[0].ParamValue = Values[1].ParamValue + Values[2].ParamValue;
		CurrState = Staters.AwaitingIniTime;
	}
	// Update is called once per frame
	void Update () {
		UberM();
	}
	void OnGUI()
	{
		if(CurrState == Staters.FinalFadeIn)
		{
			GUI.color = GuiColor;
			GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), Filter);
		}
	}
	void UberM()
	{
		SongSwitchingM();
		switch(CurrState)
		{
		case Staters.AwaitingIniTime:
			IniWaitM();
			break;
		case Staters.AwaitingPaper:
			AwaitingPaperM();
			break;
		case Staters.ThrowingPicture:
			ThrowingPictureM();
			break;
		case Staters.AwaitingText:
			AwaitingTextM();
			break;
		case Staters.AwaitingNextPress:
			AwaitingNextPressM();
			break;
		case Staters.AwaitingCredits:
			AwaitingCreditsM();
			break;
		case Staters.FinalZoomIn:
			FinalZoomInM();
			break;
		case Staters.FinalFadeIn:
			FinalFadeInM();
			break;
		}
	}
	void SongSwitchingM()
	{
		if(MuscBox != null)
		{
			// While playback time keeps growing, the three sources are set not to loop so the
			// track plays through once; a drop below the sample clears PlayingOnce.
			if(MuscBox.GetComponent<AudioSource>().time >= TimeSampler)
			{
				TimeSampler = MuscBox.GetComponent<AudioSource>().time;
				MuscBox.GetComponent<AudioSource>().loop = false;
				MuscBox.BattleSoul.loop = false;
				MuscBox.BeatSoul.loop = false;
				PlayingOnce = true;
			}
			else
			{
				PlayingOnce = false;
			}
			if(SwitchedSong == false)
			{
				// Before the final states and while the last picture is hidden, a stopped track is
				// restarted at the sampled time unless the second-to-last picture is already
				// shown; Pictures needs at least two entries.
				if(CurrState != Staters.AwaitingCredits && CurrState != Staters.FinalZoomIn && CurrState != Staters.FinalFadeIn && Pictures[Pictures.Length - 1].activeInHierarchy == false)
				{
					if(MuscBox.GetComponent<AudioSource>().isPlaying == false && PlayingOnce == true && Pictures[Pictures.Length - 2].activeInHierarchy == false)
					{
						MuscBox.GetComponent<AudioSource>().Play();
						MuscBox.GetComponent<AudioSource>().time = TimeSampler;
						MuscBox.BattleSoul.Play();
						MuscBox.BattleSoul.time = TimeSampler;
						MuscBox.BeatSoul.Play();
						MuscBox.BeatSoul.time = TimeSampler;
						
					}
				}
				else
				{
					// Later, once the track stops, the music box is first switched to Muted; when
					// its volume falls under 0.01 the ending ambience starts and SwitchedSong
					// keeps this branch from running again.
					if(MuscBox.GetComponent<AudioSource>().isPlaying == false)
					{
						if(MuscBox.SceneType != MusicBoxScript.SceneTypes.Muted)
						{
							Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
						}
						else if(MuscBox.GetComponent<AudioSource>().volume < .01f)
						{
							if(EndsAmbience != null)
							{
								Trackingtong.MakeTotalMusicBoxPlay(EndsAmbience, true, true, true);
							}
							Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Normal, 0f);
							SwitchedSong = true;
						}
					}
				}
			}
		}
	}
	void FinalFadeInM()
	{
		Trackingtong.FinalLerpVolToZeroM(GuiColor.a);
		if(GuiColor.a >= 1)
		{
			Application.LoadLevel("Finale");
		}
		else
		{
			// Example: Values[7] = 0.5 takes the alpha from 0 to 1 in two seconds before Finale
			// loads.
			GuiColor.a += (Values[7].ParamValue * Time.deltaTime);
		}
	}
	void FinalZoomInM()
	{
		if(Time.time > Values[0].ParamValue)
		{
			CurrState = Staters.FinalFadeIn;
		}
		else
		{
			// Progress of the zoom from 0 to 1; with Values[3] = 4, two seconds in gives 0.5,
			// halfway in position, rotation and size.
			float PositionVariance = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Time.time);
			Transform LastPict = Pictures[Pictures.Length - 1].transform;
			// The camera keeps its own z and moves onto the last picture's x and y, shifted along
			// the picture's up axis by Values[6].
			CameraObjt.transform.position = Vector3.Lerp(CameraPooser, new Vector3(LastPict.position.x, LastPict.position.y, CameraPooser.z) + (LastPict.up * Values[6].ParamValue), PositionVariance);
			CameraObjt.transform.rotation = Quaternion.Lerp(Quaternion.Euler(Vector3.zero), LastPict.rotation, PositionVariance);
			CameraObjt.GetComponent<Camera>().orthographicSize = Mathf.Lerp(Values[5].ParamValue, Values[4].ParamValue, PositionVariance);
		}
	}
	void AwaitingCreditsM()
	{
		if(CreditsRiserScr.CurrState == CreditsSceneScr.States.Done)
		{
			Trackingtong.StopLoopedInSecondary();
			MakeFinalZoomInM();
		}
		else
		{
		}
	}
	void AwaitingNextPressM()
	{
		if(Time.time > Values[0].ParamValue)
		{
			bool CreditsMode = false;
			// NextPictureMakerM decides whether a picture follows and sets CreditsMode; when it
			// returns false the next text block is awaited instead.
			if(TextManagerScr.NextPictureMakerM(ref CreditsMode))
			{
				// EnableNextPictM runs first and activates the next hidden picture, returning
				// false if it did. Credits start only when every picture was already shown and
				// CreditsMode is set. Otherwise ThrowingPicture waits on PictCounter's picture,
				// and an already placed picture passes straight back to AwaitingText.
				if(EnableNextPictM() && CreditsMode == true)
				{
					Trackingtong.StopLoopedInSecondary();
					CurrState = Staters.AwaitingCredits;
				}
				else
				{
					CurrState = Staters.ThrowingPicture;
				}
			}
			else
			{
				CurrState = Staters.AwaitingText;
			}
		}
	}
	void MakeFinalZoomInM()
	{
		// The camera's current position and size become the zoom's starting point.
		CameraPooser = CameraObjt.transform.position;
		Values[5].ParamValue = CameraObjt.GetComponent<Camera>().orthographicSize;
		Values[1].ParamValue = Time.time;
		Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
		CurrState = Staters.FinalZoomIn;
	}
	void AwaitingTextM()
	{
		if(TextManagerScr.CurrState == EpilogueTextManagerScr.Staters.DoneWritting)
		{
			// The wait before the next step comes from AfterDialogTime of the line just written.
			Values[0].ParamValue = Time.time + TextManagerScr.TextBuilder[TextManagerScr.CurrentItem].Liners[TextManagerScr.CurrentTexter].AfterDialogTime;
			CurrState = Staters.AwaitingNextPress;
		}
		else
		{
		}
	}
	void ThrowingPictureM()
	{
		if(PictureScrs[PictCounter].AtPos)
		{
			CurrState = Staters.AwaitingText;
		}
	}
	void AwaitingPaperM()
	{
		if(TextManagerScr.CurrState == EpilogueTextManagerScr.Staters.PaperAtPos)
		{
			TextManagerScr.StartMeM();
			CurrState = Staters.AwaitingText;
		}
	}
	bool EnableNextPictM()
	{
		bool Jopa = true;
		for (int i = 0; i < Pictures.Length; i++)
		{
			// Pictures are shown in array order, and PictCounter points at the one just activated.
			if(Pictures[i].activeInHierarchy == false)
			{
				Jopa = false;
				PictCounter = i;
				Pictures[i].SetActive(true);
				Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
				break;
			}
		}
		return Jopa;
	}
	void IniWaitM()
	{
		if(Time.time > Values[0].ParamValue)
		{
			if(MuscBox != null)
			{
				MuscBox.GetComponent<AudioSource>().loop = false;
				MuscBox.BattleSoul.loop = false;
				MuscBox.BeatSoul.loop = false;
			}
			TextManagerScr.MakePaperAppearM();
			CurrState = Staters.AwaitingPaper;
		}
	}

}
