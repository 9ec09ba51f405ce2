/*
 * Coordinates a group of kid objects. Start caches each one's FinalKidsMoverScr,
 * ActivateTheChildren activates them all and sets them Moving, and in Moving the manager checks
 * every frame whether all movers have reached Idle, then switches to Done.
 */
using UnityEngine;

/// <summary>
/// Final kids manager scr.
/// </summary>
public class FinalKidsManagerScr : MonoBehaviour
{
	public GameObject[] LittleOnes;
	FinalKidsMoverScr[] LittlerScrs;

	public enum Staters
	{
		Idle,
		Moving,
		Done
	}
	public Staters CurrState;

	// Use this for initialization
	void Start()
	{
		// LittlerScrs[i] belongs to LittleOnes[i]; every entry must carry a FinalKidsMoverScr.
		LittlerScrs=new FinalKidsMoverScr[LittleOnes.Length];
		for(int i=0; i<LittleOnes.Length; i++)
		{
			LittlerScrs[i]=LittleOnes[i].GetComponent<FinalKidsMoverScr>();
		}
	}

	// Update is called once per frame
	void Update()
	{
		switch(CurrState)
		{
			case Staters.Idle:
			{
				break;
			}
			case Staters.Moving:
			{
				bool True=true;
				// Any kid not yet Idle keeps the manager in Moving. With an empty array, Done
				// comes on the first Moving frame.
				for(int i=0; i<LittleOnes.Length; i++)
				{
					if(LittlerScrs[i].CurrState!=FinalKidsMoverScr.Staters.Idle)
					{
						True=false;
					}
				}
				if(True==true)
				{
					CurrState=Staters.Done;
				}
				break;
			}
			case Staters.Done:
			{
				break;
			}
		}
	}

	/// <summary>
	/// Depends on the cache built in Start, so it must not be called before Start has run.
	/// </summary>
	public void ActivateTheChildren()
	{
		for(int i=0; i<LittleOnes.Length; i++)
		{
			LittleOnes[i].SetActive(true);
			LittlerScrs[i].CurrState=FinalKidsMoverScr.Staters.Moving;
		}
		CurrState=Staters.Moving;
	}
}
