/*
 * Starts a one-shot dialog whose content depends on how many of four saved preference keys read as
 * zero, then deactivates its own GameObject once the dialog component turns itself off. In
 * OnEnable mode the start is tried as the object is enabled. In OnObjectDisable mode Update polls
 * until CheckObjt is missing or inactive. Each frame first waits for the player and its
 * Explore_Movement, and only then runs the Idle or Active step. StartMeM fills and enables
 * Dialogger and moves to Active, and ActiveM takes Dialogger being disabled again as the end.
 */
using UnityEngine;

public class MementoDialogsFabScr : MonoBehaviour
{
    private GameObject PlayerS;    private Explore_Movement Explorer;
        public GameObject CheckObjt;
        public GameObject DialogObjt;        private DialogScript Dialogger;        
        public string HelmetPref;        public string RingPref;
        public string HiltPref;        public string AmuletPref;

        public DialogPrefChooserScript FirstDialog;
        public DialogPrefChooserScript SecondDialog;
        public DialogPrefChooserScript ThirdDialog;
        public DialogPrefChooserScript FourthDialog;

        public ACtivatingModes Mode;        public enum ACtivatingModes { OnObjectDisable, OnEnable}
        public Staters CurrState;        public enum Staters { Idle, Active, Done};  PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    
    
    
    void Awake()
    {
        // DialogObjt must carry a DialogScript. It is fetched here so it exists before OnEnable
        // uses it, since Unity calls Awake first.
        Dialogger = DialogObjt.GetComponent<DialogScript>();
        CurrState = Staters.Idle;
    }

    void OnEnable()
    {
        if (Mode == ACtivatingModes.OnEnable)
        {
            // Explorer is set right before StartMeM because StartMeM reads Explorer.GroundBelow.
            // In this mode IdleM starts nothing, so this call is the only attempt per enable.
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();
            StartMeM();
        }
    }

        void Update()
        {
            UberM();
        }

        void UberM()
        {
            if (Explorer == null)
            {
                if (PlayerS == null){
                    Trackingtong.PlayerFindingMethod2(ref PlayerS);
                }
                else
                {Explorer = PlayerS.GetComponent<Explore_Movement>();}}
            else
            {        switch (CurrState)
                {
                    case Staters.Idle:
                        IdleM();
                        break;
                    case Staters.Active:
                        ActiveM();
                        break;
                }}} 

        void ActiveM()
        {
            // Done has no case in UberM, and deactivating the object stops Update, so the dialog
            // runs once per enable.
            if (!Dialogger.enabled)//all is done!
            {
                CurrState = Staters.Done;
                gameObject.SetActive(false);
            }}

        void IdleM()
        {
            if (Mode == ACtivatingModes.OnObjectDisable)
            {
                // A null or destroyed CheckObjt counts the same as a disabled one.
                if (CheckObjt == null){ StartMeM();}
            else if (!CheckObjt.activeInHierarchy) { StartMeM(); }}}

        void StartMeM()
        {
            // In the air no dialog starts and the player is left as they are.
            if (Explorer.GroundBelow){
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                // The dialog object is moved to where the player stands before it is enabled.
                DialogObjt.transform.position = PlayerS.transform.position;

                // Counter ends between 0 and 4. Example: Helmet and Ring read 0 while Hilt and
                // Amulet read nonzero, so Counter is 2 and SecondDialog is used. At 0 no case
                // matches, so Dialogger keeps the Dialogs it already had but is still enabled.
                int Counter = 0;

                CheckPrefM(HelmetPref, ref Counter);
                CheckPrefM(RingPref, ref Counter);
                CheckPrefM(HiltPref, ref Counter);
                CheckPrefM(AmuletPref, ref Counter);

                switch (Counter)
                {
                    case 1:
                        Dialogger.Dialogs = FirstDialog.Dialogs;
                        break;
                    case 2:
                        Dialogger.Dialogs = SecondDialog.Dialogs;
                        break;
                    case 3:
                        Dialogger.Dialogs = ThirdDialog.Dialogs;
                        break;
                    case 4:
                        Dialogger.Dialogs = FourthDialog.Dialogs;                        break;
                }                
                Dialogger.enabled = true;
                CurrState = Staters.Active;            }}

        void CheckPrefM(string CheckPref, ref int Mint)
        {
            // PlayerPrefs.GetInt returns 0 for a key that was never saved, so missing keys are
            // counted too.
            if (PlayerPrefs.GetInt(CheckPref) == 0)
            {Mint = Mint +1;
            }}}
