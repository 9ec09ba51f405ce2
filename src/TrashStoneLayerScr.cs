using UnityEngine;

public class TrashStoneLayerScr : MonoBehaviour {
	//what it does: infers the stone layer from the player, like the layer does the player [that stone already has its layer set by the player, with its gimmick script]
	private Explore_Movement Exper;
	public int TargetLayer;
	
	// Update is called once per frame
	void Update () {
		if(Exper == null)
		{
			// Throws if no object is tagged Player on this frame.
			Exper = GameObject.FindWithTag("Player").GetComponent<Explore_Movement>();
		}
		else
		{
			// The layer is only restored outside FacePlanting, leaving the layer set elsewhere
			// during that state.
			if(Exper.Over_State != Explore_Movement.Player_States.FacePlanting && gameObject.layer != TargetLayer)
			{
				gameObject.layer = TargetLayer;
			}
		}
	}
}
