/*
 * Lets the player save the game at a station. While the player is inside the trigger and the
 * PlayerPrefs key CanLoadScenes is 1, an action icon shows. An interaction starts the save
 * animation, calls the database's GameSaveFunction and registers a completion callback. A sound
 * plays once when the animation reaches the sprite named "Save Station Save 6". On completion, the
 * callback spawns "Saved" letters at the player, plays a chime, returns to the idle animation and
 * sets the player back to Exploring.
 */
using UnityEngine;

public class SaveStationScript : MonoBehaviour {
	public AudioClip Tiling;
	public AudioClip BatuqueoCaja;
	private bool PlayerHere;
	private GameObject Player;
	private bool Saving;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();
	private tk2dSpriteAnimator Animalia;
	public Vector3 LettersOffset;
	public Component LettersPrefab;
	private Explore_Movement Explorer;
	public GameObject ActionIcon;
	public GameObject JukeBox;
	private bool sounder;
	private tk2dSprite Pritter;
	// Use this for initialization
	void OnTriggerEnter (Collider HeIsHere)
	{
		if (HeIsHere.gameObject.tag == "Player")
		{
			// Explorer is kept after the player leaves, so SaveProces depends on the Here flag,
			// not on Explorer, to know the player is present.
			Explorer = HeIsHere.gameObject.GetComponent <Explore_Movement> ();
			PlayerHere = true;
			Player = HeIsHere.gameObject;
		}
	}
	void OnTriggerExit (Collider HeIsHere)
	{
		if (HeIsHere.gameObject.tag == "Player")
		{
			PlayerHere = false;
			Player = null;
		}
	}

	void AnimationCompletedAnimalia (tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipper) {
		// this function will be called once the animation is complete
		Trackingtong.MakeLetters (Trackingtong.PlayerFindingMethod3(), NumberersSpawnerScr.AdditActs.Saved);
		GetComponent <AudioSource>().PlayOneShot (Tiling);
		Animalia.Play ("Save Station Idle");
		Saving = false;
		Explorer.Over_State = Explore_Movement.Player_States.Exploring;
	}

	void Start () {
		Animalia = GetComponent<tk2dSpriteAnimator>();
		ObjectPool.CreatePool <Component> (LettersPrefab);
	}
	
	// Update is called once per frame
	void Update () {
		if (PlayerHere)
		{
		}
		else
		{
			// The icon is hidden whenever the player is away; SaveProces shows it only when the
			// player is present and CanLoadScenes is 1.
			ActionIcon.SetActive (false);
		}
		SavingSounds ();
		SaveProces (PlayerHere);
	}

	void SavingSounds ()
	{
		if (!Pritter)
		{
			Pritter = GetComponent <tk2dSprite> ();
		}
		// sounder limits the sound to once per save. It is cleared when a save starts and set on
		// the first frame the sixth save sprite shows.
		if (Saving && Pritter.CurrentSprite.name == "Save Station Save 6" && !sounder)
		{
			sounder = !sounder;
			GetComponent <AudioSource>().PlayOneShot (BatuqueoCaja);
		}
	}

	void SaveProces (bool Here)
	{
		if (Explorer && Here)
		{
			if (PlayerPrefs.GetInt ("CanLoadScenes") == 1)
			{
				ActionIcon.SetActive(true);
				if (Trackingtong.CheckIfCanInteract (Explorer))
				{
					Saving = true;
					sounder = false;
					Explorer.Over_State = Explore_Movement.Player_States.Interacting;
					Animalia.Play ("Save Station Save");
					GamePlayerPrefList.Database.GameSaveFunction ();
					// Assignment replaces any callback set earlier on this animator rather than
					// adding another.
					Animalia.AnimationCompleted = AnimationCompletedAnimalia;
				}
			}
			else
			{
				ActionIcon.SetActive (false);
			}
		}
	}
}
