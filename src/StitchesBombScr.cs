using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bomb in the dark second phase. The player lights it with the action button while touching it
/// (Idle to IdleOn); Cereza waits for all of them to be lit, and MrShadowManagerScr keeps its patrol
/// near the player once half are lit. ExplodeM, called through Cereza at the end, spawns ExplosionFab
/// and hides it.
/// </summary>
public class StitchesBombScr : MonoBehaviour
{
	public enum Staters { Idle, IdleOn, Exploded }
	public Staters CurrState;

	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	public AudioClip LightSound;
	public Component ExplosionFab;

	bool PlayerNear;
	GameObject PlayerS;
	Explore_Movement Explorer;
	tk2dSpriteAnimator Minator;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Start()
	{
		Minator = GetComponent<tk2dSpriteAnimator>();
		ObjectPool.CreatePool(ExplosionFab);
	}

	void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			PlayerNear = true;
		}
	}

	void OnTriggerExit(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			PlayerNear = false;
		}
	}

	void Update()
	{
		if (Explorer == null)
		{
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
			if (PlayerS != null)
			{
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			return;
		}
		switch (CurrState)
		{
			case Staters.Idle:
				Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
				if (PlayerNear && Trackingtong.CheckIfCanInteract(Explorer))
				{
					Trackingtong.PlayOneShotOnSecondary(LightSound);
					CurrState = Staters.IdleOn;
				}
				break;
			case Staters.IdleOn:
				Trackingtong.MakeAnimPlay(Minator, Anims[1].Text);
				break;
			case Staters.Exploded:
				break;
		}
	}

	public void ExplodeM()
	{
		ObjectPool.Spawn(ExplosionFab, transform.position);
		CurrState = Staters.Exploded;
		gameObject.SetActive(false);
	}
}
