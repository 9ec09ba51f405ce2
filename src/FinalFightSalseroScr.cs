/*
 * Sequences two dancer objects. Start finds the player, caches both dancer scripts, activates the
 * side dancer and enters SideSalseroOn. Update then polls the current stage: when the side dancer
 * becomes inactive, the back dancer is activated, and when the back dancer's own state reaches
 * AtTop the sequence ends in Done. Starting and Done do nothing per frame.
 */
using UnityEngine;

public class FinalFightSalseroScr : MonoBehaviour
{
	public GameObject MrStitches;
	public GameObject SideSalsero;
	public FinalSideSalseroScr SideSalseroScr;
	public GameObject BackSalsero;
	public FinalBackSalseroScr BackSalseroScr;
	public GameObject PlayerS;
	public Explore_Movement Explorer;

	public enum Staters
	{
		Starting,
		SideSalseroOn,
		BackSalseroOn,
		Done
	}
	public Staters CurrState;
	
	//Constructing Tracking Function Class
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void Start()
	{
		CurrState=Staters.Starting;
		Trackingtong.PlayerFindingMethod2(ref PlayerS);
		Explorer=PlayerS.GetComponent<Explore_Movement>();
		SideSalseroScr=SideSalsero.GetComponent<FinalSideSalseroScr>();
		BackSalseroScr=BackSalsero.GetComponent<FinalBackSalseroScr>();
		SideSalsero.SetActive(true);
		// Set last so Update never sees SideSalseroOn before the side dancer has been activated.
		CurrState=Staters.SideSalseroOn;
	}
	
	void Update()
	{
		UberM();
	}
	
	void UberM()
	{
		switch(CurrState)
		{
			case Staters.Starting:
			{
				break;
			}
			case Staters.SideSalseroOn:
			{
				SideSalseroOnM();
				break;
			}
			case Staters.BackSalseroOn:
			{
				BackSalseroOnM();
				break;
			}
			case Staters.Done:
			{
				break;
			}
		}
	}

	void BackSalseroOnM()
	{
		// Reads the back dancer's state each frame; nothing here moves it on.
		if(BackSalseroScr.CurrState==FinalBackSalseroScr.Staters.AtTop)
		{
			CurrState=Staters.Done;
		}
	}

	void SideSalseroOnM()
	{
		// activeInHierarchy is also false when a parent is inactive, and either case starts the
		// back dancer.
		if(!SideSalsero.activeInHierarchy)
		{
			BackSalsero.SetActive(true);
			CurrState=Staters.BackSalseroOn;
		}
	}
}
