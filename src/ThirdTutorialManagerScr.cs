using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tutorial fight: prepares, waits for the tutorial enemy to enter combat and for the player to
/// be fighting, then plays Dialogs[0] and ends, writing EnablingPref 0 so it does not run again.
/// </summary>
public class ThirdTutorialManagerScr : MonoBehaviour
{
    public enum Staters { Prepping, AwaitingCombat, AwaitingInCombat, IntroductionDialog }
    public Staters CurrState;
    public string EnablingPref;
    GameObject PlayerS;
    Explore_Movement Explorer;

    public GameObject TutorialEnemy;
    EnemyHealthPointsScript EnemScr;

    public GameObject DialogObjt;
    DialogScript Dialogger;

    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void Start()
    {
        // As in the other tutorial managers, only EnablingPref 1 lets the tutorial run.
        if (PlayerPrefs.GetInt(EnablingPref) != 1)
        {
            gameObject.SetActive(false);
        }
        else
        {
            EnemScr = TutorialEnemy.GetComponent<EnemyHealthPointsScript>();
            Dialogger = DialogObjt.GetComponent<DialogScript>();
            CurrState = Staters.Prepping;
        }
    }

    void Update()
    {
        UberM();
    }

    void UberM()
    {
        switch (CurrState)
        {
            case Staters.Prepping:
                PreppingM();
                break;
            case Staters.AwaitingCombat:
                AwaitingCombatM();
                break;
            case Staters.AwaitingInCombat:
                AwaitingInCombatM();
                break;
            case Staters.IntroductionDialog:
                IntroductionDialogM();
                break;
        }
    }

    void IntroductionDialogM()
    {
        if (Dialogger.enabled == false)
        {
            PlayerPrefs.SetInt(EnablingPref, 0);
            gameObject.SetActive(false);
        }
    }

    void AwaitingInCombatM()
    {
        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting)
        {
            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.IntroductionDialog;
        }
    }

    void AwaitingCombatM()
    {
        if (EnemScr.InCombat == true)
        {
            CurrState = Staters.AwaitingInCombat;
        }
    }

    void PreppingM()
    {
        if (Explorer == null)
        {
            if (PlayerS == null)
            {
                Trackingtong.PlayerFindingMethod2(ref PlayerS);
            }
            else
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        }
        else
        {
            CurrState = Staters.AwaitingCombat;
        }
    }
}
