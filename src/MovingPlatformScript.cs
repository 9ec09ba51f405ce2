/*
 * Drives a platform that oscillates vertically or horizontally between bounds and carries the
 * player. Collision callbacks set PlayerOn and PlayerLock and record how far the player stands
 * from the platform centre. Each Update first rewrites the rigidbody constraints from Active and
 * MovementType. It then either holds the player on an inactive platform or runs PlatformingM,
 * which flips the direction flags at the bounds and computes MovementVector. FixedUpdate applies
 * that vector. Start and RestartM derive the bounds from Offset and can randomize the first
 * direction.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

	public class MovingPlatformScript : MonoBehaviour 
	{
		/// <summary>
		/// When false, the platform is fully frozen by its constraints and given zero velocity, its
		/// audio stops, and it only keeps a riding player on top.
		/// </summary>
		public bool Active=true;

		/// <summary>
		/// Used by horizontal platforms. While set, the player is moved with the platform at
		/// RelativePos. It is set on landing and cleared on collision exit, on a jump press, or
		/// when the player drops below the platform while airborne.
		/// </summary>
		public bool PlayerLock;

		/// <summary>
		/// Becomes true after PlatformingM has matched the platform's z to the player once, so that
		/// alignment runs only a single time.
		/// </summary>
		bool Zeed;

		/// <summary>
		/// When set, Start and RestartM replace the bounds on the movement axis with position ±
		/// Offset. For example, y = 10 with Offset = 3 gives MinY 7 and MaxY 13. Combined platforms
		/// keep their inspector bounds.
		/// </summary>
		public bool UsesOffset;

		/// <summary>
		/// Also sets the width of the gravity-correction ramp below MinY, which spans Offset/5.
		/// </summary>
		public float Offset;

		/// <summary>
		/// Randomizes the initial direction in Start and RestartM.
		/// </summary>
		public bool RandomStart;

		/// <summary>
		/// Read only by the collider shrink in Start, the ChallengePlat constraint case, and the
		/// vertical movement branches of PlatformingM.
		/// </summary>
		public enum SubTypes
		{
			None,
			FlyingTable,
			LavaPlatform,
			SlowPlat,
			ChallengePlat
		}
		public enum TypeOfPlatform
		{
			/// <summary>
			/// Vertical leaves only Y unfrozen. Horizontal leaves only X unfrozen. Combined leaves
			/// X and Y unfrozen, and PlatformingM only flips its up and down flags.
			/// </summary>
			Vertical,
			Horizontal,
			Combined
		}

		public TypeOfPlatform MovementType;

		/// <summary>
		/// PlatformingM sets each pair of direction flags to opposite values when a bound is
		/// reached.
		/// </summary>
		public bool MoveDown;

		public bool MoveUp;

		public bool MoveLeft;

		public bool MoveRight;

		public float MaxY;

		public float MinY;

		public float MaxX;

		public float MinX;
		/// <summary>
		/// The platform's z is kept this far below the player's z, so the two never share the same
		/// depth.
		/// </summary>
		float ZoffsteVal =0.001f;



		/// <summary>
		/// Computed in Update and applied in FixedUpdate. Each branch writes only the component for
		/// its own axis, so the other component keeps its last value.
		/// </summary>
		Vector3 MovementVector;

		public float MoveSpeed;

		/// <summary>
		/// Amount added to or subtracted from RelativePos on each frame that the X axis is pushed
		/// past ±0.5 while the player is locked to a horizontal platform.
		/// </summary>
		public float OffsetSpeed;

		/// <summary>
		/// A riding player whose y falls below the platform y plus this offset is snapped up to it.
		/// </summary>
		public float PlayerYOffset;
		/// <summary>
		/// Inset from each collider edge. A player inside the inset span counts as standing in the
		/// middle region when the vertical boost is chosen.
		/// </summary>
		public float PlayerXOffset;

		public bool NoFollowZ;

		/// <summary>
		/// Set only when the player's pivot is above the top of the box collider at collision time.
		/// </summary>
		public bool PlayerOn;

		/// <summary>
		/// Cached player object, found by tag, by name, or from the first collision.
		/// </summary>
		GameObject Player;

		/// <summary>
		/// Vertical movement is held at zero until Time.time reaches this value. A jump press
		/// pushes it forward, and Start sets it to the current time so that motion begins
		/// immediately.
		/// </summary>
		float StopTime;

		/// <summary>
		/// Horizontal offset from the platform centre to the player. It is stored as a distance on
		/// landing and given a sign in PlatformingM, negative when the player is on the left, so
		/// that platform x plus RelativePos reproduces the player's x.
		/// </summary>
		public float RelativePos;

		Vector3 PreezePos;


		[SerializeField]
		SubTypes Subtype;

		/// <summary>
		/// Speed multiplier for lava platforms, set to 30 in Start.
		/// </summary>
		float LavaPlatVal;

		/// <summary>
		/// The height test rejects hits from the side or below. Whichever side the player is on,
		/// RelativePos receives the non-negative x distance, and PlatformingM later gives it a
		/// sign.
		/// </summary>
		void OnCollisionEnter (Collision Parenter)
		{
			if (Parenter.gameObject.tag == "Player") 
			{

				if(Parenter.gameObject.transform.position.y>GetComponent<BoxCollider>().bounds.max.y)
				{
					PlayerOn=true;
					if(MovementType==TypeOfPlatform.Horizontal && !PlayerLock)
					{
						PlayerLock=true;
					}
					// Only the first colliding player is cached; later landings reuse it.
					if(Player==null)
					{
						Player = Parenter.gameObject;
					}
					if(Player.transform.position.x<transform.position.x)
					{
						RelativePos = transform.position.x-Player.transform.position.x;
					}
					if(Player.transform.position.x>=transform.position.x)
					{
						RelativePos = Player.transform.position.x-transform.position.x;
					}
				}
			}
		}
		/// <summary>
		/// Any contact ending with the player clears PlayerOn. Only horizontal platforms release
		/// the lock.
		/// </summary>
		void OnCollisionExit (Collision Parenter)
		{
			if (Parenter.gameObject.tag == "Player") 
			{
				PlayerOn=false;

				if(MovementType==TypeOfPlatform.Horizontal)
				{
					if(PlayerLock)
					{
						PlayerLock=false;
					
					}
				}
			}
		}
		/// <summary>
		/// Resets the lava multiplier and the lock, and sets StopTime to now so a vertical platform
		/// is not held at start.
		/// </summary>
		void Start () 
		{
			LavaPlatVal=30f;
			PlayerLock=false;
			StopTime = Time.time;
			if(UsesOffset)
			{
				switch(MovementType)
				{
					case(TypeOfPlatform.Vertical):
						MinY=transform.position.y-Offset;
						MaxY=transform.position.y+Offset;
						break;
					case(TypeOfPlatform.Horizontal):
						MinX=transform.position.x-Offset;
						MaxX=transform.position.x+Offset;
						break;
				}
			}
			// Plain platforms get their box collider height scaled to 88%, for example from 1.0 to
			// 0.88. Other subtypes keep their full size.
			if(GetComponent<BoxCollider>() && Subtype==SubTypes.None)
			{
				GetComponent<BoxCollider>().size = new Vector3 (GetComponent<BoxCollider>().size.x,GetComponent<BoxCollider>().size.y*0.88f,GetComponent<BoxCollider>().size.z);
			}
			if(RandomStart)
			{
				RandomStarter();
			}
		}
		/// <summary>
		/// Repeats Start's bound and direction setup but skips the collider shrink, so calling it
		/// again does not shrink the collider further. It also leaves LavaPlatVal and PlayerLock
		/// unchanged.
		/// </summary>
		public void RestartM()
		{
			StopTime = Time.time;
			if(UsesOffset)
			{
				switch(MovementType)
				{
					case(TypeOfPlatform.Vertical):
						MinY=transform.position.y-Offset;
						MaxY=transform.position.y+Offset;
						break;
					case(TypeOfPlatform.Horizontal):
						MinX=transform.position.x-Offset;
						MaxX=transform.position.x+Offset;
						break;
				}
			}

			if(RandomStart)
			{
				RandomStarter();
			}
		}
		void RandomStarter ()
		{
			// Range(0,500) returns 0 to 499. Values 0 to 250 (251 of 500) choose down or right,
			// and the rest choose up or left. Combined platforms keep their flags.
			int random = UnityEngine.Random.Range(0,500);
			if(random <=250)
			{
				switch(MovementType)
				{
					case(TypeOfPlatform.Vertical):
						MoveDown=true;
						MoveUp=false;
						break;
					case(TypeOfPlatform.Horizontal):
						MoveRight=true;
						MoveLeft=false;
						break;
				}
			}
			else
			{
				switch(MovementType)
				{
					case(TypeOfPlatform.Vertical):
						MoveDown=false;
						MoveUp=true;
						break;
					case(TypeOfPlatform.Horizontal):
						MoveRight=false;
						MoveLeft=true;
						break;
				}
			}
		}
		/// <summary>
		/// Without a rigidbody, nothing here moves the platform.
		/// </summary>
		void FixedUpdate ()
		{
			if(GetComponent<Rigidbody>())
			{
				// A kinematic body ignores velocity, so it is translated along transform.up by
				// MovementVector.y instead. A rider slows it to 5.5%: for example, 2 units/s
				// becomes 0.11.
				if (Active && GetComponent<Rigidbody> ().isKinematic == true)
				{
					GetComponent<Rigidbody>().velocity=Vector3.zero;
					transform.Translate (transform.up *(PlayerOn==true?0.055f:1)* MovementVector.y * Time.deltaTime);
				}
				else if (Active) 
				{
					// Non-kinematic bodies take the whole MovementVector as their velocity, and
					// the constraints decide which axes can actually move.
					GetComponent<Rigidbody> ().velocity = MovementVector;
				} 
				else 
				{
					GetComponent<Rigidbody> ().velocity = Vector3.zero;
				}
			}
		}
	// Update is called once per frame
		void Update () 
		{
			bool Parental=true;
			// Constraints are refreshed first so that a freeze or unfreeze applies in the same
			// frame as the movement logic.
			ConstraintsSetterM();

			if(!Active)
			{
				NoPlatformingM();
			}
			else if(Active==Parental)
			{
				PlatformingM();
			}
			SoundsPlayerM();
			PlayerOnFailsafeM();
		}

		/// <summary>
		/// Clears PlayerOn without waiting for a collision exit when the player is not grounded and
		/// their 2D distance from the platform reaches 1.2 times the collider's local width. For
		/// example, a width of 4 gives 4.8 units. A grounded player is never detached here.
		/// </summary>
		void PlayerOnFailsafeM ()
		{
			if(PlayerOn && Player!= null)
			{
				if(Player.GetComponent<Explore_Movement>().Exp_State == Explore_Movement.Exploring_States.Grounded)
				{
					return;
				}
				else if(Vector2.Distance(new Vector2(transform.position.x, transform.position.y), new Vector2(Player.transform.position.x, Player.transform.position.y)) >=
				        GetComponent<BoxCollider>().size.x * 1.2f)
				{
					PlayerOn=false;
				}
			}
		}

		void SoundsPlayerM ()
		{
			// While active, the assigned clip is restarted whenever it stops. While inactive, it
			// is stopped.
			if(Active)
			{
				if(!GetComponent<AudioSource>().isPlaying && GetComponent<AudioSource>().clip !=null)
				{
					GetComponent<AudioSource>().Play();
				}
			}
			else
			{
				if(GetComponent<AudioSource>().isPlaying)
				{
					GetComponent<AudioSource>().Stop();
				}
			}
		}

		/// <summary>
		/// An inactive platform has every position axis and its rotation frozen. For vertical
		/// platforms, the call that finds Player by tag leaves the constraints unchanged for that
		/// frame.
		/// </summary>
		void ConstraintsSetterM ()
		{
			bool Parental = true;
			if (GetComponent<Rigidbody> ()) 
			{
				bool tasty = Active;
				if (tasty==false)
				{
					GetComponent<Rigidbody> ().constraints =	RigidbodyConstraints.FreezeRotation |  	RigidbodyConstraints.FreezePositionX|
					 RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
				} 
				else if (tasty == Parental)
				{
					switch(MovementType)
					{
						case(TypeOfPlatform.Horizontal):
							GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation |
						 	 RigidbodyConstraints.FreezePositionY |RigidbodyConstraints.FreezePositionZ;
							break;
						case(TypeOfPlatform.Vertical):
							if(Player ==null)
							{
								Player = GameObject.FindWithTag("Player");
							}
							else if(Subtype==SubTypes.ChallengePlat && Player.GetComponent<Explore_Movement>().Over_State!=Explore_Movement.Player_States.Exploring)
							{
								GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX|
 								RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;

							}
							else
							{
								GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation |
								RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
							}
							break;
						case(TypeOfPlatform.Combined):
							GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation |
					 		RigidbodyConstraints.FreezePositionZ;
							break;
					}
				}
			} 
		}
		/// <summary>
		/// Holds an inactive platform at the player's depth on every frame and keeps a rider on
		/// top. The z alignment looks up the player object by name each time, so that object must
		/// exist.
		/// </summary>
		void NoPlatformingM ()
		{
			if (Player == null) 
			{
				Player = GameObject.Find ("Main Character(Clone)");
			} 
			if(transform.position.z != GameObject.Find("Main Character(Clone)").transform.position.z-ZoffsteVal && !NoFollowZ)
			{
				transform.position =	new Vector3(transform.position.x,transform.position.y,(GameObject.Find("Main Character(Clone)").transform.position.z-ZoffsteVal));
			}

			// Holding the jump button skips the snap, so the player can leave upward.
			if (PlayerOn && Input.GetButton ("joystick button 0") == false) 
			{
				if (Player.transform.position.y < transform.position.y + PlayerYOffset) 
				{
					Player.transform.position =	new Vector3 (Player.transform.position.x,transform.position.y + PlayerYOffset, Player.transform.position.z);
				}
			}
		}
		void PlatformingM ()
		{
			if(Player ==null)
			{
				Player = GameObject.Find("Main Character(Clone)");
			}
			else if(!Zeed)
			{
				if(transform.position.z != Player.transform.position.z-ZoffsteVal && !NoFollowZ)
				{
					transform.position =	new Vector3(transform.position.x,transform.position.y,(Player.transform.position.z-ZoffsteVal));
				}
				Zeed=true;
			}

			switch(MovementType)
			{
				// Only the vertical flags are updated here; MovementVector is left unchanged.
				case(TypeOfPlatform.Combined):
					if(transform.position.y<=MinY)
					{
						MoveDown=false;
						MoveUp=true;
					}
					if(transform.position.y>=MaxY)
					{
						MoveUp=false;
						MoveDown=true;
					}

					break;

				case(TypeOfPlatform.Vertical):
					if(transform.position.y<=MinY)
					{
						MoveDown=false;
						MoveUp=true;
					}
					if(transform.position.y>=MaxY)
					{
						MoveUp=false;
						MoveDown=true;
					}
					if(MoveUp)
					{
						switch (Player.GetComponent<Explore_Movement>().CurrentInput)
						{
							case Explore_Movement.InputType.MouseAndKey:
								// A jump press by a riding, exploring player, with the vertical
								// stick not pushed below -0.75, pauses the rise: 0.16 s with mouse
								// and keyboard, 0.12 s with a controller.
								if (PlayerOn && Input.GetButtonDown ("joystick button 0") 	&& Player.GetComponent<Explore_Movement> ().Over_State == Explore_Movement.Player_States.Exploring &&
								   Input.GetAxis ("Y axis") > -0.75)
								{
									StopTime =  Time.time +0.16f;
									PreezePos = transform.position;
								}
							break;
							case Explore_Movement.InputType.PcController:
								if (PlayerOn && Input.GetButtonDown ("joystick button 0") && 
								    Player.GetComponent<Explore_Movement> ().Over_State == Explore_Movement.Player_States.Exploring &&
								   Input.GetAxis ("Y axis") > -0.75)
								{
									StopTime =  Time.time +0.12f;
									PreezePos = transform.position;
								}
							break;
						}
						// Without a rider, the platform rises at MoveSpeed once any pause has
						// ended, and holds still before that.
						if(!PlayerOn)
						{
							if(Time.time >= StopTime)
							{
								MovementVector.y =MoveSpeed;
							}
							else
							{
								MovementVector.y =0;
							}
						}
						else if(Time.time < StopTime)
						{
							MovementVector.y = 0;
						}
						else
						{
							// With a rider and no pause, the subtype decides the rising speed.
							switch(Subtype)
							{
								case (SubTypes.None):
									#region No Sub-Type Platform Behaviours (Normal Floating Platforms)
									// A plain platform with this name only gets the gravity
									// correction below MinY; otherwise it keeps its previous
									// speed.
									if((this.gameObject.name == "Flying Table"))
									{
										
										if(transform.position.y<MinY)
										{
											// Upward speed that grows the further the platform
											// sinks below MinY. With gravity y = -9.81, this is
											// 7.36 + 2.45t, where t runs from 0 at MinY to 1 at
											// MinY - Offset/5, giving 7.36 to 9.81.
											MovementVector.y = -(Physics.gravity.y-(Physics.gravity.y/4f)+((Physics.gravity.y/4f)*Mathf.InverseLerp(MinY, MinY - Offset/5f, transform.position.y)));
										}
									} 
									else if(MoveUp)
									{
										// Keeps the rider from sinking into the platform while it
										// rises.
										if(Player.transform.position.y < transform.position.y + PlayerYOffset)
										{
											Player.transform.position =	new Vector3(Player.transform.position.x, 
											                                               transform.position.y + PlayerYOffset, Player.transform.position.z);
										}
										// A tossed player gets only the base speed, and the return
										// skips the rest of the update.
										if(Player.GetComponent<Explore_Movement>().Over_State==Explore_Movement.Player_States.Tossed)
										{
											MovementVector.y = MoveSpeed;
											return;
										}
										// A player inside the inset middle span makes the platform
										// rise at 4 times MoveSpeed. Near either edge, the line
										// below gives 1.65 times, for example 3.3 when MoveSpeed
										// is 2.
										if(Player.transform.position.x> GetComponent<Collider>().bounds.min.x+PlayerXOffset)
										{
											if(Player.transform.position.x< GetComponent<Collider>().bounds.max.x-PlayerXOffset)
											{
												
												float Changer = Mathf.Lerp( GetComponent<Collider>().bounds.min.x+PlayerXOffset,GetComponent<Collider>().bounds.max.x-PlayerXOffset, 0.5f);
												if(Player.transform.position.x < Changer)
												{
													Changer = Mathf.InverseLerp( GetComponent<Collider>().bounds.min.x+PlayerXOffset,Changer,Player.transform.position.x);
												}
												else
												{
													Changer=Mathf.InverseLerp(GetComponent<Collider>().bounds.max.x-PlayerXOffset,Changer,Player.transform.position.x);
												}
												Changer=4;
												MovementVector.y =MoveSpeed*Changer;
												return;
											}
										}
										MovementVector.y =MoveSpeed*1.65f;
									}
									else
									{
										if(MovementVector.y<MoveSpeed)
										{
											MovementVector.y=MoveSpeed;
										}
									}
									#endregion
									break;
								case(SubTypes.FlyingTable):
									#region Flying Table Behavours
									if(transform.position.y<MinY)
									{
										MovementVector.y = -(Physics.gravity.y-(Physics.gravity.y/4f)+((Physics.gravity.y/4f)*Mathf.InverseLerp(MinY, MinY - Offset/5f, transform.position.y)));
									}
									else if(Player!=null)
									{

										// A grounded player standing above the table boosts it to
										// 23 times MoveSpeed, but only while MovementVector.y
										// times MoveSpeed is non-negative, which means the table
										// is not moving against MoveSpeed's sign.
										if (Player.GetComponent<Explore_Movement> ().Exp_State == Explore_Movement.Exploring_States.Grounded) 
										{
											if (Player.transform.position.y > transform.position.y) 
											{
												if(MovementVector.y *MoveSpeed * 23f >= 0)
												{	
													MovementVector.y = MoveSpeed*23;
												}
											
											} 
											else if (Time.time >= StopTime) 
											{
												MovementVector.y = MoveSpeed;
											} 
											else 
											{
												MovementVector.y = 0;
											}
										} 
										else if (Time.time >= StopTime) 
										{
											MovementVector.y = MoveSpeed;
										} 
										else 
										{
											MovementVector.y = 0;
										}
									} 
									else if (Time.time >= StopTime) 
									{
											MovementVector.y = MoveSpeed;
									} 
									else 
									{
											MovementVector.y = 0;
									}
									#endregion
									break;
								case(SubTypes.LavaPlatform):
									#region Lava Platform
									if(transform.position.y<MinY)
									{
										MovementVector.y = -(Physics.gravity.y-(Physics.gravity.y/4f)+((Physics.gravity.y/4f)*Mathf.InverseLerp(MinY, MinY - Offset/5f, transform.position.y)));
									}
									else
									{
									// With a multiplier of 30, a MoveSpeed of 0.1 rises at 3
									// units/s.
									MovementVector.y = MoveSpeed*LavaPlatVal;
									}
									#endregion
									break;
								case(SubTypes.SlowPlat):
									#region Floaty Platform Steez
									// Cancels gravity plus a quarter more, then adds MoveSpeed.
									// With gravity y = -9.81, this gives 12.26 + MoveSpeed.
									MovementVector.y = -Physics.gravity.y+ -(Physics.gravity.y/4f)+MoveSpeed;
									#endregion
									break;
								case(SubTypes.ChallengePlat):
									#region Challenge Platform Logic 
									// Only tossed or exploring players drive the boost. In any
									// other state, the rider is just snapped up.
									if((Player.GetComponent<Explore_Movement>().Over_State==Explore_Movement.Player_States.Tossed || 
									    Player.GetComponent<Explore_Movement>().Over_State==Explore_Movement.Player_States.Exploring))
									{
										if(MoveUp)
										{
											if(Player.transform.position.y < transform.position.y + PlayerYOffset)
											{
												Player.transform.position =	new Vector3(Player.transform.position.x, 
												                                               transform.position.y + PlayerYOffset, Player.transform.position.z);
											}
											if(Player.GetComponent<Explore_Movement>().Over_State==Explore_Movement.Player_States.Tossed)
											{
												MovementVector.y = MoveSpeed;
												return;
											}
											if(Player.transform.position.x> GetComponent<Collider>().bounds.min.x+PlayerXOffset)
											{
												if(Player.transform.position.x< GetComponent<Collider>().bounds.max.x-PlayerXOffset)
												{
													
													// The midpoint of the inset span. InverseLerp then
													// gives 0 at either inset edge and 1 at the
													// midpoint, which maps to 2.6 to 4.4 times
													// MoveSpeed. For example, with a span of 0 to 4 and
													// the player at 1: 1 / 2 = 0.5, giving 3.5 times.
													float Changer = Mathf.Lerp( GetComponent<Collider>().bounds.min.x+PlayerXOffset,GetComponent<Collider>().bounds.max.x-PlayerXOffset, 0.5f);
													if(Player.transform.position.x < Changer)
													{
														Changer = Mathf.InverseLerp( GetComponent<Collider>().bounds.min.x+PlayerXOffset,Changer,Player.transform.position.x);
													}
													else
													{
														Changer=Mathf.InverseLerp(GetComponent<Collider>().bounds.max.x-PlayerXOffset,Changer,Player.transform.position.x);
													}
													Changer=Mathf.Lerp(2.6f, 4.4f, Changer);
													MovementVector.y =MoveSpeed*Changer;
													return;
												}
											}
											MovementVector.y =MoveSpeed*1.65f;
										}
										else
										{
											if(MovementVector.y<MoveSpeed)
											{
												MovementVector.y=MoveSpeed;
											}
										}
									}
									else if(Player.transform.position.y < transform.position.y + PlayerYOffset) 
									{
										Player.transform.position =	new Vector3 (Player.transform.position.x,transform.position.y + PlayerYOffset, Player.transform.position.z);
									}
									#endregion
									break;
							}
						}
					}
					else if(MoveDown)
					{
						
						// During a pause, the break leaves the MovementType switch with
						// MovementVector.y unchanged.
						if(Time.time < StopTime)
						{
							break;
						}
						else if(Subtype == SubTypes.SlowPlat)
						{
							// A rider counters gravity, giving 9.81 - MoveSpeed with standard
							// gravity. Without a rider, the platform descends at MoveSpeed.
							if(PlayerOn)
							{
								MovementVector.y = -Physics.gravity.y - MoveSpeed;
							}
							else
							{
								MovementVector.y = -MoveSpeed;
							}
						}
						else if(Subtype == SubTypes.FlyingTable)
						{
							if(PlayerOn)
							{
								if(Player!=null)
								{
									// A grounded player above the table makes it climb at 13 times
									// MoveSpeed even while it is flagged to move down.
									if(Player.GetComponent<Explore_Movement>().Exp_State == Explore_Movement.Exploring_States.Grounded)
									{
										if(Player.transform.position.y >transform.position.y)
										{
											MovementVector.y = MoveSpeed*13;
										}
										else
										{
											MovementVector.y=-MoveSpeed;
										}
									}
									else
									{
										MovementVector.y=-MoveSpeed;
									}
								}
								else
								{
									MovementVector.y=-MoveSpeed;
								}
							}
							else
							{
								MovementVector.y=-MoveSpeed;
							}
						}
						else if(Subtype == SubTypes.LavaPlatform)
						{
							// With a rider, the lava platform applies the gravity correction below
							// MinY and otherwise descends at 30 times MoveSpeed. Without a rider,
							// it descends at base speed.
							if(PlayerOn)
							{
								MovementVector.y = 0;
								if(transform.position.y<MinY)
								{
									MovementVector.y = -(Physics.gravity.y-(Physics.gravity.y/4f)+((Physics.gravity.y/4f)*Mathf.InverseLerp(MinY, MinY - Offset/5f, transform.position.y)));
								}
								else
								{
									MovementVector.y = MoveSpeed*-LavaPlatVal;
								}
							}
							else
							{
								MovementVector.y=-MoveSpeed;
							}
						}
						else
						{
							MovementVector.y=-MoveSpeed;
						}
					}
				break;
				case(TypeOfPlatform.Horizontal):
				// Flip direction at the x bounds. The code below uses Player without a null check,
				// so Player must already be set.
				if(transform.position.x<=MinX)
				{
					MoveLeft=false;
					MoveRight=true;
				}
				if(transform.position.x>=MaxX)
				{
					MoveRight=false;
					MoveLeft=true;
				}
				switch(Player.GetComponent<Explore_Movement>().CurrentInput)
				{
					case Explore_Movement.InputType.MouseAndKey:
						// A jump press by an exploring rider releases the lock.
						if(PlayerOn && Input.GetButtonDown("joystick button 0") && Player.GetComponent<Explore_Movement>().Over_State==Explore_Movement.Player_States.Exploring)
						{
							PlayerLock=false;
						}
					break;
		
					case Explore_Movement.InputType.PcController:
						if(PlayerOn && Input.GetButtonDown("joystick button 0") && Player.GetComponent<Explore_Movement>().Over_State==Explore_Movement.Player_States.Exploring)
						{
							PlayerLock=false;
						}
					break;
				}
				if(PlayerOn)
				{
					// Gives RelativePos its sign. For example, with the platform at x 5 and the
					// player at x 3, landing stored 2, this makes it -2, and 5 + (-2) places the
					// player back at 3.
					if(Player.transform.position.x < transform.position.x)
					{

						if(RelativePos > 0)
						{
							RelativePos*=-1;
						}
					}
					else if(Player.transform.position.x > transform.position.x)
					{
						if(RelativePos < 0)
						{
							RelativePos*=-1;
						}
					}
					// Holding jump skips the snap so the player can lift off.
					if(!(Input.GetButton("joystick button 0")))
					{
						if(Player.transform.position.y < transform.position.y + PlayerYOffset)
						{
							Player.transform.position =	new Vector3(Player.transform.position.x, 
							                                               transform.position.y + PlayerYOffset, Player.transform.position.z);
						}
					}
					if(PlayerLock)
					{
						// While the player's own x speed is within ±MoveSpeed, the stick shifts
						// RelativePos and the player is carried at that offset. When the player is
						// faster, RelativePos is re-measured as a plain distance and gets its sign
						// again on the next frame.
						if((Player.GetComponent<Rigidbody>().velocity.x < MoveSpeed) && (Player.GetComponent<Rigidbody>().velocity.x > -MoveSpeed))
						{
							if(Input.GetAxis("X axis") > 0.5f)
							{
								RelativePos+=OffsetSpeed;

							}
							else if(Input.GetAxis("X axis") < -0.5)
							{
								RelativePos-=OffsetSpeed;

							}

							if(Player.transform.position.x < transform.position.x)
							{
								Player.transform.position = new Vector3((transform.position.x +RelativePos), Player.transform.position.y,
							                                                    Player.transform.position.z);
							}
							if(Player.transform.position.x > transform.position.x)
							{
								Player.transform.position = new Vector3((transform.position.x +RelativePos), Player.transform.position.y,
							                                                    Player.transform.position.z);
							}
						}
						else
						{
							if(Player.transform.position.x <= transform.position.x)
							{
								RelativePos = transform.position.x - Player.transform.position.x;
							}
							if(Player.transform.position.x > transform.position.x)
							{
								RelativePos = Player.transform.position.x-transform.position.x;
							}
						}
					}
					else
					{
						// Unlocked riders are carried the same way but without stick adjustment.
						if((Player.GetComponent<Rigidbody>().velocity.x < MoveSpeed) && (Player.GetComponent<Rigidbody>().velocity.x > -MoveSpeed))
						{
							if(Player.transform.position.x <= transform.position.x)
							{
								Player.transform.position = new Vector3((transform.position.x +RelativePos), Player.transform.position.y,
							                                                    Player.transform.position.z);
							}
							if(Player.transform.position.x > transform.position.x)
							{
								Player.transform.position = new Vector3((transform.position.x +RelativePos), Player.transform.position.y,
							                                                    Player.transform.position.z);
							}
						}
						else
						{
							if(Player.transform.position.x <= transform.position.x)
							{
								RelativePos = transform.position.x - Player.transform.position.x;
							}
							if(Player.transform.position.x > transform.position.x)
							{
								RelativePos = Player.transform.position.x-transform.position.x;
							}
						}
					}
				}
				// Sets the horizontal velocity from the flags. If both are false, the last x value
				// remains.
				if(MoveLeft)
				{
					MovementVector.x =-MoveSpeed;
				}
				if(MoveRight)
				{
					MovementVector.x =MoveSpeed;
				}
				if(PlayerOn)
				{
					// A rider who has dropped below the platform centre while airborne is detached
					// and unlocked.
					if(Player.transform.position.y < transform.position.y && Player.GetComponent<Explore_Movement>().Exp_State 
					   	==Explore_Movement.Exploring_States.Airborne)
					{
						PlayerOn=false;
						PlayerLock=false;
					}
				}
				break;
			}
		}
	}
