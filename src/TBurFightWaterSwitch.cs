/*
 * Drives a pressable switch in the water fight: an explosion touching it while its sprite shows
 * UseableSprite calls the water manager's DownSwitchPressM, and a player entering its trigger is
 * damaged and pushed away. Start reads the sprite and box colliders and derives a vertical travel
 * range from Type. While Active, each frame moves the switch back and forth within that range. The
 * Used flag limits each contact to one press and clears when the explosion leaves.
 */
using UnityEngine;

public class TBurFightWaterSwitch : MonoBehaviour
{
	/// <summary>
	/// OffsetX is the world-y distance HeighsSetterM adds or subtracts to form MinY and MaxY; Speed
	/// is in units per second.
	/// </summary>
	public float OffsetX, Speed;
	private float MinY;
	private float MaxY;

	//Damage Here
	public float PushForce;
	public int Damage;
	/// <summary>
	/// Filled in Start from every BoxCollider on this object, so BoxersTrigger needs Start to have
	/// run.
	/// </summary>
	private BoxCollider[] Boxers;

	public SwitchTypes Type;
	public Staters CurrState;
	public Directions Direction;

	[SerializeField]
	private FactoryWorldWaterManager Manager;
	private tk2dSprite Spritter;
	public string UseableSprite, PressedSprite;
	/// <summary>
	/// Set on a press and cleared in the exit callbacks, so an explosion that stays in contact
	/// presses only once.
	/// </summary>
	private bool Used;

	private PlayerTrackingFunctions Trackingtong  = new PlayerTrackingFunctions();

	public Switchers SwitchSide;

	public enum Directions
	{
		GoingUp, GoingDown, NoGo
	}

	public enum Switchers
	{
		Right, Left
	}

	public enum Staters
	{
		Inactive, Active, Used
	}

	public enum SwitchTypes
	{
		Static, UpMover, DownMover, BroadMover
	}

	void OnTriggerEnter(Collider Detektor)
	{
		// The trigger path also needs the explosion to carry TburFightScr in the Tackling state.
		// It reports height 0 with false and swaps to PressedSprite, so both paths' UseableSprite
		// checks fail while that sprite is shown.
		if (Detektor.gameObject.tag == "Explosion" && Spritter.CurrentSprite.name == UseableSprite && !Used && Detektor.gameObject.GetComponent<TburFightScr> ().CurrState == TburFightScr.Staters.Tackling)
		{
			Manager.DownSwitchPressM (0f, false);
			Spritter.SetSprite (PressedSprite);
			Used = true;
		}
		if (Detektor.gameObject.tag == "Player")
		{
			// The push direction is the normalized vector from the switch to the player, so the
			// player is tossed straight away from the switch.
			Trackingtong.PlayerDamageAndToss (Detektor.gameObject, Damage, (Detektor.gameObject.transform.position - transform.position).normalized, PushForce);
		}
	}

	void OnTriggerExit(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Explosion")
		{
			Used = false;
		}
	}

	void OnCollisionEnter(Collision Detektor)
	{
		if (Detektor.gameObject.tag == "Explosion" && Spritter.CurrentSprite.name == UseableSprite && !Used)
		{
			// The collision path passes the explosion's world y and true, and leaves the sprite
			// unchanged.
			Manager.DownSwitchPressM (Detektor.gameObject.transform.position.y, true);
			Used = true;
		}
	}

	void OnCollisionExit(Collision Detektor)
	{
		if (Detektor.gameObject.tag == "Explosion")
		{
			Used = false;
		}
	}

	// Use this for initialization
	void Start ()
	{
		Spritter = GetComponent<tk2dSprite> ();
		Boxers = GetComponents<BoxCollider> ();

		HeighsSetterM ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		UberState ();
	}

	void UberState()
	{
		// Only Active moves the switch; Inactive and Used hold it in place.
		switch (CurrState)
		{
			case Staters.Inactive:
				break;
			case Staters.Active:
				MovingM ();
				break;
			case Staters.Used:
				break;
		}
	}

	public void MakeInactiveM()
	{
		CurrState = Staters.Inactive;
	}

	void MovingM()
	{
		if (Direction != Directions.NoGo)
		{
			switch (Direction)
			{
				case Directions.GoingDown:
					// Reaching a bound flips the direction, so the switch ping-pongs between MinY
					// and MaxY.
					if (MoveTo (MinY, Vector3.down))
					{
						Direction = Directions.GoingUp;
					}
					break;
				case Directions.GoingUp:
					if (MoveTo (MaxY, Vector3.up))
					{
						Direction = Directions.GoingDown;
					}
					break;
			}
		}
	}

	//Checkers
	bool MoveTo(float Target, Vector3 Vect)
	{
		// The bound checked is MaxY when Vect.y is zero or above and MinY otherwise. Translate
		// moves along local x while the test reads world y, so a bound is reached only if the
		// rotation gives local x a vertical component, and y may pass it by one frame's step.
		bool Axel = false;

		if (Vect.y >= 0)
		{
			if (transform.position.y > MaxY)
			{
				Axel = true;
			}
			else
			{
				// Left and Right mirror each other, so the same upward travel is local right for
				// one side and local left for the other.
				switch (SwitchSide)
				{
					case Switchers.Right:
						transform.Translate (Vector3.right * Speed * Time.deltaTime);
						break;
					case Switchers.Left:
						transform.Translate (Vector3.left * Speed * Time.deltaTime);
						break;
				}
			}
		}
		else
		{
			if (transform.position.y < MinY)
			{
				Axel = true;
			}
			else
			{
				switch (SwitchSide)
				{
					case Switchers.Right:
						transform.Translate (Vector3.left * Speed * Time.deltaTime);
						break;
					case Switchers.Left:
						transform.Translate (Vector3.right * Speed * Time.deltaTime);
						break;
				}
			}
		}

		return Axel;
	}

	//Utilities

	public void MakeActiveM()
	{
		CurrState = Staters.Active;
	}

	//Spawners

	void HeighsSetterM()
	{
		// Example: a DownMover at y 5 with OffsetX 2 gets MaxY 5 and MinY 3 and starts downward; a
		// BroadMover there gets 7 and 3.
		switch (Type)
		{
			case SwitchTypes.Static:
				Direction = Directions.NoGo;
				break;
			case SwitchTypes.DownMover:
				MaxY = transform.position.y;
				MinY = MaxY - OffsetX;
				Direction = Directions.GoingDown;
				break;
			case SwitchTypes.UpMover:
				MinY = transform.position.y;
				MaxY = MinY + OffsetX;
				Direction = Directions.GoingUp;
				break;
			case SwitchTypes.BroadMover:
				MaxY = transform.position.y + OffsetX;
				MinY = transform.position.y - OffsetX;
				// The integer Random.Range excludes 100, so 0 to 49 out of 0 to 99 gives an even
				// chance of starting upward.
				if (Random.Range (0, 100) < 50)
				{
					Direction = Directions.GoingUp;
				}
				else
				{
					Direction = Directions.GoingDown;
				}
				break;
		}
	}

	void BoxersTrigger(bool ToMake)
	{
		// Sets every cached box collider to trigger or solid together.
		for (int i = 0; i < Boxers.Length; i++)
		{
			Boxers [i].isTrigger = ToMake;
		}
	}
}
