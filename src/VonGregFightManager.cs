using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On "Baron Fight Manager": holds the Baron's knight of pieces (GrandGreg, carrying the
/// GrandGregFightScript that BossHealthPointsScript releases when a piece dies there) and the fight's
/// dialogs, which the localization builder reads. The knight waits switched off until Gregory is
/// beaten: the Baron once his MakeEnder has left him Tired, the ghost once his death has handed on
/// to this (KnightPieceDelgator, which then takes him away). Then the fight goes on into the knight
/// and the player is given back to fight it; the knight lets the player go when its last piece is
/// beaten.
/// </summary>
public class VonGregFightManager : MonoBehaviour
{
	public GameObject GrandGreg;
	public GameObject Gregory;
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Update()
	{
		if (!GrandGreg.activeSelf && (Gregory == null || Gregory.GetComponent<ZombGregFightScript>() && Gregory.GetComponent<ZombGregFightScript>().CurrGregState == ZombGregFightScript.ZombieGregStates.Tired))
		{
			GrandGreg.SetActive(true);
			Explore_Movement Explorer = Trackingtong.ExploreFiller(null);
			if (Explorer.Over_State == Explore_Movement.Player_States.Interacting || Explorer.Over_State == Explore_Movement.Player_States.Fighting)
			{
				Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			}
		}
	}
}
