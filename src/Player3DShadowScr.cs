using UnityEngine;

/// <summary>
/// A floor shadow that keeps under Target: it takes Target's x and z and keeps its own height.
/// DialogPlatsManagerScr pairs one shadow with each active platform through Target.
/// </summary>
public class Player3DShadowScr : MonoBehaviour {

	public GameObject Target;

	void LateUpdate(){
		if(Target != null){transform.position = new Vector3(Target.transform.position.x, transform.position.y, Target.transform.position.z);}
	}
}
