/*
 * Runs one dialog platform. When enabled it fades in from a white flash, keeps its solid collider
 * switched so the player can rise through it from below and stand on it from above, and decides
 * when the player may pick it up. Update first runs CollControlM, which locates the player and its
 * Explore_Movement and then moves the platform in Helper mode, toggles the collider and computes
 * CanPickup; the white and base fades run after that. Values supplies tunable numbers by index (0
 * tolerance, 1 white fade speed, 2 transparent alpha, 3 base fade speed), so it needs at least
 * four entries. NewMode is selected in Awake when a second dialog object is assigned, and it adds
 * box sprites, materials and texts to every fade.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DialogPlatformScr : MonoBehaviour {

	public GameObject DialogObjt;
	public tk2dSprite DialogSprite;
	public GameObject DialogObjt2;
	public tk2dSprite DialogSprite2;

	public GameObject DialogBoxObjt;
	public tk2dSprite DialogBoxSprite;
	public GameObject DialogBoxObjt2;
	public tk2dSprite DialogBoxSprite2;

	public GameObject WhiterObjt;
	private tk2dSprite WhiterSprite;

	public GameObject ActionIcon;

	public BoxCollider Boxer;
	public BoxCollider Triggert;

	public GameObject CoreBox;
	public Renderer CoreRend;
	public GameObject OutterBox;
	public Renderer OutterRend;

	public GameObject CanvasParentObjt;
	public Text[] TextObjts;

	/// <summary>
	/// Helper used here for locating the player and toggling the action icon.
	/// </summary>
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	private GameObject PlayerS;
	private Explore_Movement Explorer;
	/// <summary>
	/// True only after a collision from above that lands inside the collider's x/z footprint;
	/// cleared on collision exit and on every enable.
	/// </summary>
	public bool PlayerOnThis;

	public float PlatformOffset;
	public float PlayerYOffset;
	public bool PreOffset;

	private tk2dSpriteAnimator MinatorP;

	public Explore_Movement.PlayerRotts PlatformSide;


	public bool AtSide;

	/// <summary>
	/// Set by the trigger volume; TriggerDetectM does the finer footprint test only while this is
	/// true.
	/// </summary>
	private bool PlayerHere;
	/// <summary>
	/// Recomputed every frame by TriggerDetectM and read by DialogPlatsManagerScr to choose which
	/// platform to grab.
	/// </summary>
	public bool CanPickup;

	/// <summary>
	/// Unsigned horizontal x distance between player and platform centre; with the platform at x 2
	/// and the player at 1.4 it is 0.6.
	/// </summary>
	public float RelativePos;

	private Vector3 PreezePos;

	public enum Modes {NoHelper, Helper};
	public Modes Mode;

	public enum WhiteStaters {Fading, Faded};
	public WhiteStaters WhiteState;

	public enum DialoggerStates {Solid, Transparent};
	public DialoggerStates BaseStaters;

	public enum PlatModes {OldMode, NewMode};
	public PlatModes PlatMode;

	public Shader MatsShader;

	private bool FoundP;

	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	/// <summary>
	/// Side or underside hits are ignored: the player's pivot must be above the platform's pivot
	/// and within the collider bounds on x and z.
	/// </summary>
	void OnCollisionEnter (Collision IsOn) {
		if (IsOn.gameObject.tag == "Player") {
			if (IsOn.gameObject.transform.position.y > this.transform.position.y) {
				Vector3 pPos = IsOn.transform.position;
				if (pPos.x >= this.GetComponent<Collider>().bounds.min.x) {
					if (pPos.x <= this.GetComponent<Collider>().bounds.max.x) {
						if (pPos.z >= this.GetComponent<Collider>().bounds.min.z) {
							if (pPos.z <= this.GetComponent<Collider>().bounds.max.z) {
								PlayerOnThis = true;
								if (pPos.x < this.transform.position.x) {
									RelativePos = (this.transform.position.x - pPos.x);
								}
								if (pPos.x >= this.transform.position.x) {
									RelativePos = (pPos.x - this.transform.position.x);
								}
							}
						}
					}
				}
			}
		}
	}

	void OnCollisionExit (Collision IsOn) {
		if (IsOn.gameObject.tag == "Player") {
			PlayerOnThis = false;
		}
	}

	void OnTriggerEnter (Collider IsOn) {
		if (IsOn.gameObject.tag == "Player") {
			PlayerHere = true;
		}
	}

	void OnTriggerExit (Collider IsOn) {
		if (IsOn.gameObject.tag == "Player") {
			PlayerHere = false;
		}
	}

	void Awake () {
		// PreOffset forces 0.13, and any zero or negative value falls back to 0.065, so the
		// jump-through threshold is always above the platform's y.
		if (PreOffset == true) {
			PlatformOffset = 0.13f;
		}
		if (PlatformOffset <= 0) {
			PlatformOffset = 0.065f;
		}
		DialogSprite = DialogObjt.GetComponent<tk2dSprite>();
		WhiterSprite = WhiterObjt.GetComponent<tk2dSprite>();

		// Assigning DialogObjt2 is what selects NewMode and caches the extra sprites and renderers
		// that the NewMode fades use.
		if (DialogObjt2 != null) {
			DialogSprite2 = DialogObjt2.GetComponent<tk2dSprite>();
			DialogBoxSprite = DialogBoxObjt.GetComponent<tk2dSprite>();
			DialogBoxSprite2 = DialogBoxObjt2.GetComponent<tk2dSprite>();
			CoreRend = CoreBox.GetComponent<Renderer>();
			OutterRend = OutterBox.GetComponent<Renderer>();
			PlatMode = PlatModes.NewMode;
		}

	}

	/// <summary>
	/// Each enable restarts the intro: the white overlay goes fully opaque and the dialog art fully
	/// transparent, and the fades in Update bring them back.
	/// </summary>
	void OnEnable () {
		PlayerOnThis = false;
		switch (PlatMode) {
		case PlatModes.OldMode:
			MakeSpritterAlphaM (ref WhiterSprite, 1);
			WhiteState = WhiteStaters.Fading;
			MakeSpritterAlphaM (ref DialogSprite, 0);
			BaseStaters = DialoggerStates.Solid;
			break;

		case PlatModes.NewMode:

			ShaderCheckerM(ref CoreRend);
			ShaderCheckerM(ref OutterRend);

			// Colors are reset here, and the alpha calls below then overwrite the alpha part of
			// each color.
			CoreRend.materials[0].color = Color.black;
			OutterRend.materials[0].color = Color.white;

			MakeSpritterAlphaM (ref WhiterSprite, 1f);
			MakeMatAlphaM(ref OutterRend, 1f);
			WhiteState = WhiteStaters.Fading;
			MakeSpritterAlphaM (ref DialogSprite, 0);
			MakeSpritterAlphaM (ref DialogSprite2, 0);
			MakeSpritterAlphaM (ref DialogBoxSprite, 0);
			MakeSpritterAlphaM (ref DialogBoxSprite2, 0);
			MakeTextOverAlphaM(0);
			MakeMatAlphaM (ref CoreRend, 0f);
			BaseStaters = DialoggerStates.Solid;

			DialogObjt.transform.localRotation = Quaternion.Euler(Vector3.zero);
			DialogObjt2.transform.localRotation = Quaternion.Euler(Vector3.zero);
			CoreBox.transform.localRotation = Quaternion.Euler(Vector3.zero);
			OutterBox.transform.localRotation = Quaternion.Euler(Vector3.zero);

			// Platform yaw is the side's angle plus 180 degrees: Normal0 gives 180, Left90 gives
			// 270, Back180 gives 360, which is 0, and Right270 gives 450, which is 90.
			switch (PlatformSide) {
			case Explore_Movement.PlayerRotts.Normal0:
				this.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
				break;
			case Explore_Movement.PlayerRotts.Left90:
				this.transform.rotation = Quaternion.Euler(0f, 270f, 0f);
				break;
			case Explore_Movement.PlayerRotts.Back180:
				this.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
				break;
			case Explore_Movement.PlayerRotts.Right270:
				this.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
				break;
			}
			break;
		}

		// FoundP records whether the player's Explore_Movement was already cached when this enable
		// happened.
		if (Explorer == null) {
			FoundP = false;
		} else {
			FoundP = true;
		}

	}

	/// <summary>
	/// Swaps only the first material's shader, and only when MatsShader is assigned and differs.
	/// </summary>
	void ShaderCheckerM (ref Renderer Rend) {
		if (MatsShader && Rend.materials [0].shader != MatsShader) {
			Rend.materials [0].shader = MatsShader;
		}
	}

	// Update is called once per frame
	void Update () {
		// Collision and pickup state are updated before the fades, so the fades see this frame's
		// player lookup.
		CollControlM ();

		WhiteFaderM ();
		BaseFaderM ();
	}

	void RenderPrioritiesCheckerM() {
		if (CanvasParentObjt != null) {
			switch (PlatformSide) {
			case Explore_Movement.PlayerRotts.Normal0:
				break;
			case Explore_Movement.PlayerRotts.Back180:
				break;
			case Explore_Movement.PlayerRotts.Left90:
				break;
			case Explore_Movement.PlayerRotts.Right270:
				break;
			}
		}
	}

	void HeighOffsetCheckerM () {
		if (PlayerOnThis == true && Input.GetButton("joystick button 0") == false) {
			if (PlayerS.transform.position.y < this.transform.position.y + PlayerYOffset) {
				PlayerS.transform.position = new Vector3 (PlayerS.transform.position.x, this.transform.position.y + PlayerYOffset, PlayerS.transform.position.z);
			}
		}
	}

	void BaseFaderM () {
		BaseStateSetterM ();
		
		// Dialog art starts fading only after the white overlay is under half alpha, so the flash
		// mostly clears first.
		if (WhiterSprite.color.a < 0.5f) {

			switch (BaseStaters) {
			case DialoggerStates.Solid:
				BaseSpriteAlphaMakerM (1);
				break;
			case DialoggerStates.Transparent:
				BaseSpriteAlphaMakerM (Values[2].ParamValue);
				break;
			}
		}
	}

	void BaseSpriteAlphaMakerM (float ToMake) {
		//go to alpha value 'to make' constantly
		float myAlpha = DialogSprite.color.a;
		// Dead band of plus or minus Values[0] around the target: with target 1 and tolerance
		// 0.05, changes stop once alpha reaches 0.95. Outside it, alpha moves a
		// Values[3]*deltaTime fraction of the remaining gap each frame; at speed 5 and 60 fps,
		// that is about 8% of the gap per frame.
		if (myAlpha >= ToMake - Values[0].ParamValue && myAlpha <= ToMake + Values[0].ParamValue) {
		} else {
			float newAlph = Mathf.Lerp (myAlpha, ToMake, Values [3].ParamValue * Time.deltaTime);
			MakeSpritterAlphaM (ref DialogSprite, newAlph);
			// A non-null DialogSprite2 marks the NewMode setup, so the box sprites, core material
			// and texts follow the same alpha.
			if (DialogSprite2 != null) {
				MakeSpritterAlphaM (ref DialogSprite2, newAlph);
				MakeSpritterAlphaM (ref DialogBoxSprite, newAlph);
				MakeSpritterAlphaM (ref DialogBoxSprite2, newAlph);
				MakeMatAlphaM (ref CoreRend, newAlph);
				MakeTextOverAlphaM (newAlph);
			}
		}
	}

	/// <summary>
	/// Takes the same stepwise player lookup as CollControlM. Once player and Explore_Movement are
	/// both cached, any Transparent state is forced back to Solid, so Transparent can last only
	/// while the player is still being found.
	/// </summary>
	void BaseStateSetterM () {
		if (PlayerS == null) {
			Trackingtong.PlayerFindingMethod2 (ref PlayerS);
		} else if (Explorer == null) {
			MinatorP = PlayerS.GetComponent<tk2dSpriteAnimator> ();
			Explorer = PlayerS.GetComponent<Explore_Movement> ();
		} else if (BaseStaters != DialoggerStates.Solid) {
			BaseStaters = DialoggerStates.Solid;
		} 
	}

	void WhiteFaderM () {
		switch (WhiteState) {
		case WhiteStaters.Fading:
			WhiteFadingM ();
			break;
		case WhiteStaters.Faded:
			break;
		}
	}

	void WhiteFadingM () {
		// Fades the overlay until its alpha is at or below Values[0], then snaps it and the outer
		// material to 0 and marks it Faded; it stays there until the next enable.
		if (WhiterSprite.color.a > Values[0].ParamValue) {
			// While the overlay is still above 0.8 alpha, the box animation named by
			// PlayAnimOnEnableScr is restarted on both boxes whenever the first box isn't playing
			// it, keeping the two in step.
			if (WhiterSprite.color.a > 0.8f && DialogBoxObjt != null && DialogBoxObjt2 != null && DialogBoxObjt.GetComponent<PlayAnimOnEnableScr>().AnimToPlay != string.Empty &&
			    !(DialogBoxObjt.GetComponent<tk2dSpriteAnimator>().IsPlaying(DialogBoxObjt.GetComponent<PlayAnimOnEnableScr>().AnimToPlay))) {
				DialogBoxObjt2.GetComponent<tk2dSpriteAnimator>().Play(DialogBoxObjt.GetComponent<PlayAnimOnEnableScr>().AnimToPlay);
				DialogBoxObjt.GetComponent<tk2dSpriteAnimator>().Play(DialogBoxObjt.GetComponent<PlayAnimOnEnableScr>().AnimToPlay);
			}
			// Same exponential approach as the base fade, but toward 0 at speed Values[1].
			float newAlph = Mathf.Lerp (WhiterSprite.color.a, 0f, Values[1].ParamValue * Time.deltaTime);
			MakeSpritterAlphaM (ref WhiterSprite, newAlph);
			if (OutterRend != null) {
				MakeMatAlphaM(ref OutterRend, newAlph);
			}
		} else {
			MakeSpritterAlphaM (ref WhiterSprite, 0f);
			if (OutterRend != null) {
				MakeMatAlphaM (ref OutterRend, 0f);
			}
			WhiteState = WhiteStaters.Faded;
		}
	}

	void MakeTextOverAlphaM (float Maker) {
		if (TextObjts.Length > 0) {
			for (int i = 0; i < TextObjts.Length; i++) {
				if (TextObjts[i] != null) {
					MakeTextsAlphaM(ref TextObjts[i], Maker);
				}
			}
		}
	}

	/// <summary>
	/// Color is a struct, so it is copied, its alpha changed and the copy written back; assigning
	/// to .color.a directly would not compile.
	/// </summary>
	void MakeTextsAlphaM (ref Text Spritter, float Maker) {
		Color newCol = Spritter.color;
		newCol.a = Maker;
		Spritter.color = newCol;
	}

	void MakeSpritterAlphaM (ref tk2dSprite Spritter, float Maker) {
		Color newCol = Spritter.color;
		newCol.a = Maker;
		Spritter.color = newCol;
	}

	/// <summary>
	/// Only the first material's alpha changes; other materials on the renderer are left alone.
	/// </summary>
	void MakeMatAlphaM (ref Renderer Spritter, float Maker) {
		Color newCol = Spritter.materials[0].color;
		newCol.a = Maker;
		Spritter.materials[0].color = newCol;
	}

	/// <summary>
	/// Takes one step per frame: find the player, next frame cache its components, and only after
	/// that run the per-frame platform logic.
	/// </summary>
	void CollControlM () {
		if (PlayerS == null) {
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
		} else if (Explorer == null) {
			MinatorP = PlayerS.GetComponent<tk2dSpriteAnimator>();
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		} else {
			PosHelperM ();
			if (FoundP == false) {
				FoundP = true;
			}
			CollDetectM ();
			TriggerDetectM ();

			// Set every frame once the player is known; DialogPlatformSpriteScr reads it to turn
			// its sprite toward the camera.
			AtSide = true;

		}
	}

	/// <summary>
	/// In Helper mode the platform copies the player's z when the player's rotation is Normal0 or
	/// Back180, and its x otherwise, keeping its own y and remaining coordinate.
	/// </summary>
	void PosHelperM () {
		switch (Mode) {
		case Modes.NoHelper:
			break;
		case Modes.Helper:
			Vector3 playerPos = PlayerS.transform.position;
			Vector3 selfPos = this.transform.position;

			if (Explorer.CurrRott == Explore_Movement.PlayerRotts.Back180 || Explorer.CurrRott == Explore_Movement.PlayerRotts.Normal0) {
				this.transform.position = new Vector3(selfPos.x, selfPos.y, playerPos.z);
			} else {
				this.transform.position = new Vector3(playerPos.x, selfPos.y, selfPos.z);
			}
			break;
		}
	}

	void TriggerDetectM () {
		// Turned back on every frame, so turning the trigger off from elsewhere lasts one frame at
		// most.
		Triggert.enabled = true;
		if (PlayerHere) {
			// The icon is driven by CanPickup before this method recomputes it, so it reflects
			// last frame's result.
			Trackingtong.ActionIconEnabler(ActionIcon, CanPickup);
			Vector3 playerPos = PlayerS.transform.position;
			bool Triggerng = false;
			// Same x/z footprint test as the collision check, here against the trigger bounds;
			// failing any one bound clears Triggerng.
			if (playerPos.x >= Triggert.bounds.min.x) {
				if (playerPos.x <= Triggert.bounds.max.x) {
					if (playerPos.z >= Triggert.bounds.min.z) {
						if (playerPos.z <= Triggert.bounds.max.z) {
							Triggerng = true;
						} else {
							Triggerng = false;
						}
					} else {
						Triggerng = false;
					}
				} else {
					Triggerng = false;
				}
			} else {
				Triggerng = false;
			}
			if (Triggerng == true) {
				// Pickup needs the player inside the footprint, grounded, not standing on this
				// platform, and below the top of the solid collider.
				if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded && PlayerOnThis == false) {
					if (playerPos.y < (Boxer.bounds.max.y)) {
						CanPickup = true;
						ActionIcon.transform.rotation = PlayerS.transform.rotation;
					} else {
						CanPickup = false;
					}
				} else {
					CanPickup = false;
				}
			} else {
				CanPickup = false;
			}
		} else {
			Trackingtong.ActionIconEnabler(ActionIcon, false);
			CanPickup = false;
		}


	}

	/// <summary>
	/// Switches the solid collider by movement state. Swimming: off when rising water is at or
	/// below the platform, on when falling water is above it. Grounded: off unless standing on it
	/// with CurAir at or above its y. Airborne: with platform y 2 and offset 0.065, CurAir 2.1
	/// turns it on unless a jump-start animation is playing, while 2.0 turns it off so the player
	/// passes through.
	/// </summary>
	void CollDetectM () {
		switch (Explorer.Exp_State) {
		
		case Explore_Movement.Exploring_States.Swinming:
			if (Explorer.WaterAscend == true) {
				if (Explorer.CurWater <= this.transform.position.y) {
					Boxer.enabled = false;
				}
			}
			if (Explorer.WaterDescend == true) {
				if (Explorer.CurWater > this.transform.position.y) {
					Boxer.enabled = true;
				}
			}
			break;
		case Explore_Movement.Exploring_States.Grounded:
			if (PlayerOnThis == false) {
				Boxer.enabled = false;
			}
			if (PlayerOnThis == true) {
				if (Explorer.CurAir < this.transform.position.y) {
					Boxer.enabled = false;
				}
			}
			break;
		case Explore_Movement.Exploring_States.Airborne:
			if (Explorer.CurAir >= (this.transform.position.y + PlatformOffset)) {
				if (MinatorP.IsPlaying("L Jump A") == false && MinatorP.IsPlaying("R Jump A") == false) {
					Boxer.enabled = true;
				}
			} else if (Explorer.CurAir < (this.transform.position.y + PlatformOffset)) {
				Boxer.enabled = false;
			}
			break;
		}
	}
}
