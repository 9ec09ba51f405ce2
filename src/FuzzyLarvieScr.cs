/*
 * Runs a pooled creature through a cycle of sinking, crawling with hops, and rising, and makes it
 * explode on contact. Update goes through UberM to per-state methods, which pick speeds, change
 * CurrMoveState and rewrite MoveVect. FixedUpdate then copies MoveVect into the Rigidbody
 * velocity, so the two share MoveVect and the state fields. All tuning is read from Values by
 * index: 0 and 1 are the x edges, 2 the ground height and 3 the exit height; the rest hold speed
 * ranges, jump timing and the ground-probe length. The instance goes back through
 * ObjectPool.Recycle when its explosion clip ends or when it rises to the exit height.
 */
using UnityEngine;
using System.Collections.Generic;

public class FuzzyLarvieScr : MonoBehaviour {

	/// <summary>
	/// Idle covers every movement phase. Exploding stops movement and waits for the exploding clip
	/// to end before recycling.
	/// </summary>
	public enum Staters{
		Idle,
		Exploding
	}

	public enum Directions{
		LeftToRight,
		RightToLeft
	}

	/// <summary>
	/// The phases follow in this order: OnEnable sets Downing, DowningM switches to AtGround, and
	/// MakeRiseM switches to Upping.
	/// </summary>
	public enum MoveStates{
		Downing,
		AtGround,
		Upping
	}

	// Referencias
	private tk2dSpriteAnimator Minator;

	// Datos
	// Animacion
	public string IdleAnim;
	public string HintAnim;
	public string ExplodingAnim;
	// Explosion
	public int Damage;
	public float ExplosionRadious;
	public float ExplosionForce;
	public float PreJumpTime;
	[Range(0, 100)]
	public float LifeDropChance;
	/// <summary>
	/// The Update-side methods write this and FixedUpdate reads it. Downing and Upping use only its
	/// y, and AtGround uses only its x.
	/// </summary>
	private Vector3 MoveVect;
	// Conversor
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	// Sonidos
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public AudioClip HintSound;
	public AudioClip ExplodingSound;

	// States
	public Staters CurrState;
	public Directions CurrDirection;
	public MoveStates CurrMoveState;

	// Aux
	private bool Landed; 
	private bool Jumped = true; // Para que no se loette al despoolear

	// Metodos
	// Override
	private void OnCollisionEnter( Collision Detektor ){
		// The Idle check means only the first contact sets off the explosion. Touching another
		// creature of this type also explodes it.
		if( Detektor.gameObject.tag == "Player" && CurrState == Staters.Idle ){
			ExplodeMeM();
		}else if( Detektor.gameObject.GetComponent<FuzzyLarvieScr>() && CurrState == Staters.Idle ){
			ExplodeMeM();
		}
	}

	// Logicos
	public void ExplodeMeM(){
		// Only the first Player-tagged object inside ExplosionRadious is handled, because the loop
		// breaks after it. Other objects in the sphere are ignored.
		this.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		Minator.Play( ExplodingAnim );
		Trackingtong.TrySinglePlayOnObjtOrSecond( this.gameObject, ExplodingSound );
		Collider[] Objts = Physics.OverlapSphere( transform.position, ExplosionRadious );
		GameObject[] GOs = new GameObject[Objts.Length];
		// Sacar Gameobjs
		for( int i = 0; i < Objts.Length; i++ ){
			GOs[i] = Objts[i].gameObject;
		}
		// Darle a todos los gameobjs
		if( GOs.Length > 0 ){
			for( int i = 0; i < GOs.Length; i++ ){
				if( GOs[i].tag == "Player" ){					
					// Restar vida
					if( GOs[i].GetComponent<Explore_Movement>() && GOs[i].GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Tossed ){
						GOs[i].GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
					}
					if( GOs[i].GetComponent<DialogScript>().enabled ){
						GOs[i].GetComponent<DialogIconScript>().enabled = false;
						GOs[i].GetComponent<DialogBoxScript>().enabled = false;
						GOs[i].GetComponent<DialogScript>().enabled = false;
					}
					// Tirarlo
					GOs[i].GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
					// The impulse comes from the creature's position, with an upwards modifier of
					// 0.1 that adds a slight lift.
					GOs[i].GetComponent<Rigidbody>().AddExplosionForce( ExplosionForce, transform.position, ExplosionRadious, 0.1f, ForceMode.Impulse );
					break;
				}
			}
		}
		// CHanzula para ver si se dropea lifepodr
		if(LifeDropChance * 100f >= Random.Range(0f,10000f) && GameObject.Find("Moth Queen Fight Manager") ){
			GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>().SpawnLifeFab(transform.position);
		}
		// Fin
		CurrState = Staters.Exploding;
	}

	// Init Metods
	private void OnEnable(){
		// This runs on every activation from the pool, so it resets physics, animation, direction
		// and speeds each time. The animator is looked up only once.
		if( Minator == null ){
			Minator = this.GetComponent<tk2dSpriteAnimator>();
		}
		this.GetComponent<Rigidbody>().useGravity = false;
		this.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Minator.Play( IdleAnim );
		// Asignar dirección segun la posicion
		if( this.transform.position.x <= Values[0].ParamValue + 0.5f ){
			CurrDirection = Directions.LeftToRight;
		}else if( this.transform.position.x >= Values[1].ParamValue - 0.5f ){
			CurrDirection = Directions.RightToLeft;
		}
		// Asignar movimiento actual
		CurrMoveState = MoveStates.Downing;
		// Asignar valores random para las velocidades agarrando los rangos
		Values[ 4 ].ParamValue = Random.Range( Values[ 6 ].ParamValue, Values[ 7 ].ParamValue );
		Values[ 12 ].ParamValue = Mathf.InverseLerp( Values[ 6 ].ParamValue , Values[ 7 ].ParamValue , Values[ 4 ].ParamValue ); // Aca esta la cosa, para la rotacion segun la velocidad
		MoveVect = new Vector3(0, -Values[ 4 ].ParamValue , 0);
		// Asignar rotacion segun la velocidad
		switch( CurrDirection ){
		case Directions.LeftToRight:
			this.GetComponent<Rigidbody>().angularVelocity = new Vector3( 0 , 0 , Values[ 5 ].ParamValue * Values[ 12 ].ParamValue );
			break;
		case Directions.RightToLeft:
			this.GetComponent<Rigidbody>().angularVelocity = new Vector3( 0 , 0 , -Values[ 5 ].ParamValue * Values[ 12 ].ParamValue );
			break;
		}
		// X position is frozen during the vertical phase, so the creature can only move up or down
		// and spin around z.
		this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionX;
		// Poner en idle state
		CurrState = Staters.Idle;
	}

	/* Update Metodos
	Esto contiene todos los metodos que usa este script
		Si Idle
			-> AnimIdle
			-> Si Se esta ciendo
				-> Acabar, destuir.
			-> Movement
				-> Start
					-> En base a la dire moverlo y rotarlo
				-> Mover hacia abajo
					-> retornar valores de avance
					-> CAmiar estado
	*/
	// Update
	private void Update(){
		// Update decides state and MoveVect; FixedUpdate applies them to the Rigidbody.
		UberM();
	}
	// FixedUpdate
	private void FixedUpdate(){
		switch( CurrState ){
		case Staters.Idle:
			switch( CurrMoveState ){
			case MoveStates.Downing:
				this.GetComponent<Rigidbody>().velocity = MoveVect;
				break;
			case MoveStates.AtGround:
				// Only x is overwritten here, so gravity and jump impulses keep control of the
				// vertical velocity.
				if( this.GetComponent<Rigidbody>().velocity.x != MoveVect.x ){
					this.GetComponent<Rigidbody>().velocity = new Vector3( MoveVect.x , this.GetComponent<Rigidbody>().velocity.y , this.GetComponent<Rigidbody>().velocity.z );
				}
				break;
			case MoveStates.Upping:
				this.GetComponent<Rigidbody>().velocity = MoveVect;
				break;
			}
			break;
		case Staters.Exploding:
			this.GetComponent<Rigidbody>().velocity = Vector3.zero;
			break;
		}
	}
	// Metodos Uberiores
	private void UberM(){
		switch( CurrState ){
		case Staters.Idle:
			IdleAnimsM();
			switch( CurrMoveState ){
			case MoveStates.Downing:
				DowningM();
				break;
			case MoveStates.AtGround:
				AtGroundM();
				break;
			case MoveStates.Upping:
				UppingM();
				break;
			}
			break;
		case Staters.Exploding:
			ExplodingM();
			break;
		}
	}
	// Idle Anims
	private void IdleAnimsM(){
		// The callback is reassigned every frame. It replays the idle clip whenever any clip ends
		// while Idle, including HintAnim.
		Minator.AnimationCompleted = IdleDelgator;
	}
	private void IdleDelgator( tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper ){
		// Invocar otro cuando se acabe
		if( CurrState == Staters.Idle ){
			Minator.Play( IdleAnim );
		}
	}
	// ME explotaron
	private void ExplodingM(){
		// This swaps the callback, so the end of the exploding clip recycles the object instead of
		// replaying idle.
		Minator.AnimationCompleted = ExplosionDelgator;
	}
	private void ExplosionDelgator( tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper ){
		if( CurrState == Staters.Exploding ){
			ObjectPool.Recycle( this.transform );
		}
	}
	// Up anims
	private void UppingM(){
		// Speed and normalised spin come from MakeRiseM. The object is recycled once its y reaches
		// Values[3].
		MoveVect = new Vector3(0, Values[ 4 ].ParamValue , 0);
		switch( CurrDirection ){
		case Directions.LeftToRight:
			this.GetComponent<Rigidbody>().angularVelocity = new Vector3( 0 , 0 , Values[ 5 ].ParamValue * Values[ 12 ].ParamValue );
			break;
		case Directions.RightToLeft:
			this.GetComponent<Rigidbody>().angularVelocity = new Vector3( 0 , 0 , -Values[ 5 ].ParamValue * Values[ 12 ].ParamValue );
			break;
		}
		if( this.transform.position.y >= Values[ 3 ].ParamValue ){
			ObjectPool.Recycle( this.transform );
		}
	}
	// At Ground Anims
	private void AtGroundM(){
		// The creature crawls at Values[8] toward the far edge. Passing that edge starts the rise;
		// otherwise the jump logic runs this frame.
		switch( CurrDirection ){
		case Directions.LeftToRight:
			MoveVect = new Vector3( Values[ 8 ].ParamValue , 0 , 0 );
			this.GetComponent<Rigidbody>().angularVelocity = new Vector3( 0 , 0 , Values[ 9 ].ParamValue * Values[ 12 ].ParamValue );
			if( this.transform.position.x >= Values[ 1 ].ParamValue ){
				MakeRiseM();
			}else{
				JumperM();
			}
			break;
		case Directions.RightToLeft:
			MoveVect = new Vector3( -Values[ 8 ].ParamValue , 0 , 0 );
			this.GetComponent<Rigidbody>().angularVelocity = new Vector3( 0 , 0 , -Values[ 9 ].ParamValue * Values[ 12 ].ParamValue );
			if( this.transform.position.x <= Values[ 0 ].ParamValue ){
				MakeRiseM();
			}else{
				JumperM();
			}
			break;
		}
	}
	// JumperR
	private void JumperM(){
		// Landed creatures wait for the jump time and then jump. Airborne creatures wait until
		// they have left the ground and touched it again.
		if( Landed ){
			if( Time.time > Values[ 13 ].ParamValue ){
				// A downward line of length Values[18] checks for ground, so the jump impulse is
				// applied only when something is below.
				if( Physics.Linecast( transform.position ,transform.position + Vector3.down * Values[ 18 ].ParamValue ) ){
					this.GetComponent<Rigidbody>().AddForce( Vector3.up * Random.Range( Values[ 16 ].ParamValue , Values[ 17 ].ParamValue ) , ForceMode.Impulse );
					// Jumped starts false because the probe can still hit ground right after
					// takeoff. It turns true only after the probe misses, which stops an instant
					// false landing.
					Jumped = false;
					Landed = false;
				}
			}else if( Time.time > Values[ 13 ].ParamValue - PreJumpTime ){
				if( !Minator.IsPlaying( HintAnim ) ){
					Trackingtong.TrySinglePlayOnObjtOrSecond( this.gameObject , HintSound );
					Minator.Play( HintAnim );
				}
			}				
		}else{
			if( !Physics.Linecast( transform.position ,transform.position + Vector3.down * Values[ 18 ].ParamValue ) ){
				Jumped = true;
			}
			if( Jumped ){
				if( Physics.Linecast( transform.position ,transform.position + Vector3.down * Values[ 18 ].ParamValue) ){
					Landed = true;
					Jumped = false;
					// The next jump is scheduled a random delay of Values[14] to Values[15]
					// seconds after touchdown.
					Values[ 13 ].ParamValue = Time.time + Random.Range( Values[ 14 ].ParamValue , Values[ 15 ].ParamValue );
				}
			}
		}
	}
	// Subidas
	private void MakeRiseM(){
		// Gravity is switched off and the velocity zeroed, then x is snapped to the edge before X
		// is frozen, so the rise starts exactly at the edge.
		this.GetComponent<Rigidbody>().useGravity = false;
		this.GetComponent<Rigidbody>().velocity = Vector3.zero;
		// Reasignar valores random para las velocidades agarrando los rangos
		Values[ 4 ].ParamValue = Random.Range( Values[ 6 ].ParamValue, Values[ 7 ].ParamValue );
		Values[ 12 ].ParamValue = Mathf.InverseLerp( Values[ 6 ].ParamValue , Values[ 7 ].ParamValue , Values[ 4 ].ParamValue ); // Aca esta la cosa, para la rotacion segun la velocidad
		MoveVect = new Vector3(0, Values[ 4 ].ParamValue , 0);
		// Sacar de orillas
		switch( CurrDirection ){
		case Directions.LeftToRight:
			this.transform.position = new Vector3( Values[ 1 ].ParamValue , this.transform.position.y , this.transform.position.z );
			this.GetComponent<Rigidbody>().angularVelocity = new Vector3( 0 , 0 , Values[ 5 ].ParamValue * Values[ 12 ].ParamValue );
			break;
		case Directions.RightToLeft:
			this.transform.position = new Vector3( Values[ 0 ].ParamValue , this.transform.position.y , this.transform.position.z );
			this.GetComponent<Rigidbody>().angularVelocity = new Vector3( 0 , 0 , -Values[ 5 ].ParamValue * Values[ 12 ].ParamValue );
			break;
		}
		// De ultimo poner las contraints
		this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionX;
		// Mirar en donde esta para hacerlo mover!
		CurrMoveState = MoveStates.Upping;
	}
	// Down metodos
	private void DowningM(){
		// The spin is refreshed every frame in case the direction changed. Reaching ground height
		// Values[2] ends the descent.
		MoveVect = new Vector3(0, -Values[ 4 ].ParamValue , 0);
		// Mover rotadamente
		switch( CurrDirection ){
		case Directions.LeftToRight:
			this.GetComponent<Rigidbody>().angularVelocity = new Vector3( 0 , 0 , Values[ 5 ].ParamValue * Values[ 12 ].ParamValue );
			break;
		case Directions.RightToLeft:
			this.GetComponent<Rigidbody>().angularVelocity = new Vector3( 0 , 0 , -Values[ 5 ].ParamValue * Values[ 12 ].ParamValue );
			break;
		}
		// Parar cuando se lleguen
		if( this.transform.position.y <= Values[ 2 ].ParamValue ){
			// Snapping to the ground height removes any overshoot from the last physics step.
			// Values[12] is then renormalised against the crawl range [10, 11].
			this.transform.position = new Vector3( this.transform.position.x , Values[ 2 ].ParamValue , this.transform.position.z );
			Values[ 8 ].ParamValue = Random.Range( Values[ 10 ].ParamValue , Values[ 11 ].ParamValue );
			Values[ 12 ].ParamValue = Mathf.InverseLerp( Values[ 10 ].ParamValue , Values[ 11 ].ParamValue , Values[ 8 ].ParamValue ); // Aca esta la cosa, para la rotacion segun la velocidad
			// Desplazarlo si se salio
			switch( CurrDirection ){
			case Directions.LeftToRight:
				MoveVect = new Vector3( Values[ 8 ].ParamValue , 0 , 0 );
				this.GetComponent<Rigidbody>().angularVelocity = new Vector3( 0 , 0 , Values[ 9 ].ParamValue * Values[ 12 ].ParamValue );
				break;
			case Directions.RightToLeft:
				MoveVect = new Vector3( -Values[ 8 ].ParamValue , 0 , 0 );
				this.GetComponent<Rigidbody>().angularVelocity = new Vector3( 0 , 0 , -Values[ 9 ].ParamValue * Values[ 12 ].ParamValue );
				break;
			}
			// Asignar el otro modo de movimiento
			Landed = true;
			Jumped = false;
			// Asignar tiempo de inicio del primer salto
			Values[ 13 ].ParamValue = Time.time + Random.Range( Values[ 14 ].ParamValue , Values[ 15 ].ParamValue );
			this.GetComponent<Rigidbody>().useGravity = true;
			// Congelar
			this.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY;
			CurrMoveState = MoveStates.AtGround;
		}
	}
}
