using UnityEngine;

public class TransformLerperScr : MonoBehaviour {
	//what it does, gets a target gameobject, and makes itself slowly move towards it!
	public GameObject Target;
	public float Speed;
	public Targets ToTarget;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		switch(ToTarget)
		{
			case Targets.PlayerTarget:
			if(Target == null)
			{
				// Player targets are found lazily, so the object waits in place until a tagged
				// player exists.
				Target = GameObject.FindWithTag("Player");
			}
			else
			{
				LerpToM();
			}
			break;
			case Targets.OtherTarget:
			if(Target != null)
			{
				LerpToM();
			}
			break;
		}
	}
	void LerpToM()
	{
		// Speed is a fraction of the remaining distance per frame, not units per second: 0.1
		// closes 10% of the gap each frame, so the motion depends on frame rate.
		transform.position = Vector3.Lerp(transform.position, Target.transform.position, Speed);
	}
	public enum Targets
	{
		PlayerTarget,
		OtherTarget
	}
}
