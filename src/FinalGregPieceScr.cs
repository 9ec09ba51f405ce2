/*
 * Drives one body piece. In Idle it trails a head object and copies that head's flip. A caller
 * starts an attack with MakeAttackPreppingM, which swings the piece to a spot beside MrStitches
 * over a random time; the piece then waits in AttackHolding until MakeAttackingM launches it along
 * StitchDirOffset. Contact within a radius pushes MrStitches and plays impact effects, and once
 * the piece is far enough away it returns to Idle. Values is a shared table in which slot 0 serves
 * as the deadline for whichever state is running.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Final greg piece scr.
/// </summary>
public class FinalGregPieceScr : MonoBehaviour
{

	public GameObject MrStitches;
	public GameObject Trailert;

	public GameObject HeadObjt;
	tk2dSprite HeadSpritter;
	public Vector3 UnflippedFollowingOffset;
	public Vector3 FlippedFollowingOffset;

	tk2dSprite Spritter;
	tk2dSpriteAnimator Minator;
	public List <StringsBuilder> UnflippedAnims=new List<StringsBuilder>();
	public List <StringsBuilder> FlippedAnims=new List<StringsBuilder>();

	GameObject PlayerS;

	/// <summary>
	/// Index meanings: 0 deadline, 1 prep start time, 2 follow lerp factor, 3–4 its random range,
	/// 5–6 speed-change interval range, 7–8 prep duration range, 9 distance from MrStitches, 10
	/// prep z angle, 11 attack speed, 12 wind-up time, 13 hit radius.
	/// </summary>
	public List <FloatsBuilder> Values=new List<FloatsBuilder>();
	public List <AudioClipsBuilder> Sounds=new List<AudioClipsBuilder>();

	int PlayingAnim;

	public bool BackAtUnflipped;

	public enum Staters
	{
		Idle,
		AttackPrepping,
		AttackHolding,
		Attacking
	}
	public Staters CurrState;

	public Vector3 StitchDirOffset;
	public bool Hitted;

	Vector3 StartPrepPos;

	public bool IsTorso;

	//Constructing Tracking Function Class
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	// Use this for initialization
	void Start()
	{
		
		Trackingtong.PlayerFindingMethod2(ref PlayerS);
		
		// The collider stays off until MakeAttackingM turns it on as a trigger.
		GetComponent<Collider>().enabled=false;
		
		transform.position=HeadObjt.transform.position+UnflippedFollowingOffset;
		
		HeadSpritter=HeadObjt.GetComponent<tk2dSprite>();
		
		PlayingAnim=0;
		
		Spritter=GetComponent<tk2dSprite>();
		Minator=GetComponent<tk2dSpriteAnimator>();

		Trackingtong.ObjectCheckDisabler(Trailert);

		// Seeds the follow factor and its next change time in the same way SpeedChangerM does.
		Values[2].ParamValue=Random.Range(Values[3].ParamValue, Values[4].ParamValue);
		Values[0].ParamValue=Time.time+Random.Range(Values[5].ParamValue, 
			Values[6].ParamValue);

	}

	// Update is called once per frame
	void Update()
	{
			
		// Runs before the state switch, so HeadFollowingM sees a flip already copied from the head
		// this frame.
		SpritterAndAnimManagerM();

		switch(CurrState)
		{
			case Staters.Idle:
				{
					HeadFollowingM();
					break;
				}
			case Staters.AttackPrepping:
				{
					AttackPreppingM();
					break;
				}
			case Staters.AttackHolding:
				{
					break;
				}
			case Staters.Attacking:
				{
					AttackingM();
					break;
				}
		}

	}

	void AttackingM()
	{
		// Before the deadline set by MakeAttackingM, the piece backs off at half speed, then it
		// strikes forward; for example, Values[11]=4 moves it -2 units/s and then 4 units/s.
		if(Time.time>Values[0].ParamValue)
		{
			transform.Translate(StitchDirOffset*Values[11].ParamValue*Time.deltaTime, 
				Space.World);
		}
		else
		{
			transform.Translate(-StitchDirOffset*(Values[11].ParamValue*0.5f)*Time.deltaTime,
				Space.World);
		}

		float Distanced=0f;

		// Distance ignores z. It is computed before the branch so the else branch can use it.
		Distanced=Vector3.Distance(new Vector3(transform.position.x, transform.position.y, 0f),
			new Vector3(MrStitches.transform.position.x, MrStitches.transform.position.y, 0f));
		if(!Hitted)
		{

			Distanced=Vector3.Distance(new Vector3(transform.position.x, transform.position.y, 0f),
				new Vector3(MrStitches.transform.position.x, 
					MrStitches.transform.position.y, 0f));
			
			if(Distanced<=Values[13].ParamValue && Hitted==false)
			{
				Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), 
					Sounds[1].Clip);
				Trackingtong.SpawnBigImpactVfxFab(MrStitches.transform.position-
					(Vector3.forward*0.01f));
				// MrStitches is switched to BeingPushed only if he is not in that state already.
				if(MrStitches.GetComponent<MrStitchesSackFigthScr>().CurrState!=
					MrStitchesSackFigthScr.Staters.BeingPushed)
				{
					MrStitches.GetComponent<MrStitchesSackFigthScr>().
						CurrState=MrStitchesSackFigthScr.Staters.BeingPushed;
				}

				// Turns the player's Renderer back on if it was disabled.
				if(!PlayerS.GetComponent<Renderer>().enabled)
				{
					PlayerS.GetComponent<Renderer>().enabled=true;
				}

				MrStitches.GetComponent<MrStitchesSackFigthScr>().PlayDamageSoundM();

				// Hitted makes the hit happen once per attack; MakeAttackingM clears it.
				Hitted=true;

			}

		}
		else
		{
			
			// After the hit, the piece resets once it is farther than Values[9] from MrStitches:
			// idle animation, no rotation, trail hidden, state Idle.
			if(Distanced>Values[9].ParamValue)
			{
				PlayingAnim=0;
				transform.rotation=Quaternion.Euler(Vector3.zero);
				Trackingtong.ObjectCheckDisabler(Trailert);
				CurrState=Staters.Idle;
			}
			
		}

	}

	public void MakeAttackingM()
	{

		Trackingtong.ObjectCheckEnabler(Trailert);

		Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(), 
			Sounds[0].Clip);

		// Prep placed the piece at MrStitches + StitchDirOffset*Values[9]. Negating the offset
		// points the attack back through MrStitches, and because the negated value is kept, the
		// next prep lands on the opposite side.
		StitchDirOffset=StitchDirOffset*-1f;
		PlayingAnim=1;
		GetComponent<Collider>().isTrigger=true;
		GetComponent<Collider>().enabled=true;
		// Slot 0 becomes the wind-up deadline that AttackingM checks.
		Values[0].ParamValue=Time.time+Values[12].ParamValue;
		Hitted=false;
		CurrState=Staters.Attacking;
	}

	void AttackPreppingM()
	{

		float Timer=Time.time;

		// Once the prep time has passed, the piece waits in AttackHolding, which does nothing
		// until MakeAttackingM is called.
		if(Timer>Values[0].ParamValue)
		{
			CurrState=Staters.AttackHolding;
		}
		else
		{	
			// This is 0 at prep start and 1 at the deadline; for example start 10, deadline 12 and
			// time 11 give 0.5, so the piece is halfway there and rotated by half of Values[10].
			float Lerper=Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Timer);

			// The target is recomputed each frame, so it follows MrStitches if he moves.
			Vector3 FinalPosit=MrStitches.transform.position+StitchDirOffset*
				Values[9].ParamValue;

			transform.rotation=Quaternion.Euler(Vector3.Lerp(Vector3.zero, 
				new Vector3(0f, 0f, Values[10].ParamValue), Lerper));
			transform.position=Vector3.Lerp(StartPrepPos, FinalPosit, Lerper);

			// The sprite faces toward MrStitches from whichever side the target lies on.
			if(FinalPosit.x>MrStitches.transform.position.x)
			{
				Spritter.FlipX=false;
			}
			else
			{
				Spritter.FlipX=true;
			}

		}

	}

	public void MakeAttackPreppingM(GameObject MrStitchers)
	{

		// Replaces any MrStitches reference set earlier with the one passed in.
		this.MrStitches=MrStitchers;

		StartPrepPos=transform.position;
		
		Values[1].ParamValue=Time.time;
		
		// Prep lasts a random Values[7] to Values[8] seconds from now.
		Values[0].ParamValue=Values[1].ParamValue+Random.Range(Values[7].ParamValue, 
			Values[8].ParamValue);

		CurrState=Staters.AttackPrepping;

	}

	void HeadFollowingM()
	{

		bool True=true;

		SpeedChangerM();

		Vector3 HeadPosit=HeadObjt.transform.position;
		Vector3 MeFollowposit=HeadPosit;

		if(Spritter.FlipX==false)
		{
			MeFollowposit+=new Vector3(UnflippedFollowingOffset.x, UnflippedFollowingOffset.y, 
				0f);
		}
		else
		{
			MeFollowposit+=new Vector3(FlippedFollowingOffset.x, FlippedFollowingOffset.y, 0f);
		}

		// Depth placement: with BackAtUnflipped false, an unflipped piece sits
		// UnflippedFollowingOffset.z below the head's z and a flipped one above it.
		// BackAtUnflipped true swaps the two sides.
		bool IsBackNowOnUnflipped=BackAtUnflipped;

		if(IsBackNowOnUnflipped==false)
		{

			if(Spritter.FlipX==false)
			{
				MeFollowposit=new Vector3(MeFollowposit.x, MeFollowposit.y, HeadPosit.z-
					UnflippedFollowingOffset.z);
			}
			else
			{
				MeFollowposit=new Vector3(MeFollowposit.x, MeFollowposit.y, HeadPosit.z+
					UnflippedFollowingOffset.z);
			}

		}
		else if(IsBackNowOnUnflipped==True)
		{

			if(Spritter.FlipX==false)
			{
				MeFollowposit=new Vector3(MeFollowposit.x, MeFollowposit.y, HeadPosit.z+
					UnflippedFollowingOffset.z);
			}
			else
			{
				MeFollowposit=new Vector3(MeFollowposit.x, MeFollowposit.y, HeadPosit.z-
					UnflippedFollowingOffset.z);
			}

		}

		// A torso always sits 0.05 above the head's z, overriding the choice above.
		if(IsTorso==true)
		{
			MeFollowposit=new Vector3(MeFollowposit.x, MeFollowposit.y, HeadPosit.z+0.05f);
		}

		// Values[2] is a fraction per frame, not scaled by deltaTime; for example 0.2 closes 20%
		// of the remaining gap each frame.
		MeFollowposit=Vector3.Lerp(transform.position, MeFollowposit, Values[2].ParamValue);

		transform.position=MeFollowposit;

	}

	void SpeedChangerM()
	{
		
		// Uses slot 0 as its timer; only Idle runs this, so it does not clash with the attack
		// deadlines.
		if(Time.time>Values[0].ParamValue)
		{
			Values[2].ParamValue=Random.Range(Values[3].ParamValue, Values[4].ParamValue);
			Values[0].ParamValue=Time.time+Random.Range(Values[5].ParamValue, 
				Values[6].ParamValue);
		}
		
	}

	void SpritterAndAnimManagerM()
	{

		bool True=true;

		// The flip is copied from the head only in Idle; during prep AttackPreppingM sets it
		// instead.
		if(CurrState==Staters.Idle)
		{
			Spritter.FlipX=HeadSpritter.FlipX;
		}

		bool IsFlipped=Spritter.FlipX;

		if(IsFlipped==false)
		{
			// PlayingAnim is 0 for idle and 1 for attack. It indexes both lists, so each list
			// needs at least two entries.
			Trackingtong.MakeAnimPlay(Minator, UnflippedAnims[PlayingAnim].Text);
		}
		else if(IsFlipped==True)
		{
			Trackingtong.MakeAnimPlay(Minator, FlippedAnims[PlayingAnim].Text);
		}

	}

}
