/*
 * Keeps a platform riding on a lava object (SalsaObj) at a fixed vertical offset, parks it when it
 * touches ground, and lifts it again when the lava rises back. In Floating, movement is handed to
 * MovingPlatformScript. Moving pins y to the lava and watches for ground below, and Grounded
 * disables the platform scripts and collider until the lava comes close enough.
 */
using UnityEngine;
using System.Collections;

public class LavaPlatBeahaviour : MonoBehaviour {

	public enum LavaPlatStates
	{
		Floating,
		Grounded,
		Moving,
		WaitingFor
	}
	public GameObject SalsaObj;
	public LavaPlatBeahaviour DependantPlat;
	public LavaPlatStates CurrState;
	public float OffsetFromSalsa;
	public float GroundDist = 0.125f;

	private MovingPlatformScript MoverScr;
	private bool StarterWaiter;
	private RaycastHit Hitts;

	IEnumerator WaitToGroundR()
	{
		yield return new WaitForSeconds(0.3f);
		GetComponent<PlatformScript>().enabled = false;
		GetComponent<MovingPlatformScript>().enabled = false;
		GetComponent<Collider>().enabled = false;

		CurrState = LavaPlatStates.Grounded;
	}

	void Awake()
	{
		// A platform preset to Grounded keeps the offset it already has; any other platform takes
		// its offset from the scene layout.
		if(CurrState != LavaPlatStates.Grounded)
		{
			OffsetFromSalsa = transform.position.y - SalsaObj.transform.position.y;
			CurrState = LavaPlatStates.Floating;
		}

		MoverScr = GetComponent<MovingPlatformScript>();
	}

	void Update()
	{
		UberM();
	}

	void UberM(){
		switch(CurrState){
		case LavaPlatStates.Floating:
			FloatingM();
			break;
			
		case LavaPlatStates.Moving:
			MovingM();
			break;
			
		case LavaPlatStates.Grounded:
			GroundedM();
			break;
			
		}
	}

	void GroundedM()
	{
		// An offset of 0 is treated as unset and is borrowed from DependantPlat.
		if (OffsetFromSalsa == 0)
						OffsetFromSalsa = DependantPlat.OffsetFromSalsa;

		float Distance = transform.position.y - SalsaObj.transform.position.y;
		// Example: with offset 0.5 and the platform at y 2, lava reaching 1.6 gives a distance of
		// 0.4, which is under 0.5, so the platform switches to Moving and is then pinned at 2.1.
		if(Distance < OffsetFromSalsa)
		{
			StarterWaiter = false;
			GetComponent<PlatformScript>().enabled = true;
			GetComponent<MovingPlatformScript>().enabled = true;
			GetComponent<Collider>().enabled = false;
			CurrState = LavaPlatStates.Moving;
		}

		if(GetComponent<BoxCollider>().enabled == true)
		{
			GetComponent<BoxCollider>().enabled = false;
		}
	}

	void MovingM()
	{
		if(MoverScr.enabled == true)
		{
			MoverScr.enabled = false;
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		}

		if(GetComponent<Collider>().enabled == false)
		{
			GetComponent<Collider>().enabled = true;
		}

		transform.position = new Vector3(transform.position.x, SalsaObj.transform.position.y + OffsetFromSalsa, transform.position.z);
		if(Physics.Linecast(transform.position, transform.position + -transform.up*GroundDist, out Hitts))
		{
			if(Hitts.collider.tag == "Floor" || Hitts.collider.tag == "Platform" || Hitts.collider.tag == "BackPlane" || Hitts.collider.tag == "BackPlatform")
			{
				// StarterWaiter keeps the 0.3 s coroutine from starting twice, and ground that has
				// its own MovingPlatformScript does not count.
				if(StarterWaiter == false && !Hitts.collider.GetComponent<MovingPlatformScript>())
				{
					StartCoroutine(WaitToGroundR());
					StarterWaiter = true;
				}
			}
		}
	}

	void FloatingM()
	{
		if(MoverScr.enabled == false)
		{
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll
													& ~RigidbodyConstraints.FreezePositionY;
			MoverScr.RestartM();
			MoverScr.enabled = true;
		}
	}
}
