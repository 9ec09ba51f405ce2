/*
 * Shows an input prompt sprite that follows the player's current input type, read from the
 * player's Explore_Movement.CurrentInput. Awake sets the starting sprite and, for every state but
 * Simple, builds four-frame name lists and may rescale the object. Update then dispatches on
 * CurrState. Only Old and Simple change the sprite after Awake; Inactive and Active keep the
 * sprite Awake chose.
 */
using UnityEngine;

public class ActionIconChangerOnInput : MonoBehaviour {

	private Explore_Movement PlayerInput;
	private tk2dSprite DisplaySprite;
	public string ControllerSprite;
	public string KeyboardSprite;
	private string[] AnimatedControlSprites;
	private string[] AnimatedKeyboardSprites;
	private int CurrPrit = 0;
	private float MaxTimeHolder;
	private float PerSpriteTime = 0.2f;
	public bool NoResizing;
	public bool LargerIcon;
	private float ScaleSizer = 1.05f;
	private float SpriteSizer = 0.1425f;
	public float LargerMult = 1f;

	public enum Staters {Old, Inactive, Active, Simple};
	public Staters CurrState;

	private float Tir;

	void Awake () {
		DisplaySprite = GetComponent<tk2dSprite> ();

		if (CurrState != Staters.Simple) {
			// Frame names are the base name plus a space and 1 to 4, so a KeyboardSprite of "Key"
			// yields "Key 1" through "Key 4".
			AnimatedControlSprites = new string[4];
			AnimatedKeyboardSprites = new string[4];
			for (int i = 0; i < AnimatedControlSprites.Length; i++) {
				AnimatedControlSprites [i] = ControllerSprite + " " + (i + 1);
				AnimatedKeyboardSprites [i] = KeyboardSprite + " " + (i + 1);
			}
			DisplaySprite.SetSprite (AnimatedKeyboardSprites [0]);
			if (!NoResizing) {
				ParentReSizerM ();
			}
		} else {
			DisplaySprite.SetSprite (KeyboardSprite);
		}

	}

	void ParentReSizerM(){
		// Detaching first makes localScale equal the world scale, and reattaching keeps that world
		// scale, so the icon ends up 1.05 in world space whatever the parent's scale.
		Transform HolderP = gameObject.transform.parent;
		gameObject.transform.parent = null;
		if (!LargerIcon) {
			gameObject.transform.localScale = new Vector3 (ScaleSizer, ScaleSizer, 1f);
			DisplaySprite.scale = new Vector3 (SpriteSizer, SpriteSizer, SpriteSizer);
		} else {
			// With LargerMult 2 the object scale becomes 2.1 and the sprite scale 0.285; the
			// fields themselves keep the multiplied values.
			ScaleSizer *= LargerMult;
			SpriteSizer *= LargerMult;
			gameObject.transform.localScale = new Vector3 (ScaleSizer, ScaleSizer, 1f);
			DisplaySprite.scale = new Vector3 (SpriteSizer, SpriteSizer, SpriteSizer);
		}
		gameObject.transform.parent = HolderP;
	}

	/// <summary>
	/// Each enable restarts the Old-state cycle at frame 0 with a full 0.2 s before the first
	/// advance.
	/// </summary>
	void OnEnable() {
		CurrPrit = 0;
		MaxTimeHolder = Time.time + PerSpriteTime;
	}

	void Update () {
		UberM ();
	}


	void UberM(){
		// The player is looked up by its clone name until found, and that frame does nothing else,
		// so state handling starts on the next frame.
		if (PlayerInput == null) {
			PlayerInput = GameObject.Find ("Main Character(Clone)").GetComponent<Explore_Movement> ();
		} else {
			switch (CurrState) {
			case Staters.Old:
				OldIconM ();
				break;
			case Staters.Inactive:
				break;
			case Staters.Active:
				break;
			case Staters.Simple:
				SimpleSpriteM ();
				break;
			}
		}
	}



	void SimpleSpriteM(){
		switch (PlayerInput.CurrentInput) {
		case Explore_Movement.InputType.MouseAndKey:
			if (DisplaySprite.CurrentSprite.name != KeyboardSprite) {
				DisplaySprite.SetSprite (KeyboardSprite);
			}
			break;
		case Explore_Movement.InputType.PcController:
			if (DisplaySprite.CurrentSprite.name != ControllerSprite) {
				DisplaySprite.SetSprite (ControllerSprite);
			}
			break;
		}
	}

	void InactiveIconM(){

	}



	void OldIconM(){
		Tir = Time.time;
		// When the 0.2 s slot expires the index wraps from 3 back to 0 or advances. The sprite is
		// then set on the later frames of that slot, and only when its name differs.
		if (Tir > MaxTimeHolder) {
			if (CurrPrit >= AnimatedControlSprites.Length - 1) {
				CurrPrit = 0;
			} else {
				CurrPrit++;
			}
			MaxTimeHolder = Tir + PerSpriteTime;
		} else {
			switch (PlayerInput.CurrentInput) {
			case Explore_Movement.InputType.MouseAndKey:
				if (DisplaySprite.CurrentSprite.name != AnimatedKeyboardSprites [CurrPrit]) {
					DisplaySprite.SetSprite (AnimatedKeyboardSprites [CurrPrit]);
				}
				break;
			case Explore_Movement.InputType.PcController:
				if (DisplaySprite.CurrentSprite.name != AnimatedControlSprites [CurrPrit]) {
					DisplaySprite.SetSprite (AnimatedControlSprites [CurrPrit]);
				}
				break;
			}
		}
	}


}
