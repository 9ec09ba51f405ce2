using UnityEngine;

/// <summary>
/// Mirrors this child to the facing side of the parent sprite and tilts it 45 degrees the other
/// way.
/// </summary>
public class MrShadowBackSighAnchorScr : MonoBehaviour {

	//===Mes===//
	private tk2dSprite MrSpritter;

	//Mes//
	void Start () {
		MrSpritter = GetComponentInParent<tk2dSprite>();
	}

	// Update is called once per frame
	void Update () {
		PosAndRottHandlerM();
	}


	//Pos and Rott Handler//
	/// <summary>
	/// Basically , mirror image , there are the offset ,flip and rotatio to mirot properly then looking on the opposite direction
	/// </summary>
	private void PosAndRottHandlerM() {
		//Mes//
		bool Status = MrSpritter.FlipX;
		Vector3 PositionHolder = transform.localPosition;

		if(Status == false) {
			// Only flips when x sits on the wrong side, so the mirror happens once per facing
			// change, not every frame.
			if(PositionHolder.x >= 0) {
				PositionHolder = new Vector3(-PositionHolder.x , PositionHolder.y , PositionHolder.z);
				transform.localRotation = Quaternion.Euler(0 , 0 , -45);
				transform.localPosition = PositionHolder;
			}
		}else if(Status == true) {
			if(PositionHolder.x < 0) {
				PositionHolder = new Vector3(-PositionHolder.x , PositionHolder.y , PositionHolder.z);
				transform.localRotation = Quaternion.Euler(0 , 0 , 45);
				transform.localPosition = PositionHolder;
			}
		}
	}
}
