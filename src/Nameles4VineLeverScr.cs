/*
 * Handles a one-use lever: when the player interacts inside its trigger, it records the use in
 * PlayerPrefs and sets the linked vine to Downing. Trigger callbacks keep PlayerHere current, and
 * Update drives the action icon and the interaction. Once used, whether now or on an earlier
 * visit, the lever shows the used sprite and its collider and this component are disabled.
 */
using UnityEngine;

public class Nameles4VineLeverScr : MonoBehaviour {
    GameObject PlayerS;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    Explore_Movement Explorer;
    public PrefsBuilderScript UsedPref;
    public Nameless4VineScr VineScr;
    bool PlayerHere;
    public GameObject UseIcon;
    tk2dSprite Spritter;
    public string IdleSprite;
    public string UsedSprite;
    public AudioClip UseSound;
    public enum Staters {
        Idle, Inactive
    }
    public Staters CurrState;

    private void OnTriggerEnter(Collider Detektor) {
        if (Detektor.gameObject.tag == "Player") {
            PlayerHere = true;
        }
    }

    private void OnTriggerStay(Collider Detektor) {
        // Stay re-asserts presence on every physics step, so a missed enter event is recovered.
        if (Detektor.gameObject.tag == "Player") {
            PlayerHere = true;
        }
    }

    private void OnTriggerExit(Collider Detektor) {
        if (Detektor.gameObject.tag == "Player") {
            PlayerHere = false;
        }
    }

    private void Start() {
        Spritter = GetComponent<tk2dSprite>();
        // The pref already holds the used value, so the used state is restored without touching
        // the vine.
        if (PlayerPrefs.GetInt(UsedPref.PrefName) == UsedPref.PrefValue) {
            Spritter.SetSprite(UsedSprite);
            Trackingtong.ActionIconEnabler(UseIcon, false);
            this.GetComponent<Collider>().enabled = false;
            CurrState = Staters.Inactive;
            this.enabled = false;
        } else {
            Spritter.SetSprite(IdleSprite);
            Trackingtong.ActionIconEnabler(UseIcon, false);
            CurrState = Staters.Idle;
        }
        
    }

    private void Update() {
        Trackingtong.ActionIconEnabler(UseIcon, PlayerHere);
        // Interaction is checked only when the helper returns true; PlayerS and Explorer are
        // passed by ref so they persist across frames.
        if (Trackingtong.PlayerAndExploreFillerM(ref PlayerS, ref Explorer)) {
            if (PlayerHere && Trackingtong.CheckIfCanInteract(Explorer)) {
                PlayerPrefs.SetInt(UsedPref.PrefName, UsedPref.PrefValue);
                VineScr.CurrState = Nameless4VineScr.Staters.Downing;
                Trackingtong.PlayOneShotOnSecondary(UseSound);

                Spritter.SetSprite(UsedSprite);
                Trackingtong.ActionIconEnabler(UseIcon, false);
                this.GetComponent<Collider>().enabled = false;
                CurrState = Staters.Inactive;
                // Cleared by hand because the disabled collider will send no exit event.
                PlayerHere = false;
                this.enabled = false;
            }
        }
    }
}
