/*
 * Keeps a splash trigger at the player's x, clamped between two limits. When the player enters, it
 * plays a splash animation and sound and spawns a splash effect at the collider's bottom. Standard
 * splashers react only while the player is Exploring; Always splashers react in any player state.
 */
using UnityEngine;

public class WaterSplashScript : MonoBehaviour 
{

	public float MinHorizontalClamp;
	public float MaxHorizontalClamp;
	public GameObject Playerote;
	public AudioClip SplashSound;
	tk2dSpriteAnimator Animatoria;

	public enum SplasherTypes
	{
		Standard,
		Always
	}
	public SplasherTypes SplashType;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	void OnTriggerEnter(Collider Torigger)
	{
		if (Torigger.gameObject.tag == "Player" && Torigger.gameObject.GetComponent<Explore_Movement>() )
		{
			switch (SplashType)
			{
				case SplasherTypes.Standard:
					if (Torigger.gameObject.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring)
					{
						SplashM();
					}
				break;
				case SplasherTypes.Always:
					SplashM();
				break;
			}
		}
	}

	void SplashM()
	{
		Animatoria.Play("Water Splash Enter");
		GetComponent<AudioSource>().PlayOneShot(SplashSound);
		// The scene name decides which splash effect spawns; every other scene gets the water
		// splash.
		if (Application.loadedLevelName == "Island Salserisimo Scene")
		{
			Trackingtong.SpawnSalsaSplashFab(  new Vector3(transform.position.x,GetComponent<Collider>().bounds.min.y,transform.position.z) );
		}
		else
		{
			Trackingtong.SpawnWaterSplashFab(  new Vector3(transform.position.x,GetComponent<Collider>().bounds.min.y,transform.position.z) );
		}
	}
	// Use this for initialization
	void Start () 
	{
		Playerote = GameObject.Find("Main Character(Clone)");
		Animatoria = GetComponent<tk2dSpriteAnimator>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Playerote == null)
		{
			// While the player is missing, it is searched for by name every frame, for a player
			// created after Start.
			Playerote = GameObject.Find("Main Character(Clone)");
		}
		transform.position = new Vector3(Mathf.Clamp(Playerote.transform.position.x,MinHorizontalClamp,MaxHorizontalClamp),transform.position.y,transform.position.z);
	}
}
