/*
 * Grows the object's local scale toward FinalSizer with lerps scaled by frame time. It stops, by
 * moving to Done, once both y and z are within DetectOffset of their targets.
 */
using UnityEngine;

/// <summary>
/// Final glitch wall scr.
/// </summary>
public class FinalGlitchWallScr : MonoBehaviour
{
	public enum Staters
	{
		Growing,
		Done
	}
	public Staters CurrState;
	
	public Vector3 FinalSizer;
	
	public float WidthLerpSpeed;
	public float HeighLerpSpeed;
	public float DetectOffset;
	
	void Start()
	{
		CurrState=Staters.Growing;
	}

	void Update()
	{

		if(CurrState==Staters.Growing)
		{

			Vector3 LocalScaler=transform.localScale;

			// Only y and z are tested, not x. DetectOffset must be above zero: with 0 the two
			// strict comparisons on each axis cannot both hold.
			if(LocalScaler.y>(FinalSizer.y-DetectOffset) && 
				LocalScaler.y<(FinalSizer.y+DetectOffset) && 
				LocalScaler.z>(FinalSizer.z-DetectOffset) && 
				LocalScaler.z<(FinalSizer.z+DetectOffset))
			{
				CurrState=Staters.Done;
			}
			else
			{

				// x and z share WidthLerpSpeed and y uses HeighLerpSpeed. Each frame closes
				// speed*deltaTime of the remaining gap (clamped to 1), so the scale approaches the
				// target without overshooting.
				LocalScaler=new Vector3(Mathf.Lerp(LocalScaler.x, FinalSizer.x, 
					WidthLerpSpeed*Time.deltaTime), 
					Mathf.Lerp(LocalScaler.y, FinalSizer.y, HeighLerpSpeed*Time.deltaTime), 
					Mathf.Lerp(LocalScaler.z, FinalSizer.z, WidthLerpSpeed*Time.deltaTime));

				transform.localScale=LocalScaler;

			}

		}

	}

}
