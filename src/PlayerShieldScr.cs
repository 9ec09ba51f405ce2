/*
 * Runs the player's shield while it is raised. It loads upgrade and durability values from
 * PlayerPrefs, then each frame it detects damage, picks a visual state from durability thirds,
 * plays the matching tk2d animation and sound, eases toward TargetPos and draws a full-screen
 * filter. Other code lowers ShieldDuability, and a drop is spotted by comparing it with the
 * CompareDuability snapshot. A hit holds the Hitted state until its clip completes, then
 * HittingDelgator works out the next state. Hidding and Breaked both end by deactivating the
 * object; breaking also saves the broken flag and zero durability to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerShieldScr : MonoBehaviour
{
	public Explore_Movement Explorer;
	public Vector3 TargetPos;
	public float MoveSpeed;
	/// <summary>
	/// Time.time until which DrawFilterCheckM keeps the screen filter on; MakeCounterEffects sets
	/// it.
	/// </summary>
	float MaxTimeHolder;

	public int ShieldMaxDura;
	public int ShieldDuability;
	/// <summary>
	/// Durability as of the last processed frame. When ShieldDuability differs, ShieldDamageM
	/// treats the difference as a hit and then resyncs. HiddingDelgator copies it back into
	/// ShieldDuability.
	/// </summary>
	public int CompareDuability;

	public GameObject BlockEffects;
	public float LightIntent;
	Light BlockLight;
	ParticleSystem BlockParts;

	tk2dSpriteAnimator Amminator;

	bool DrawFilter;
	public Texture2D Filter;
	public float FilterTimer;

	public GameObject CounterEffects;
	public float CounterIntent;
	Light CounterLight;
	ParticleSystem CounterParts;

	IEnumerator FlashRutine;

	/// <summary>
	/// Mark whether the crack sounds for the middle and critical thirds are already behind the
	/// current durability. ShieldSoundSetterM recomputes both, so each crack sound plays once per
	/// threshold crossing.
	/// </summary>
	bool Cracked1;
	bool Cracked2;

	public GameObject CoverSpriteObjt;
	tk2dSprite CoverSprite;

	public List<StringsBuilder> ShieldLevelPref = new List<StringsBuilder>();
	public List<FloatsBuilder> ShieldLevelsDarability = new List<FloatsBuilder>();
	public List<StringListBuilderSCr> Anims = new List<StringListBuilderSCr>();
	/// <summary>
	/// Clip names for the current level, indexed by role: 0 hit and hide, 1 break, 2 top third, 3
	/// middle third, 4 critical.
	/// </summary>
	List<StringsBuilder> CurrAnims = new List<StringsBuilder>();
	public List<StringsBuilder> OtherSpriteNames = new List<StringsBuilder>();

	public BattleHudButtonManagerScr ShieldHudScr;

	public enum ShieldLevels {Basic, Sturdy, Super, Legendary}
	public ShieldLevels ShieldLevel;

	public enum OverStates {Useable, Broken}
	public OverStates OverState;

	public enum ShieldStates {OverHalf,LessHalf,Critical, Breaked, Hidding, Hitted}
	public ShieldStates ShieldState;

	/// <summary>
	/// Count of owned shield upgrades; it indexes both ShieldLevelsDarability and Anims.
	/// </summary>
	int StartCounter;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Awake()
	{
		StartCheckingM();
	}

	/// <summary>
	/// Called from Awake. It ends by deactivating the object, so the shield starts hidden.
	/// </summary>
	public void StartCheckingM()
	{
		Amminator = GetComponent<tk2dSpriteAnimator>();
		CoverSprite = CoverSpriteObjt.GetComponent<tk2dSprite>();
		// Useable only when the saved flag is exactly 1. Any other value, including 0 for an unset
		// key, marks the shield Broken and refreshes the HUD.
		if(PlayerPrefs.GetInt("UnbrokenShield") == 1)
		{
			OverState = OverStates.Useable;
		}
		else
		{
			ShieldHudScr.RefreshBoolsM();
			OverState = OverStates.Broken;
		}
		StartCounter = 0;
		// Starts at index 1, so entry 0 is never checked. This counts set keys rather than finding
		// the highest one: keys 1 and 3 set give 2.
		for(int i = 1; i < ShieldLevelPref.Count; i++)
		{
			if(PlayerPrefs.GetInt(ShieldLevelPref[i].Text) == 1)
			{
				StartCounter ++;
			}
		}
		ShieldMaxDura = Mathf.RoundToInt(ShieldLevelsDarability[StartCounter].ParamValue);

		ShieldDuability = PlayerPrefs.GetInt("TempShieldDurability");
		CompareDuability = ShieldDuability;
		// A count of 0 matches no case and leaves ShieldLevel unchanged.
		switch(StartCounter)
		{ 
			case 1: ShieldLevel = ShieldLevels.Basic; break;
			case 2: ShieldLevel = ShieldLevels.Sturdy; break;
			case 3: ShieldLevel = ShieldLevels.Super; break;
			case 4: ShieldLevel = ShieldLevels.Legendary; break;
		}

		// Any saved positive durability overrides the broken flag and writes it back as 1.
		if(ShieldDuability>0)
		{
			PlayerPrefs.SetInt("UnbrokenShield",1);
			OverState = OverStates.Useable;
		}



		CurrAnims = Anims[StartCounter].Listt;

		BlockLight = BlockEffects.GetComponent<Light>();
		BlockParts = BlockEffects.GetComponent<ParticleSystem>();

		CounterLight = CounterEffects.GetComponent<Light>(); 
		CounterParts = CounterEffects.GetComponent<ParticleSystem>();

		// Only creates the enumerator; the StopCoroutine calls elsewhere use this reference.
		FlashRutine = FlashTimer();

		gameObject.SetActive(false);
	}
	/// <summary>
	/// Crack flags are recomputed before the state is chosen, so thresholds already passed do not
	/// replay their sounds when the shield is raised again.
	/// </summary>
	void OnEnable()
	{
		ShieldSoundSetterM();
		ShieldStateSetterM();
	}
	/// <summary>
	/// Order matters: damage detection can switch to Hitted before ShieldStateSetterM2 runs (which
	/// leaves Hitted alone) and before the animation manager reacts in the same frame.
	/// </summary>
	void Update()
	{
		ShieldDamageM();
		ShieldStateSetterM2();
		ShieldAnimsManager();
		ShieldMovingM();
		DrawFilterCheckM();
		CoverSpriteManagerM();
	}

	/// <summary>
	/// The cover is shown, mirrored to the shield's FlipX, only while fighting in OtherFigthing, in
	/// a resting state, past frame 0 and with the explorer WebStuck. Every other case hides it.
	/// </summary>
	void CoverSpriteManagerM()
	{
		if(Explorer.Fight_States == Explore_Movement.Fighting_States.OtherFigthing)
		{
			if(ShieldState != ShieldStates.Breaked && ShieldState != ShieldStates.Hitted && ShieldState != ShieldStates.Hidding)
			{
				if(Amminator.CurrentFrame >=1)
				{
					CoverSprite.FlipX = GetComponent<tk2dSprite>().FlipX;
					if(Explorer.CurrOtherCombatState == Explore_Movement.OtherCombatStates.WebStuck)
					{
						CoverAblerM(true);
						CoverSpriteMakerM(0);
					}
					else if(Explorer.CurrOtherCombatState == Explore_Movement.OtherCombatStates.WebStuck)
					{
						CoverAblerM(true);
						CoverSpriteMakerM(1);
					}
					else 
					{
						CoverAblerM(false);
					}
				}
				else 
				{
					CoverAblerM(false);
				}
			}
			else
			{
				CoverAblerM(false);
			}
		}
		else
		{
			CoverAblerM(false);
		}
	}

	/// <summary>
	/// SetSprite is called only when the cover object's name differs from the requested entry.
	/// </summary>
	void CoverSpriteMakerM(int Maker)
	{
		if(CoverSprite.name != OtherSpriteNames[Maker].Text)
		{
			CoverSprite.SetSprite(OtherSpriteNames[Maker].Text);
		}
	}

	/// <summary>
	/// Calls SetActive only on a change instead of every frame.
	/// </summary>
	void CoverAblerM(bool ToMake)
	{
		if(CoverSpriteObjt.activeInHierarchy != ToMake)
		{
			CoverSpriteObjt.SetActive(ToMake);
		}
	}

	void OnGUI ()
	{ 
		if (DrawFilter == true)
		{
			GUI.depth = 0;
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), Filter);
		}
	}

	/// <summary>
	/// Each frame covers the fraction MoveSpeed of the remaining distance: with 0.2 and 10 units to
	/// go, the shield ends the frame 2 units closer. Movement is frozen while breaking or hiding.
	/// </summary>
	void ShieldMovingM()
	{
		if(ShieldState != ShieldStates.Breaked && ShieldState != ShieldStates.Hidding)
		{
			transform.position = Vector3.Lerp(transform.position, TargetPos, MoveSpeed);	
		}
	}

	/// <summary>
	/// Picks the clip and sound from ShieldState. The CurrAnims indexes need at least five entries.
	/// </summary>
	void ShieldAnimsManager()
	{
		switch (ShieldState)
		{
			case ShieldStates.OverHalf:
				if(!Amminator.IsPlaying(CurrAnims[2].Text))
				{
					Amminator.Play(CurrAnims[2].Text);
				}
			break;

			case ShieldStates.LessHalf:
				if(!Amminator.IsPlaying(CurrAnims[3].Text))
				{
					Amminator.Play(CurrAnims[3].Text);	
					// The crack sound plays only while Cracked1 is still false. ShieldSoundSetterM
					// then sets it true, so replaying this clip at the same durability stays
					// silent.
					if (Cracked1 == false)
					{
						Trackingtong.PlayOneShotOnSecondary(Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().CharacterSounds[35].Clip);
						ShieldSoundSetterM();
					}					
				}
			break;

			case ShieldStates.Critical:
				if(!Amminator.IsPlaying(CurrAnims[4].Text))
				{
					Amminator.Play(CurrAnims[4].Text);	
					if (Cracked2 == false)
					{
						Trackingtong.PlayOneShotOnSecondary(Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().CharacterSounds[35].Clip);
						ShieldSoundSetterM();
					}				
				}
			break;

			case ShieldStates.Breaked:
				if(!Amminator.IsPlaying(CurrAnims[1].Text))
				{
					Amminator.Play(CurrAnims[1].Text);

					Trackingtong.PlayOneShotOnSecondary(Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().CharacterSounds[36].Clip);
				}
				// On the break clip's last frame the shield is torn down: countering and defending
				// end, the broken state is saved, the HUD is refreshed, the filter is cleared and
				// the object is disabled.
				if(Amminator.CurrentFrame == Amminator.CurrentClip.frames.Length -1)
				{
					Explorer.Countering = false;
					Explorer.Defending = false;
					PlayerPrefs.SetInt("UnbrokenShield",0);
					PlayerPrefs.SetInt("TempShieldDurability", 0);
					ShieldHudScr.RefreshBoolsM();
					OverState = OverStates.Broken;
					if (FlashRutine !=null)
					{
						StopCoroutine(FlashRutine);
					}
					DrawFilter = false;
					gameObject.SetActive(false);
				}
			break;

			// With durability left, the hide clip plays and HiddingDelgator finishes the job. With
			// none, the break clip plays and the teardown matches Breaked except that Explorer's
			// flags are left alone.
			case ShieldStates.Hidding:
				if (ShieldDuability >0 )
				{
					if(!Amminator.IsPlaying(CurrAnims[0].Text))
					{
						Amminator.Play(CurrAnims[0].Text);
					}
					Amminator.AnimationCompleted = HiddingDelgator;
				}
				else if(ShieldDuability <= 0)
				{
					if(!Amminator.IsPlaying(CurrAnims[1].Text))
					{
						Amminator.Play(CurrAnims[1].Text);
					}
					if(Amminator.CurrentFrame == Amminator.CurrentClip.frames.Length -1)
					{
						PlayerPrefs.SetInt("UnbrokenShield",0);
						PlayerPrefs.SetInt("TempShieldDurability", 0);
						ShieldHudScr.RefreshBoolsM();
						OverState = OverStates.Broken;
						if (FlashRutine !=null)
						{
							StopCoroutine(FlashRutine);
						}
						DrawFilter = false;
						gameObject.SetActive(false);
					}
				}

			break;

			case ShieldStates.Hitted:
				// The shield stays in Hitted until the current clip completes; HittingDelgator
				// then picks the next state.
				Amminator.AnimationCompleted = HittingDelgator;

			break;

		}
	}

	/// <summary>
	/// Uses integer thirds. With ShieldMaxDura 10 the third is 3, so 7 to 10 is OverHalf, 3 to 6 is
	/// LessHalf, 1 to 2 is Critical and 0 or less is Breaked.
	/// </summary>
	void HittingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		if(ShieldDuability > (ShieldMaxDura/3)*2 )
		{
			if(ShieldState != ShieldStates.OverHalf)
			{
				ShieldState = ShieldStates.OverHalf;
			}
		}
		else if (ShieldDuability >= (ShieldMaxDura/3) && ShieldDuability <= (ShieldMaxDura/3)*2 )
		{
			if(ShieldState != ShieldStates.LessHalf)
			{
				ShieldState = ShieldStates.LessHalf;
			}
		}
		else if (ShieldDuability > 0 && ShieldDuability < (ShieldMaxDura/3))
		{
			if(ShieldState != ShieldStates.Critical)
			{
				ShieldState = ShieldStates.Critical;
			}
		}
		else if (ShieldDuability <=0 && ShieldState != ShieldStates.Breaked)
		{
			ShieldState = ShieldStates.Breaked;
		}
	}

	/// <summary>
	/// Restores ShieldDuability from CompareDuability before disabling, so any change made during
	/// the hide clip is discarded.
	/// </summary>
	void HiddingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		if (FlashRutine !=null)
		{
			StopCoroutine(FlashRutine);
		}
		DrawFilter = false;
		ShieldDuability = CompareDuability;
		gameObject.SetActive(false);
	}

	void BreakingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		PlayerPrefs.SetInt("UnbrokenShield",0);
		PlayerPrefs.SetInt("TempShieldDurability", 0);
		ShieldHudScr.RefreshBoolsM();
		OverState = OverStates.Broken;
		if (FlashRutine !=null)
		{
			StopCoroutine(FlashRutine);
		}
		DrawFilter = false;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Any difference from CompareDuability counts as a hit. For example, 10 stored and 7 now shows
	/// "3" as shield numbers, then 7 is stored so the hit is handled only once.
	/// </summary>
	void ShieldDamageM()
	{
		if(ShieldState != ShieldStates.Breaked && ShieldState != ShieldStates.Hidding)
		{
			if(CompareDuability != ShieldDuability)
			{
				Trackingtong.MakeShieldNumbers(gameObject, (CompareDuability - ShieldDuability).ToString());
				ShieldState = ShieldStates.Hitted;
				if(!Amminator.IsPlaying(CurrAnims[0].Text))
				{
					Amminator.Play(CurrAnims[0].Text);
				}
				Trackingtong.PlayOneShotOnSecondary(Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().CharacterSounds[34].Clip);
				EffectRotterM();
				BlockLight.intensity = LightIntent;
				BlockParts.Play();
				GameObject.FindWithTag("Player").GetComponent<PlayerStaminaManagerScr>().SpawnBlockFabM();
				StopCoroutine(FlashRutine);

				DrawFilter = false;
				CompareDuability = ShieldDuability;
				if (FlashRutine !=null)
				{
					StopCoroutine(FlashRutine);
				}
				DrawFilter = false;
			}
		}

	}

	/// <summary>
	/// Unlike HittingDelgator, exactly two thirds counts as OverHalf here. With ShieldMaxDura 10,
	/// durability 6 is OverHalf when the shield is raised but LessHalf after a hit.
	/// </summary>
	void ShieldStateSetterM()
	{
		if(ShieldDuability >= (ShieldMaxDura/3)*2 && ShieldState != ShieldStates.Breaked)
		{
			if(ShieldState != ShieldStates.OverHalf)
			{
				ShieldState = ShieldStates.OverHalf;
			}
		}
		else if (ShieldDuability >= (ShieldMaxDura/3) && ShieldDuability < (ShieldMaxDura/3)*2 )
		{
			if(ShieldState != ShieldStates.LessHalf)
			{
				ShieldState = ShieldStates.LessHalf;
			}
		}
		else if (ShieldDuability > 0 && ShieldDuability < (ShieldMaxDura/3))
		{
			if(ShieldState != ShieldStates.Critical)
			{
				ShieldState = ShieldStates.Critical;
			}
		}
		else if (ShieldDuability <=0 && ShieldState != ShieldStates.Breaked)
		{
			ShieldState = ShieldStates.Breaked;
		}
	}

	/// <summary>
	/// Follows ShieldStateSetterM's thresholds: at two thirds or above neither crack is past, in
	/// the middle third Cracked1 is, and below that both are.
	/// </summary>
	void ShieldSoundSetterM()
	{
		if(ShieldDuability >= (ShieldMaxDura/3)*2)
		{
			Cracked1 = false;
			Cracked2 = false;
		}
		else if (ShieldDuability >= (ShieldMaxDura/3) && ShieldDuability < (ShieldMaxDura/3)*2 )
		{
			Cracked1 = true;
			Cracked2 = false;
		}
		else if (ShieldDuability > 0 && ShieldDuability < (ShieldMaxDura/3))
		{
			Cracked1 = true;
			Cracked2 = true;
		}
		else if (ShieldDuability <=0)
		{
			Cracked1 = true;
			Cracked2 = true;
		}
	}

	/// <summary>
	/// The per-frame check never overrides Breaked, Hidding or Hitted, so one-shot clips can
	/// finish. At exactly two thirds no branch matches and the state is kept; it never sets Breaked
	/// itself.
	/// </summary>
	void ShieldStateSetterM2()
	{
		if(ShieldDuability > (ShieldMaxDura/3)*2 && ShieldState != ShieldStates.Breaked && ShieldState != ShieldStates.Hidding && ShieldState != ShieldStates.Hitted)
		{
			if(ShieldState != ShieldStates.OverHalf)
			{
				ShieldState = ShieldStates.OverHalf;
			}
		}
		else if (ShieldDuability >= (ShieldMaxDura/3) && ShieldDuability < (ShieldMaxDura/3)*2 && ShieldState != ShieldStates.Breaked && ShieldState != ShieldStates.Hidding && ShieldState != ShieldStates.Hitted)
		{
			if(ShieldState != ShieldStates.LessHalf)
			{
				ShieldState = ShieldStates.LessHalf;
			}
		}
		else if (ShieldDuability > 0 && ShieldDuability < (ShieldMaxDura/3)  && ShieldState != ShieldStates.Breaked && ShieldState != ShieldStates.Hidding && ShieldState != ShieldStates.Hitted && ShieldState != ShieldStates.Critical)
		{
			ShieldState = ShieldStates.Critical;
		}
	}

	/// <summary>
	/// Turns the block effect 90 degrees one way or the other about Y, to face the shield's flipped
	/// side.
	/// </summary>
	void EffectRotterM()
	{
		if(GetComponent<tk2dSprite>().FlipX)
		{
			BlockEffects.transform.rotation = Quaternion.Euler(0f,-90f, 0f);
		}
		else
		{
			BlockEffects.transform.rotation = Quaternion.Euler(0f,90f, 0f);
		}
	}

	void EffectRotterM2()
	{
		if(GetComponent<tk2dSprite>().FlipX)
		{
			CounterEffects.transform.rotation = Quaternion.Euler(0f,-90f, 0f);
		}
		else
		{
			CounterEffects.transform.rotation = Quaternion.Euler(0f,90f, 0f);
		}
	}

	/// <summary>
	/// The filter window runs FilterTimer seconds from now through MaxTimeHolder; with FilterTimer
	/// 0.5 it draws for half a second. FlashRutine is replaced with a new enumerator.
	/// </summary>
	public void MakeCounterEffects()
	{
		FlashRutine = FlashTimer();
		MaxTimeHolder = Time.time + FilterTimer;
		EffectRotterM2();
		CounterLight.intensity = CounterIntent;
		CounterParts.Play();
		GameObject.FindWithTag("Player").GetComponent<PlayerStaminaManagerScr>().SpawnParryFabM();
	}

	/// <summary>
	/// Time alone sets DrawFilter each frame, overriding values set elsewhere.
	/// </summary>
	void DrawFilterCheckM()
	{
		if(Time.time > MaxTimeHolder)
		{
			if(DrawFilter == true)
			{
				DrawFilter = false;
			}
		}
		else
		{
			if(DrawFilter == false)
			{
				DrawFilter = true;
			}
		}

	}

	/// <summary>
	/// Keeps DrawFilter on for FilterTimer seconds when run as a coroutine.
	/// </summary>
	IEnumerator FlashTimer()
	{
		DrawFilter = true;
		yield return new WaitForSeconds(FilterTimer);
		DrawFilter = false;
	}
}
