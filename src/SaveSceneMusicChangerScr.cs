/*
 * Runs an interaction point tied to the music box. It waits for the player to enter its trigger
 * and shows an interact icon. On interaction it puts the player into Interacting and activates a
 * selection object, whose SaveAlbumManagerSCr was started in Start. Each frame it first locates
 * the music box; once found, it plays or stops the note particles to match whether the box's
 * AudioSource is playing. QuitSelectionM returns the player to Exploring and this component to
 * Idle.
 */
using UnityEngine;

public class SaveSceneMusicChangerScr : MonoBehaviour {
	public enum Staters
	{
		Idle,
		BeingUsed,
	}

	public enum AnimStates
	{
		On,
		Off,
	}

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private tk2dSpriteAnimator Minator;
	public string OnAnim;
	public string OffAnim;
	public GameObject InteractIcon;
	public GameObject SelectingObjt;
	public MusicBoxScript MuscScr;
	public ParticleSystem[] Noters;
	public bool PlayerHere;
	public Staters CurrState;
	public AnimStates AnimState;
	void OnTriggerEnter (Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			// The player object and its movement script are cached on the first entry only; later
			// entries just set the flag.
			if (!PlayerS)
			{
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent <Explore_Movement> ();
			}
			PlayerHere = true;
		}
	}

	void OnTriggerExit (Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			PlayerHere = false;
		}
	}

	// Use this for initialization
	void Awake () {
	
	}

	void Start () {
		PlayerHere = false;
		Minator = GetComponent <tk2dSpriteAnimator> ();
		InteractIcon.SetActive (false);
		CurrState = Staters.Idle;
		SelectingObjt.GetComponent<SaveAlbumManagerSCr>().Starter ();
	}
	
	// Update is called once per frame
	void Update () {
		// Until a music box is found, neither the notes nor the state logic run, so the icon stays
		// hidden as set in Start.
		if (!MuscScr)
		{
			MuscScr = Trackingtong.MusicBoxFinder ();
		}
		else
		{
			NotesManagerM ();
			switch (CurrState)
			{
			case Staters.Idle:
				IdleM ();
				break;
			case Staters.BeingUsed:
				BeingUsedM ();
				break;
			}
		}
	}

	void NotesManagerM ()
	{
		if (MuscScr.GetComponent <AudioSource>().isPlaying)
		{
			for (int i = 0; i < Noters.Length; i++)
			{
				if (!Noters [i].isPlaying)
				{
					Noters [i].Play ();
				}
			}
		}
		else
		{
			for (int i = 0; i < Noters.Length; i++)
			{
				if (Noters [i].isPlaying)
				{
					Noters [i].Stop ();
				}
			}
		}
	}

	/// <summary>
	/// Treats a music box volume at or below 0.0075 as off and anything louder as on, then plays
	/// the matching clip on the sprite animator.
	/// </summary>
	void AnimStaterM ()
	{
		if (!MuscScr)
		{
			MuscScr = Trackingtong.MusicBoxFinder ();
		}
		else
		{
			if (MuscScr.GetComponent<AudioSource>().volume <= 0.0075f)
			{
				if (AnimState != AnimStates.Off)
				{
					AnimState = AnimStates.Off;
				}
			}
			else
			{
				if (AnimState != AnimStates.On)
				{
					AnimState = AnimStates.On;
				}
			}
		}
		switch (AnimState)
		{
		case AnimStates.Off:
			Trackingtong.MakeAnimPlay (Minator, OffAnim);
			break;
		case AnimStates.On:
			Trackingtong.MakeAnimPlay (Minator, OnAnim);
			break;
		}
	}

	/// <summary>
	/// While in use, this resets the player to Interacting each frame, so any other change to that
	/// state is undone until QuitSelectionM runs.
	/// </summary>
	void BeingUsedM ()
	{
		if (Explorer.Over_State != Explore_Movement.Player_States.Interacting)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}
	}

	void IdleM ()
	{
		Trackingtong.ActionIconEnabler (InteractIcon, PlayerHere);
		if (PlayerHere && Trackingtong.CheckIfCanInteract (Explorer))
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Trackingtong.ActionIconEnabler (InteractIcon, false);
			SelectingObjt.SetActive (true);
			CurrState = Staters.BeingUsed;
		}
	}

	/// <summary>
	/// Only the player state and this component's state are reset here; SelectingObjt is not
	/// deactivated by this method.
	/// </summary>
	public void QuitSelectionM ()
	{
		Explorer.Over_State = Explore_Movement.Player_States.Exploring;
		CurrState = Staters.Idle;
	}
}
