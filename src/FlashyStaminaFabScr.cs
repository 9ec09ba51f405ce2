/*
 * Makes a set of child piece objects fly to a point next to the on-screen stamina bar, and tracks
 * when every piece has finished. On enable it finds the player and the object tagged "Stamina Bar"
 * and takes the target as the bar position plus StaminaBarOffset. It records which way the player
 * faces and passes the target and shared settings to each piece before activating it. While
 * Active, each Update checks whether any piece is still active; when none is, the state becomes
 * Inactive and later updates do nothing. If the facing direction flips, the target is recomputed
 * and sent to pieces still in flight.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlashyStaminaFabScr : MonoBehaviour{

 private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
 
/*Control Variables*/

 public Vector2 StaminaBarOffset;
 /// <summary>
 /// Point the pieces fly to; z sits 0.01 past the bar's z.
 /// </summary>
 private Vector3 TargetGamePos;

 private GameObject TargetBar;
 
/*Game effects ingame*/
 
 public List<FloatsBuilder> Values = new List<FloatsBuilder>();

 public GameObject[] Pieces;

 private Explore_Movement Explorer;
 
 public Vector3 MinScale;
 public Vector3 MaxScale;

 public Color[] PiecesColor; 
 
 /// <summary>
 /// False means the target must be recomputed and sent out on the next active frame. It is cleared
 /// on enable and on each facing flip.
 /// </summary>
 public bool SettedCoordinate;

 public PlayerLookDirs LookDirs;
 public enum  PlayerLookDirs{
  LookingLeft,
  LookingRight
 }
 
 
 public Staters CurrState;
 public enum  Staters{
  Active,
  Inactive,
  InPool
 }

 
 void OnEnable () {
  SettedCoordinate = false;
  // The lookups run only on the first enable, so later enables of a pooled object reuse the cached
  // bar and Explorer.
  if (TargetBar == null){
   Explorer = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
   TargetBar = GameObject.FindWithTag("Stamina Bar");
  }
  TargetGamePos = new Vector3(TargetBar.transform.position.x + StaminaBarOffset.x, TargetBar.transform.position.y + StaminaBarOffset.y, TargetBar.transform.position.z+0.01f);
  if(Explorer.left || Explorer.EnemyLeft ){LookDirs = PlayerLookDirs.LookingLeft;}else{LookDirs = PlayerLookDirs.LookingRight;}
  ActivatePiecesScr();
  CurrState = Staters.Active;
  // Values[9] sets the light intensity, so Values needs at least ten entries.
  GetComponent<Light>().intensity = Values[9].ParamValue;
 }
 void Update () {
  UberM();
 }

 void UberM(){switch (CurrState){case Staters.Active:ActiveM();break;case Staters.Inactive:break;}}
 private void ActiveM(){
  bool Deact = true;
  // A single active piece is enough to keep the group Active.
  for (int a = 0; a < Pieces.Length; a++) {if (Pieces[a].activeInHierarchy == true) {Deact = false;break;}}
  if (Deact == true) {CurrState = Staters.Inactive;}
  else {
   SideSwitchingDetectM();
   PiecesPosSetterM();
  }
 }
 
 void SideSwitchingDetectM () {
  switch (LookDirs){case PlayerLookDirs.LookingLeft:if (Explorer.right || Explorer.EnemyRight){SettedCoordinate = false;LookDirs = PlayerLookDirs.LookingRight;}break;
    case PlayerLookDirs.LookingRight:if (Explorer.left || Explorer.EnemyLeft){SettedCoordinate = false;LookDirs = PlayerLookDirs.LookingLeft;}break;}
 }
 
 void PiecesPosSetterM(){
  if (SettedCoordinate == false) {
   TargetGamePos = new Vector3(TargetBar.transform.position.x + StaminaBarOffset.x, TargetBar.transform.position.y + StaminaBarOffset.y, TargetBar.transform.position.z+0.01f);
   FlashyStaminaFabPieceScr PiecesScr = new FlashyStaminaFabPieceScr();
   for (int a = 0; a < Pieces.Length; a++) {
    PiecesScr = Pieces[a].GetComponent<FlashyStaminaFabPieceScr>();
    // Only pieces still flying get the new end point.
    if (PiecesScr.CurrState == FlashyStaminaFabPieceScr.Staters.GoingToTarget) {
     PiecesScr.EndPos = TargetGamePos;
    }
   }
   SettedCoordinate = true;
  }
 }
 
 void ActivatePiecesScr(){
  FlashyStaminaFabPieceScr PiecesScr = new FlashyStaminaFabPieceScr();
  for (int a = 0; a < Pieces.Length; a++) {
   PiecesScr = Pieces[a].GetComponent<FlashyStaminaFabPieceScr>();
   PiecesScr.TargetPos = TargetGamePos;
   // Settings are copied once per piece and the target on every enable. Each piece holds this same
   // Values list object, not a copy.
   if (PiecesScr.Initialized == false) {
    PiecesScr.Values = Values;
    PiecesScr.MinScale = MinScale;
    PiecesScr.MaxScale = MaxScale;
    PiecesScr.Initialized = true;
   }
   Pieces[a].SetActive(true);
  }
 }
 
}
