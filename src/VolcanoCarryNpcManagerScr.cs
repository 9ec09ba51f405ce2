/*
 * Attaches a carrying object to the helper only when a stored PlayerPrefs int matches the
 * configured value. Otherwise the component disables itself in Awake. When enabled, it waits each
 * frame for the helper manager to exist, then activates the object and hands it to MakeHandyCarry
 * once; it stays idle after that.
 */
using UnityEngine;

//---SCRIPT DOES: Manages the carrying NPC that's carrying you at a particular level (sorter of)

public class VolcanoCarryNpcManagerScr : MonoBehaviour {

    private GameObject PlayerS;
    public PrefsBuilderScript ActiveCarryPref;

    public GameObject CarryingObjt;
    public enum Staters { Booting, Setting, Active}
    public Staters CurrState;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private void Awake() {
        CurrState = Staters.Booting;
        // The carrying object starts hidden either way. Only a matching pref moves the state on to
        // Setting.
        if (PlayerPrefs.GetInt(ActiveCarryPref.PrefName) == ActiveCarryPref.PrefValue) {
            CarryingObjt.SetActive(false);
            CurrState = Staters.Setting;
        } else {
            CarryingObjt.SetActive(false);
            this.enabled = false;
        }
    }
    void Update() {
        UberM();
    }
    void UberM() {
        switch (CurrState) {
            case Staters.Setting:
            SettingM();
            break;
        }
    }
    void SettingM() {
        if (Trackingtong.FindHandyManager() != null) {
            SetItM();
        }
    }

    /// <summary>
    /// Public, so it can also be called directly. It finds the player if needed, shows the object
    /// and sets Active so Update stops calling it.
    /// </summary>
    public void SetItM() {
        if (PlayerS == null) {
            PlayerS = Trackingtong.PlayerFindingMethod3();
        }
        
        CarryingObjt.SetActive(true);
        Trackingtong.MakeHandyCarry(CarryingObjt);
        CurrState = Staters.Active;
    }
}
