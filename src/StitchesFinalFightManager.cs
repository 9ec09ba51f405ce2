using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The final fight with Mr Stitches (third sack phase) and the allies who join it. After the opening
/// talk (Dialogs[0]) the player fights him until his first grab holds the player; the knight's
/// pieces strike him, which frees the player, and the knight's lance carries him off and sets him
/// down; then the fight goes on. Once his health is down to Values[0] of its maximum the allies step
/// in one after the other, each through its own script: T-Bur, the Tims and the kids come in while the fist
/// sphere grows, recedes and bursts; the salsero's blow knocks him down. Then the puzzle man leaves
/// the crowd (PuzzleManLeft), talks (Dialogs[1]), goes for the player and, when he reaches him,
/// NextScene loads. The crowd overlays show outside the talks unless PotionsFromCrowdScr has taken
/// them over (OverWrittenCrowd); the puzzle crowd stays off once the puzzle man has left it.
/// </summary>
public class StitchesFinalFightManager : MonoBehaviour
{
	public enum Staters
	{
		Starting, OpeningTalk, Fighting, GregsHelping, GregsStriking, LanceCarrying, FightingOn, FriendsArriving, SphereBlasting,
		SalseroFinishing, PuzzleManComing, PuzzleManTalk, PuzzleManTaking, Ending
	}
	public Staters CurrState;

	public bool OverWrittenCrowd;
	public bool PuzzleManLeft;
	public CameraCrowdScr RegularCrowdScr;
	public CameraCrowdScr PuzzleCrowdScr;

	public GameObject MrStitches;
	public GameObject GregLance;
	public FinalGregPieceScr[] GregPieces;
	public GameObject TBur;
	public GameObject Tims;
	public FinalKidsManagerScr KidsManager;
	public FinalAttackSphereScr FistSphere;
	public FinalFightSalseroScr Salsero;
	public FinalStitchPuzzleManScr PuzzleMan;
	public GameObject DialogObjt;
	public string NextScene;

	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	/// <summary>
	/// Values: 0 share of Mr Stitches' maximum health at which the allies step in.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	DialogScript Dialogger;
	MrStitchesSackFigthScr MrFightScr;
	BossHealthPointsScript MrHealth;
	GameObject PlayerS;
	Explore_Movement Explorer;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Start()
	{
		Dialogger = DialogObjt.GetComponent<DialogScript>();
		MrFightScr = MrStitches.GetComponent<MrStitchesSackFigthScr>();
		MrHealth = MrStitches.GetComponent<BossHealthPointsScript>();
		CurrState = Staters.Starting;
	}

	void Update()
	{
		if (Explorer == null)
		{
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
			if (PlayerS != null)
			{
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			return;
		}
		CrowdM();
		switch (CurrState)
		{
			case Staters.Starting:
				MakeTalkM(0, Staters.OpeningTalk);
				break;
			case Staters.OpeningTalk:
				if (!Dialogger.enabled)
				{
					MrFightScr.CurrState = MrStitchesSackFigthScr.Staters.Retreating;
					Explorer.Over_State = Explore_Movement.Player_States.Exploring;
					CurrState = Staters.Fighting;
				}
				break;
			case Staters.Fighting:
				// His first grab holds the hidden player for good (FirstFightGrab).
				if (MrFightScr.FirstFightGrab)
				{
					for (int i = 0; i < GregPieces.Length; i++)
					{
						GregPieces[i].MakeAttackPreppingM(MrStitches);
					}
					CurrState = Staters.GregsHelping;
				}
				break;
			case Staters.GregsHelping:
				if (AllPiecesAreM(FinalGregPieceScr.Staters.AttackHolding))
				{
					for (int i = 0; i < GregPieces.Length; i++)
					{
						GregPieces[i].MakeAttackingM();
					}
					CurrState = Staters.GregsStriking;
				}
				break;
			case Staters.GregsStriking:
				// The pieces' strike shows the player again and leaves him BeingPushed, which the lance ends.
				if (AllPiecesAreM(FinalGregPieceScr.Staters.Idle))
				{
					GregLance.SetActive(true);
					CurrState = Staters.LanceCarrying;
				}
				break;
			case Staters.LanceCarrying:
				// The lance turns itself off once it has carried him across; he stands up to Idle.
				if (!GregLance.activeInHierarchy && MrFightScr.CurrState == MrStitchesSackFigthScr.Staters.Idle)
				{
					MrFightScr.CurrState = MrStitchesSackFigthScr.Staters.Retreating;
					Explorer.Over_State = Explore_Movement.Player_States.Exploring;
					Trackingtong.MakeFollowPlayer();
					CurrState = Staters.FightingOn;
				}
				break;
			case Staters.FightingOn:
				if (MrHealth.CurrentHp <= MrHealth.MaxHp * Values[0].ParamValue)
				{
					TBur.SetActive(true);
					Tims.SetActive(true);
					KidsManager.ActivateTheChildren();
					FistSphere.gameObject.SetActive(true);
					CurrState = Staters.FriendsArriving;
				}
				break;
			case Staters.FriendsArriving:
				if (KidsManager.CurrState == FinalKidsManagerScr.Staters.Done
					&& TBur.GetComponent<FinalTBurScr>().CurrState == FinalTBurScr.Staters.AtPos
					&& FistSphere.CurrState == FinalAttackSphereScr.Staters.MaxedOut)
				{
					FistSphere.MakeRecedeM();
					CurrState = Staters.SphereBlasting;
				}
				break;
			case Staters.SphereBlasting:
				if (FistSphere.CurrState == FinalAttackSphereScr.Staters.Done)
				{
					Salsero.gameObject.SetActive(true);
					CurrState = Staters.SalseroFinishing;
				}
				break;
			case Staters.SalseroFinishing:
				if (Salsero.CurrState == FinalFightSalseroScr.Staters.Done)
				{
					PuzzleManLeft = true;
					PuzzleMan.gameObject.SetActive(true);
					CurrState = Staters.PuzzleManComing;
				}
				break;
			case Staters.PuzzleManComing:
				if (PuzzleMan.CurrState == FinalStitchPuzzleManScr.Staters.AngryIdling)
				{
					MakeTalkM(1, Staters.PuzzleManTalk);
				}
				break;
			case Staters.PuzzleManTalk:
				if (!Dialogger.enabled)
				{
					PuzzleMan.MakeAttackM();
					CurrState = Staters.PuzzleManTaking;
				}
				break;
			case Staters.PuzzleManTaking:
				if (PuzzleMan.CurrState == FinalStitchPuzzleManScr.Staters.AtPlayer)
				{
					Trackingtong.CheckIfCanLoadM(NextScene);
					CurrState = Staters.Ending;
				}
				break;
			case Staters.Ending:
				break;
		}
	}

	void MakeTalkM(int DialogIndex, Staters NextState)
	{
		DialogObjt.transform.position = PlayerS.transform.position;
		Dialogger.Dialogs = Dialogs[DialogIndex].Dialogs;
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		Dialogger.enabled = true;
		CurrState = NextState;
	}

	bool AllPiecesAreM(FinalGregPieceScr.Staters State)
	{
		for (int i = 0; i < GregPieces.Length; i++)
		{
			if (GregPieces[i].CurrState != State)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// While PotionsFromCrowdScr holds the crowd it handles the overlays itself.
	/// </summary>
	void CrowdM()
	{
		if (OverWrittenCrowd)
		{
			return;
		}
		bool Show = CurrState != Staters.Starting && CurrState != Staters.OpeningTalk
			&& CurrState != Staters.PuzzleManTalk && CurrState != Staters.Ending;
		if (RegularCrowdScr.enabled != Show)
		{
			RegularCrowdScr.enabled = Show;
		}
		bool ShowPuzzle = Show && !PuzzleManLeft;
		if (PuzzleCrowdScr.enabled != ShowPuzzle)
		{
			PuzzleCrowdScr.enabled = ShowPuzzle;
		}
	}
}
