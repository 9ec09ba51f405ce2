/*
 * Drives one pooled fog shroud that sits under the main camera, drifts sideways and fades with the
 * handy character's consuming state. Nothing moves until an object tagged Player exists. After
 * that, each frame it checks for recycling, moves by MoveSpeed and steps its alpha by FadeSpeed.
 * While the handy character is consuming, the alpha climbs toward TargetAlpha; otherwise it falls
 * back to 0.
 */
using UnityEngine;

public class DarkShroudScr : MonoBehaviour {

	public enum MovingDirections{ MovingLeft, MovingRight }
	public MovingDirections Direction;

	tk2dSprite Spritter;
	Renderer Rendert;

	bool FoundPlayer;

	public float OffsetFromCamera;

	public float MoveSpeed;
	public float FadeSpeed;
	public float TargetAlpha;

	private bool SightSeen;

	private MrHandyCharacterScript HandyMan;

	void OnEnable () {
		// Components are cached only on the first enable. Later reuses from the pool keep them,
		// and they also keep the FoundPlayer flag.
		if (Rendert == null) {
			Spritter = GetComponent<tk2dSprite> ();
			Rendert = GetComponent<Renderer> ();
		}

		Spritter.color = new Color (255, 255, 255, 0);

		transform.parent = GameObject.FindGameObjectWithTag ("MainCamera").transform;

	}
	
	// Update is called once per frame
	void Update () {
		UberM ();
	}

	void UberM(){
		if (FoundPlayer == false) {
			if( GameObject.FindGameObjectWithTag("Player")){
				FoundPlayer = true;
			}
			else{
				Spritter.color = new Color (255, 255, 255, 0);
			}
		}
		else {
			DetectIfRecycle();
			MoverM();
			FaderM();
		}
	}

	void FaderM(){
		if (HandyMan == null)
		{
			HandyMan = GameObject.Find("Mr Handy Manager").GetComponent<MrHandyManagerScript>().MrHandy.GetComponent<MrHandyCharacterScript>();
		}
		else if (HandyMan.Consuming == true)
		{
			// The step can overshoot TargetAlpha by up to one FadeSpeed.
			if (Spritter.color.a < TargetAlpha)
			{
				Spritter.color = new Color(255, 255, 255, Spritter.color.a + FadeSpeed);
			}
		}
		else if( Spritter.color.a > 0 ){
			
			Spritter.color = new Color( 255, 255, 255, Spritter.color.a - FadeSpeed);
		}
	}

	void MoverM(){
		switch (Direction) {
			case MovingDirections.MovingLeft:
				transform.Translate( Vector3.left * MoveSpeed * Time.deltaTime);
				break;
			case MovingDirections.MovingRight:
				transform.Translate( Vector3.right * MoveSpeed * Time.deltaTime);
				break;
		}
	}

	void DetectIfRecycle(){
		switch (Direction) {
			case MovingDirections.MovingLeft:
				// Recycling happens once the whole collider has passed OffsetFromCamera beyond the
				// camera's x, on the side it is travelling toward.
				if( this.GetComponent<Collider>().bounds.max.x < this.transform.parent.transform.position.x - OffsetFromCamera){
					ObjectPool.Recycle( this.transform );
				}
				break;
			case MovingDirections.MovingRight:
				if( this.GetComponent<Collider>().bounds.min.x > this.transform.parent.transform.position.x + OffsetFromCamera){
					ObjectPool.Recycle( this.transform );
				}
				break;
		}
	}

	void CheckSightSeenM(){
		if( SightSeen == false && Rendert.isVisible == true){
			SightSeen = true;
		}
	}
}
