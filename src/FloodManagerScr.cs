/*
 * Runs a cutscene in which a keg bursts and beer floods the screen, then saves progress and loads
 * the next scene. When the StartPref preference becomes 1, the state moves from StandingBy to
 * AwaitingPlayer. It becomes Active when the player enters the trigger and dialog starts, and
 * Flooding once the dialog component disables itself. It becomes Done when the beer top reaches
 * the screen top, and Done then fades in a filter and requests NextScene. Update does nothing
 * until the player and its Explore_Movement are found. Most tuning is read by index from
 * FloatVals, so the list must cover every index used.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FloodManagerScr : MonoBehaviour {
 public string StartPref;
/*Personagens dialogantes*/
 /*Gates section*/
 public TriggerGatesScript CellarGate;
 public float GateRisingTime; 
 
 /*Character Follower Points*/
 public GameObject ConvAnchor; 
 
 /*Interlocutors section*/
  /*Tim section*/
  public GameObject TheTims;
  private tk2dSprite TimsSpritter;
  private tk2dSpriteAnimator TimsAmminator;
  public float TimMovingVal;
  private string Talker;
  
 /*Outros elementos narrativos*/
 public GameObject TheKeg; 
 private tk2dSprite KegSpritter;
 public GameObject TheHose;
 public int HoseFallNumb;
 public AnimationCurve KegShakeCurv;
 
 public AudioClip[] HoseSounds;
 
 /*Outdoors changings*/
 public GameObject TheBeer;
 int DialogCount;
 public Texture2D[] SurfaceSprits;
 public Texture2D ActSurface;
 public Texture2D BeerTile;
 
 /*Player disabling*/
 public GameObject[] Disabers;
 
 private bool StartedVib;

 public Vector3 TossVect;

 public Texture2D Filter;
 public string NextScene;
 
 
 /*Efeitos sonoros*/
 public AudioSource ShakeSource;
 public AudioClip ShakeSound;
 
 public AudioSource ExploSource;
 public AudioClip ExploSound;
 
 public AudioSource GushSource;
 public AudioClip GushSound;
 
 public AreaRelativeSfxVolScr BarMusic;
 
 public FloodStates CurrState;
 public enum FloodStates
 {
  Starting,
  StandingBy,
  AwaitingPlayer,
  Active,
  Flooding,
  Done
 }

/*Scene related Elements*/
 
 public List<FloatsBuilder> FloatVals = new List<FloatsBuilder>();
 
 private GameObject PlayerS;
 private Explore_Movement Explorer;
 private DialogScript Dialogger;

 private Matrix4x4 Matrixt;
 private Color GuiColorer = Color.white;
 
 private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

 void OnTriggerEnter (Collider Detektor) {
  if (CurrState == FloodStates.AwaitingPlayer && Detektor.gameObject == PlayerS) {
   Explorer.Over_State = Explore_Movement.Player_States.Interacting;
   GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>().OtherToFollow = ConvAnchor;
   GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingOther;
   Dialogger.enabled = true;
   CurrState = FloodStates.Active;
  }
 }
 void Start () {
  GuiColorer.a = 0;
  // Any other stored value leaves the state set in the inspector.
  if (PlayerPrefs.GetInt (StartPref) == 0) {CurrState = FloodStates.StandingBy;}
  Dialogger = GetComponent<DialogScript>();
  DialogCount = 0;
  TimsSpritter = TheTims.GetComponent<tk2dSprite>();
  TimsAmminator = TheTims.GetComponent<tk2dSpriteAnimator>();
  KegSpritter = TheKeg.GetComponent<tk2dSprite>();
  // FloatVals[2] is the beer's top edge in GUI space; starting at Screen.height + 80 places it
  // below the bottom edge.
  FloatVals[2].ParamValue = Screen.height + 80;
  // Keg rest position. The x is shifted by FloatVals[24], and KegShakeShake2M subtracts it back,
  // so the keg sits at its scene x during dialog and at the shifted x once flooding.
  FloatVals[15].ParamValue = TheKeg.transform.position.x + FloatVals[24].ParamValue;
  FloatVals[16].ParamValue = TheKeg.transform.position.y;
  StartCoroutine (BeerSurfSwitch());
 }
 void Update () {UberM();}
 void OnGUI () {Matrixt = Trackingtong.ScreenMatrixAdjuster (Matrixt);GUI.depth = Mathf.RoundToInt (FloatVals[0].ParamValue);
  switch (CurrState) {
   case FloodStates.Flooding:
    // The beer body is screen-wide and 120 taller than the screen, with its top at FloatVals[2].
    // FloatVals[10] surface tiles follow, tile a at x = FloatVals[1] + FloatVals[5] + a *
    // FloatVals[6]; spacing 64 with zero offsets places them at 0, 64, 128.
    GUI.DrawTexture (new Rect (FloatVals[1].ParamValue, FloatVals[2].ParamValue , Screen.width , Screen.height+120), BeerTile);
    for (int a = 0; a < FloatVals[10].ParamValue; a++) {
     GUI.DrawTexture (new Rect (FloatVals[1].ParamValue+FloatVals[5].ParamValue+(FloatVals[6].ParamValue * a), FloatVals[2].ParamValue+FloatVals[7].ParamValue, FloatVals[8].ParamValue, FloatVals[9].ParamValue), ActSurface);
    }
    break;
   case FloodStates.Done:
    GUI.color = new Color (255,255,255,1);
    GUI.DrawTexture (new Rect (FloatVals[1].ParamValue, FloatVals[2].ParamValue , Screen.width , Screen.height+120), BeerTile);
    for (int a = 0; a < FloatVals[10].ParamValue; a++) {
    GUI.DrawTexture (new Rect (FloatVals[1].ParamValue+FloatVals[5].ParamValue+(FloatVals[6].ParamValue * a), FloatVals[2].ParamValue+FloatVals[7].ParamValue, FloatVals[8].ParamValue, FloatVals[9].ParamValue), ActSurface);
    }
    // The filter is drawn last, over the beer, with GuiColorer's rising alpha.
    GUI.color = GuiColorer;
    GUI.DrawTexture (new Rect (0, 0 , Screen.width , Screen.height), Filter);
    break;
  }
 }
 
 void UberM () {
  // Each frame advances at most one lookup. The first frame finds the player, the next gets its
  // Explore_Movement, and only after that does the state machine run.
  if (PlayerS == null) {PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);}
  else {
   if (Explorer == null) {
    Explorer = PlayerS.GetComponent<Explore_Movement>();
   }
   else{
    switch (CurrState) {
     case FloodStates.StandingBy:
      StandByM();
      break;
     case FloodStates.AwaitingPlayer:
      AwaitingM();
      break;
     case FloodStates.Active:
      ActiveM();KegShakeShake2M();
      break;
     case FloodStates.Flooding:
      FloodingM();KegShakeShakeM();
      break;
     case FloodStates.Done:
      DoneM();
      break;
    }
   }
  }
 }
 
 void DoneM () {RiseTheBeer2M();
  // Alpha grows by FloatVals[14] per frame, so 0.02 reaches 1 after 50 frames and then the save
  // and load block runs.
  if (GuiColorer.a < 1) {GuiColorer.a += FloatVals[14].ParamValue;}
  else{PlayerS.transform.parent = transform;PlayerTempprefSaver.PrefSaver();
  PlayerPrefs.SetInt("ForestScene4SlingGate",1);
  PlayerPrefs.SetInt("ForestScene4ShieldGate",1);
  PlayerPrefs.SetInt("FloodedForestTree",1);
  PlayerPrefs.SetInt("TakenByGhost",1);
   PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
   // A false result disables this component so the block stops. While the result is true, the
   // block repeats every frame.
   if (Trackingtong.CheckIfCanLoadM(NextScene, LaggedSceneLoaderScr.FiltertModes.Black) == false) {
    enabled = false;
   }
  }
 }

 void FloodingM () {RiseTheBeerM();
  if (StartedVib == false) {
   StartedVib = true;
  }
  Trackingtong.ShakeTheCamM2();TossingM();
 }
 void TossingM () {
  // Player and Tims drift by TossVect times FloatVals[13] per second, scaled by deltaTime.
  PlayerS.GetComponent<Rigidbody>().transform.Translate(TossVect*FloatVals[13].ParamValue*Time.deltaTime);
  TheTims.transform.Translate(TossVect*FloatVals[13].ParamValue*Time.deltaTime);
  GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>().CurrState = MusicBoxScript.BoxesState.Fading;
 }
 /// <summary>
 /// Shakes the camera, then restarts itself after Timer seconds, looping while coroutines on this
 /// object run.
 /// </summary>
 System.Collections.IEnumerator FloodShakeIE (float Timer) {
  Trackingtong.ShakeTheCamM();
  yield return new WaitForSeconds (Timer);
  StartCoroutine (FloodShakeIE(Timer));
 }
 /// <summary>
 /// Each cycle stores the start (FloatVals[20]) and end (FloatVals[21]) of a shake window that the
 /// keg shake methods interpolate over. It then restarts as the window ends, so the shakes run back
 /// to back.
 /// </summary>
 System.Collections.IEnumerator KegShakeM (float Timer) {
  FloatVals[20].ParamValue = Time.time;
  FloatVals[21].ParamValue = FloatVals[20].ParamValue + Timer;
  yield return new WaitForSeconds (Timer);
  StartCoroutine (KegShakeM(Timer));
 }

 void ActiveM () {
  if (Dialogger.enabled) {
   if (Dialogger.CurrentDialog < Dialogger.Dialogs.Count) {
    // The Tims play the idle animation for the current speaker. A change from Tim to Timbolt also
    // shifts them left by TimMovingVal.
    if (Dialogger.Dialogs[Dialogger.CurrentDialog].Name == "Timbolt" && Dialogger.CurrentDialog <= (Dialogger.Dialogs.Count)){
     Trackingtong.MakeAnimPlay(TimsAmminator ,"Tim Timbolt Idle");
     if (Talker == "Tim") {TheTims.transform.position = new Vector3(TheTims.transform.position.x-TimMovingVal, TheTims.transform.position.y , TheTims.transform.position.z);
     Talker = "Timbolt";}
     }
    else if (Dialogger.Dialogs[Dialogger.CurrentDialog].Name == "Tim" && Dialogger.CurrentDialog <= (Dialogger.Dialogs.Count)){
     Trackingtong.MakeAnimPlay(TimsAmminator ,"Tim Tim Idle");Talker = "Tim";}
    // When dialog reaches HoseFallNumb, the hose drops, music mutes and the keg starts shaking.
    // Hose gravity being off is the run-once guard.
    if (Dialogger.CurrentDialog >= (HoseFallNumb) && TheHose.GetComponent<Rigidbody>().useGravity == false) {
     Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
     BarMusic.TyperOf = AreaRelativeSfxVolScr.Typers.MusicMaker;
     StartCoroutine(KegShakeM(FloatVals[19].ParamValue));Trackingtong.PlayLoopedOnSpecific (ShakeSource, ShakeSound);
     TheHose.GetComponent<Rigidbody>().useGravity = true;
    }
   }
  }
  else{
   // Dialog is over. The player is held in Other, then the burst runs: keg animation, gush sound,
   // beer shown, Disabers hidden, camera Y range widened to 0..50, then Flooding.
   if (Explorer.Over_State != Explore_Movement.Player_States.Other) {
    Explorer.Over_State = Explore_Movement.Player_States.Other;
   }
   if (!TheKeg.GetComponent<tk2dSpriteAnimator>().IsPlaying("Broken Keg")) {
    TheKeg.GetComponent<tk2dSpriteAnimator>().Play("Broken Keg");
    Trackingtong.PlayOneShotOnSecondary(ExploSound);
    TheBeer.SetActive (true);
    Trackingtong.PlayLoopedOnSpecific (GushSource, GushSound);
    foreach (GameObject Dison in Disabers) {
     Dison.SetActive(false);
    }
    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>().MinY = 0;
    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>().MaxY = 50;
    CurrState = FloodStates.Flooding;
   }
  }
 }
 void AwaitingM () {
  MovingTimsM();
 }
 
 void MovingTimsM () {
  // The Tims walk left at FloatVals[23] per second until x is at or below FloatVals[22].
  if (TheTims.transform.position.x > FloatVals[22].ParamValue) {
   TheTims.transform.Translate(Vector3.left*FloatVals[23].ParamValue*Time.deltaTime);
  }
 }
 
 void StandByM () {
  // Polled every frame. When another writer sets StartPref to 1, the gate hides and the Tims
  // appear.
  if (PlayerPrefs.GetInt (StartPref) == 1) {
   CellarGate.gameObject.SetActive (false);
   CurrState = FloodStates.AwaitingPlayer;
   TheTims.SetActive (true);
  }
 }
 
 /// <summary>
 /// Sets CellarGate rising for GateRisingTime seconds, then stops it.
 /// </summary>
 System.Collections.IEnumerator GateRiser () {
  CellarGate.Rising = true;
  yield return new WaitForSeconds (GateRisingTime);
  CellarGate.Rising = false;
 }
 
 /// <summary>
 /// Cycles the surface through SurfaceSprits 0 to 3, FloatVals[11] seconds each, then restarts, so
 /// at least four textures are needed. Started in Start, it runs in every state.
 /// </summary>
 System.Collections.IEnumerator BeerSurfSwitch () {
  ActSurface = SurfaceSprits[0];
  yield return new WaitForSeconds (FloatVals[11].ParamValue);
  ActSurface = SurfaceSprits[1];
  yield return new WaitForSeconds (FloatVals[11].ParamValue);
  ActSurface = SurfaceSprits[2];
  yield return new WaitForSeconds (FloatVals[11].ParamValue);
  ActSurface = SurfaceSprits[3];
  yield return new WaitForSeconds (FloatVals[11].ParamValue);
  
  StartCoroutine (BeerSurfSwitch());
 }
 
 void RiseTheBeerM() {
  // The top moves up FloatVals[12] per frame. From 800 at 5 per frame, it reaches -10 after 162
  // frames and the state becomes Done.
  if (FloatVals[2].ParamValue > -10) {
   FloatVals[2].ParamValue -= FloatVals[12].ParamValue;
  }
  else {
   CurrState = FloodStates.Done;
  }
 }
 void RiseTheBeer2M() {
  // In Done the top keeps rising without limit, and FloatVals[4] grows by the same step.
  FloatVals[4].ParamValue += FloatVals[12].ParamValue;
  FloatVals[2].ParamValue -= FloatVals[12].ParamValue;
 }
 
 void KegShakeShakeM () {
  // Inside the window the keg is offset by FloatVals[17] and FloatVals[18] times the curve at the
  // window's 0..1 progress; outside it rests. Its z stays 0.2 below the player's.
  if (Time.time <= FloatVals[21].ParamValue) {
   TheKeg.transform.position = new Vector3(FloatVals[15].ParamValue + FloatVals[17].ParamValue * KegShakeCurv.Evaluate(Mathf.InverseLerp (FloatVals[20].ParamValue, FloatVals[21].ParamValue, Time.time)), FloatVals[16].ParamValue + FloatVals[18].ParamValue * KegShakeCurv.Evaluate(Mathf.InverseLerp (FloatVals[20].ParamValue, FloatVals[21].ParamValue, Time.time)), PlayerS.transform.position.z-0.2f);
  }else {
   TheKeg.transform.position = new Vector3(FloatVals[15].ParamValue, FloatVals[16].ParamValue, PlayerS.transform.position.z-0.2f);
  }
 }
 void KegShakeShake2M () {
  if (Time.time <= FloatVals[21].ParamValue) {
   TheKeg.transform.position = new Vector3(FloatVals[15].ParamValue + (FloatVals[17].ParamValue * KegShakeCurv.Evaluate(Mathf.InverseLerp (FloatVals[20].ParamValue, FloatVals[21].ParamValue, Time.time))-FloatVals[24].ParamValue), FloatVals[16].ParamValue + FloatVals[18].ParamValue * KegShakeCurv.Evaluate(Mathf.InverseLerp (FloatVals[20].ParamValue, FloatVals[21].ParamValue, Time.time)), PlayerS.transform.position.z-0.2f);
  }else {
   TheKeg.transform.position = new Vector3(FloatVals[15].ParamValue-FloatVals[24].ParamValue, FloatVals[16].ParamValue, PlayerS.transform.position.z-0.2f);
  }
 }
}
