/*
 * Moves a lance next to MrStitches and slides it along its local right axis. It passes through
 * three phases marked by two flags: approaching, carrying MrStitches after contact, and carried
 * after dropping him. When the lance passes a final x limit it deactivates. Values is read by
 * index: 0 and 1 are the x and y spawn offsets, 2 the hit radius, 3 the speed, 4 the drop x and 5
 * the despawn x, so it must hold at least six entries.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Final greg lance scr.
/// </summary>
public class FinalGregLanceScr : MonoBehaviour
{
	public GameObject MrStitches;
	public GameObject Trailert;

	bool Carried;
	bool Carrying;
	Vector3 CarryOffsetVect;

	public AudioClip HittingSound;

	public List <FloatsBuilder> Values=new List<FloatsBuilder>();
	
	//Constructing Tracking Function Class
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	// Use this for initialization
	void Start()
	{
		Trackingtong.ObjectCheckEnabler(Trailert);

		Vector3 MrStitchesPosit=MrStitches.transform.position;
		// The lance spawns at MrStitches' position plus offsets Values[0] and Values[1], and 0.01
		// further along z.
		transform.position=new Vector3(MrStitchesPosit.x+Values[0].ParamValue, 
			MrStitchesPosit.y+Values[1].ParamValue, MrStitchesPosit.z+0.01f);
	}

	// Update is called once per frame
	void Update()
	{

		// Translate defaults to local space, so the lance moves along its own right axis at
		// Values[3] units per second.
		transform.Translate(Vector3.right*Values[3].ParamValue*Time.deltaTime);

		if(!Carried)
		{
			if(!Carrying)
			{
				// Contact is a full 3D distance check against radius Values[2].
				if(Vector3.Distance(transform.position, MrStitches.transform.position)
				   <Values[2].ParamValue)
				{
					MrStitches.GetComponent<MrStitchesSackFigthScr>().PlayDamageSoundM();
					Trackingtong.PlayOneShotOnSecondary(HittingSound);
					Trackingtong.SpawnBigImpactVfxFab(MrStitches.transform.position-
						(Vector3.forward*0.01f));
					// The offset is stored at the moment of contact so MrStitches keeps the same
					// position relative to the lance while carried.
					CarryOffsetVect=MrStitches.transform.position-transform.position;
					Carrying=true;
					MrStitches.GetComponent<MrStitchesSackFigthScr>().PlayDamageSoundM();
				}
			}
			else
			{

				// The drop is decided by world x alone: x above Values[4] ends the carry, whatever
				// the other axes are.
				if(transform.position.x>Values[4].ParamValue)
				{

					Trackingtong.SpawnBigImpactVfxFab(MrStitches.transform.position-
						(Vector3.forward*0.01f));
					Trackingtong.PlayOneShotOnSecondary(HittingSound);
					MrStitches.GetComponent<MrStitchesSackFigthScr>()
						.PlayDamageDroppingSoundM();
					MrStitches.GetComponent<MrStitchesSackFigthScr>().MakePushEndM();
					Carrying=false;
					Carried=true;

				}
				else
				{
					// Each frame MrStitches is placed at the lance position plus the stored
					// offset.
					MrStitches.transform.position=transform.position+CarryOffsetVect;
				}

			}

		}
		else
		{
			// After the drop the lance keeps moving until its x passes Values[5].
			if(transform.position.x>Values[5].ParamValue)
			{
				gameObject.SetActive(false);
			}
		}

	}

}
