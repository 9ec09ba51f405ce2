using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Projectiles are grouped under one parent; a hit on any one makes the whole group shrink and
/// disable itself.
/// </summary>
public class MrProjectileScr : MonoBehaviour {
	//=====Publics=====//
	//Switches//
	public bool Hitted; // Keeps the group shrinking//
	//We need the original size , hence this//
	private Vector3 BaseSizter;//===Self Recoder===//

	//Mes//
	private tk2dSprite Spritter;
	private tk2dSpriteAnimator Minator;
	//Containers//
	public int Damage;//Damage of the projectiole//
	public float PushForce;//Push of the proejctile//

	public Vector3 Sizer;//Keeps the size of the projectile//
	private Vector3 ScarySizer;

	public float ShrinkSpeed;
	public float MinRottSpeed;
	public float MaxRottSpeed;
	private float RottSpeed;
	private Vector3 RottVect;//The rotation direction of the bullet when flied//

	public float OffsetFromCenter;
	public float MinMoveSpeed;
	public float MaxMoveSpeed;
	private float MoveSpeed;
	public Vector3 MovingVect;//The moving direction of the bullets when they fly//

	//Enums//
	public Staters CurrState;
	public ProjectileTypes ProjectileType;
	public ProjTypers ProjectileMode;//Basically , if its a scare ball , or a normal ball

	//Self Set-ups//
	private float NomalSizterMult = 3.2f;
	private float ScarySizterMult = 3.2f;//===Mult for the sizde on the spritter===//

	public int ScaryChance=30;
	public int PlayerScareChance=15;

	//===Sfx and Strings===//
	public string NormalAnim = "Stitches Projectile";
	public string ScaryAnim = "Stitches Scare Projectile";//===Strings of anims that it will play===//

	public List<AudioClipsBuilder> Sounds = new List <AudioClipsBuilder> ();

	//=====Useful Scripts=====//
	private PlayerTrackingFunctions Trackintong = new PlayerTrackingFunctions ();

	/*/Functions and Methods/*/
	//Collider//
	void OnTriggerEnter(Collider Detektor) {
		// Hitted blocks further hits once the group has begun shrinking, so one volley damages the
		// player at most once.
		if(Detektor.gameObject.tag == "Player" && CurrState == Staters.Normal && !Hitted) {
			switch(ProjectileMode) {
			case ProjTypers.Standard:
				DamageThePlayerM (Detektor.gameObject);
				break;
			case ProjTypers.ScaryBall:
				DamageThePlayerM (Detektor.gameObject);
				ScaryProccessM ();
				break;
			}
			// Sounds needs at least two entries: index 0 is the looped flight sound and index 1
			// the hit sound.
			Trackintong.TrySinglePlayOnObjtOrSecond (gameObject , Sounds[1].Clip);
			//Keeps the group shrking//
			KillTheGroupM ();
		}
	}

	//============Scary Proccess Method===============//
	/// <summary>
	/// ====================== Scar proccess method / This one is the method responsible for proccessing the scary effects of the stitches==============///
	/// If the stitches scrary effect is hatching/released , it will flicker the screen and may(chance) to alterate sanity of the player
	/// </summary>
	private void ScaryProccessM() {
		// The boss is found by the exact object name "Mr Stitches"; if it is absent or renamed, no
		// scare is spawned, though the player may still be frightened.
		if(GameObject.Find("Mr Stitches")) {
			GameObject MrS = GameObject.Find("Mr Stitches");
			if(MrS.GetComponent<MrStitchesSackFigthScr>()) {
				MrStitchesSackFigthScr MrScript = MrS.GetComponent<MrStitchesSackFigthScr>();
				MrScript.SpawnScareM();
			}
		}
		//Function from the playerTracking to check chance//
		if(Trackintong.CheckIfPercentTrueM(PlayerScareChance)) {
			Trackintong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Frightened);
		}
	}


	//Damager//
	private void DamageThePlayerM(GameObject Detektor) {
		Explore_Movement Explorer = Detektor.GetComponent<Explore_Movement>();
		// The push is always applied; only the damage is dropped to zero when the player isn't in
		// the NORMAL state.
		if(Explorer.Over_State == Explore_Movement.Player_States.Exploring) {
			Trackintong.PlayerDamageAndToss (Detektor , Damage , (Detektor.transform.position - transform.position).normalized , PushForce);
		}else {
			Trackintong.PlayerDamageAndToss(Detektor , 0 				, (Detektor.transform.position - transform.position).normalized , PushForce);
		}
	}

	//=======On enable==========//
	void OnEnable() {

		//First Initilizer//
		if(Minator == null) {
			//Self Set-ups//
			//Sirites loader//
			Spritter = GetComponent<tk2dSprite>();
			// Sprite scale is captured once on first enable, so reusing the object doesn't
			// compound the multiplier.
			BaseSizter = Spritter.scale;//Keeps the original size//
			//Sizer//
			ScarySizer = Sizer;
			// Resets the chance to 30 on first enable, overriding whatever the inspector holds.
			ScaryChance = 30;
			GetComponent<BoxCollider>().center = new Vector3(0.05f , 0.05f , 0f);
			Minator = GetComponent<tk2dSpriteAnimator>();
		}

		//Variable Cehcker for the startteononis//
		//Dependsr on phase//
		if(GameObject.Find("Mr Stitches")) {
			GameObject MrStitchesThing = GameObject.Find("Mr Stitches");
			if(MrStitchesThing.GetComponent<MrStitchesSackFigthScr>()) {
				MrStitchesSackFigthScr MrSticScr = MrStitchesThing.GetComponent<MrStitchesSackFigthScr>();
				// Only the first and third phases set the mode; in any other phase the mode from
				// the last use is kept.
				switch(MrSticScr.Phase) {
				case MrStitchesSackFigthScr.Phases.FirstPhase:
					ProjectileMode = ProjTypers.Standard;
					break;
				case MrStitchesSackFigthScr.Phases.ThirdPhase:
					// In the third phase about 30% of projectiles become scary balls.
					if(Trackintong.CheckIfPercentTrueM(ScaryChance)) {
						ProjectileMode = ProjTypers.ScaryBall;
					}else {
						ProjectileMode = ProjTypers.Standard;
					}
					break;
				}
			}
		}

		switch(ProjectileMode) {
		case ProjTypers.Standard:
			// Both multipliers are 3.2, so the two modes differ only in animation and behaviour,
			// not size.
			Spritter.scale = BaseSizter*NomalSizterMult;
			transform.localScale = Sizer;
			break;
		case ProjTypers.ScaryBall:
			Spritter.scale = BaseSizter*ScarySizterMult;
			transform.localScale = ScarySizer;
			break;
		}



		Trackintong.PlayLoopedOnSpecific(GetComponent<AudioSource>() , Sounds[0].Clip);

		//Self Set-Ups//
		//Values//
		Hitted = false;
		// ShrinkSpeed is forced to 2 on every enable, overriding the inspector value.
		ShrinkSpeed = 2;
		RottVect = new Vector3(0 , 0 , Random.Range(-1f, 1f));
		RottSpeed = Random.Range(MinRottSpeed , MaxRottSpeed);
		MoveSpeed = Random.Range(MinMoveSpeed , MaxMoveSpeed);

		//Enums//
		CurrState = Staters.Normal;

	}


	//=======Tick========//
	void Update() {
		UberM();
	}

	/*/Methods/*/

	//============UberMethod==========//
	private void UberM() {
		//Common//
		RottingM();
		MovingM();
		//Staters//
		switch(CurrState) {
		case Staters.Normal:
			NormalM();
			break;
		case Staters.Shrinking:
			ShrinkingM();
			break;
		}
	}

	//==================Shrinking the sprite , helps the dissapearing of them==============//
	/// <summary>
	///======Kill the gorup method===== /This method shrinks all the projectiles fired
	/// When this one projectile is hit , the other colateral projectiles will also shrink together
	/// </summary>
	private void KillTheGroupM() {
		// Needs a parent; the sibling list includes this projectile and any inactive children are
		// skipped by the search.
		MrProjectileScr[] NeighborsGrouper = transform.parent.GetComponentsInChildren<MrProjectileScr>();
		if(NeighborsGrouper.Length > 0) {
			for(int t=0 ; t<NeighborsGrouper.Length ; ++t) {
				if(NeighborsGrouper[t] != null) {
					NeighborsGrouper[t].Hitted = true;
					NeighborsGrouper[t].CurrState = Staters.Shrinking;
				}
			}
		}
	} 

	//=======Normal========//
	private void NormalM() {
		switch(ProjectileMode) {
		case ProjTypers.Standard:
			if(!Minator.IsPlaying(NormalAnim)) {
				Minator.Play(NormalAnim);
			}
			break;
		case ProjTypers.ScaryBall:
			if(!Minator.IsPlaying(ScaryAnim)) {
				Minator.Play(ScaryAnim);
			}
			break;
		}
	}

	//========Moving handler and movers=========//
	private void MovingM() {
		switch(ProjectileType) {
		case ProjectileTypes.Static: // It doenst moves //
			break;
		case ProjectileTypes.Mover: //Moving themselves//
			MoverM();
			break;
		}
	}
	private void MoverM() {
		//Grabs the current position//
		Vector3 CurrPos = transform.localPosition;
		//Grabs the directions//
		Vector3 Updir = transform.parent.transform.up;
		Vector3 Rightdir = transform.parent.transform.right;
		//Multiply the direction by the parent's rotation and raw vectors//
		Vector3 MoveDir = new Vector3(MovingVect.x * ((Updir.x != 0) ? (Updir.x) : (1)) * ((Rightdir.x != 0) ? (Rightdir.x) : (1)), MovingVect.y * ((Updir.y != 0) ? (Updir.y) : (1)) * ((Rightdir.y != 0) ? (Rightdir.y) : (1)), 0).normalized;
		//Increment position// 
		CurrPos += MoveDir*MoveSpeed*Time.deltaTime;
		//If it goes too far , it will trun around and go the other direcition//
		if(CurrPos.sqrMagnitude > OffsetFromCenter) {
			// The step is discarded and the speed reversed, so the projectile pauses one frame and
			// then heads back.
			MoveSpeed *= -1;
		}else {
			transform.localPosition = CurrPos;
		}
	}

	//======Rotterer========//
	private void RottingM() {
		transform.Rotate(RottVect*RottSpeed*Time.deltaTime);
	}

	//=======Shrink=========//
	private void ShrinkingM() {
		Vector3 CurrSize = transform.localScale;
		// Lerping toward zero never reaches it, so a 0.025 cutoff ends the shrink; each frame
		// takes about 4*deltaTime of the remaining size.
		if(CurrSize.x <= 0.025f) {
			CheckBreakPartsM();
			gameObject.SetActive(false);
		}else {
			CurrSize = Vector3.Lerp(CurrSize , Vector3.zero , ShrinkSpeed*2*Time.deltaTime);
			transform.localScale = CurrSize;
		}
	}


	//=============Schpawns the break parts// When destroying the sack figth//=======///
	/// <summary>
	/// ===================================== check break parts method /This handles the spawnning of the bones projectile parts
	/// This spawn different types of projectiles , starting by a combination of all parts.
	/// </summary>
	private void CheckBreakPartsM() {
		if(GameObject.Find("Mr Stitches")) {
			GameObject MrStitches = GameObject.Find("Mr Stitches");
			if(MrStitches.GetComponent<MrStitchesSackFigthScr>()) {
				//Gets the sphere of shooting , and activate the break parts//
				MrStitches.GetComponent<MrStitchesSackFigthScr>().ShotsAnchor.GetComponent<StitchesShootingSphereSCr>().SpawnBreakPartsM(transform.position);
			}
		}
	}

	///<summary>
	/// ENUMS
	/// Enumeradores.
	/// </summary>
	public enum ProjTypers {Standard , ScaryBall};//Basically , if its a scare ball , or a normal ball//
	public enum ProjectileTypes {Static , Mover};//If it moves or not//
	public enum Staters {Normal , Shrinking};//How it doies//
}
