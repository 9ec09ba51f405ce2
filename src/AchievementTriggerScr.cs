using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One-shot trigger that unlocks an achievement. The trigger needs a collider so Unity delivers
/// OnTriggerStay to it.
/// </summary>
public class AchievementTriggerScr : MonoBehaviour {
    public int AchievementNumber;
    /// <summary>
    /// Every listed requirement must pass. An empty array places no extra condition on the unlock.
    /// </summary>
    public AdditReqs[] Requirements;

    public List<PrefsBuilderScript> Prefs = new List<PrefsBuilderScript>();

    /// <summary>
    /// Private helper instance used for the unlock, the pref writes and the player lookup.
    /// </summary>
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public enum AdditReqs { None, MustBeExploring }

    /// <summary>
    /// OnTriggerStay runs on every physics step while a collider stays inside the trigger. The
    /// conditions short-circuit in order: first the tag, then the requirements, and only then the
    /// unlock call. An unlock is therefore never attempted while a requirement fails.
    /// </summary>
    void OnTriggerStay(Collider Detektor) {
        // Prefs are written only when UnlockTrophyM returns true. Deactivating the object stops
        // any further calls, so each activation of the trigger runs this body at most once.
        if (Detektor.gameObject.tag == "Player" && CheckOtherReqsM() && Trackingtong.UnlockTrophyM(AchievementNumber)) {
            //This unlocks the trophy, but also can check for anything else you may want
            Trackingtong.PrefListSetterM(Prefs);
            //Sets Player pref settings after verification
            gameObject.SetActive(false);
            //Turns off Trigger immediately for minor performance improvements
        }
    }

    /// <summary>
    /// Returns false if any requirement fails. Requirements must not be null, because Length is
    /// read directly.
    /// </summary>
    bool CheckOtherReqsM() {
        bool VerifylsAll = true;
        //If there are no requirements, this always goes through
        if (Requirements.Length > 0) {
            for (int ser = 0; ser < Requirements.Length; ser++) {
                // The loop runs through every entry even after a failure. Once VerifylsAll is
                // false, nothing in the loop sets it back to true.
                switch(Requirements[ser]) {
                    case AdditReqs.None:
                        break;
                    case AdditReqs.MustBeExploring:
                        //Check if the player in the hierarchy is actually exploring rather than fighting
                        if (Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Exploring) {
                            // The player must be in the NORMAL overworld state. Any other state
                            // blocks the unlock for this physics step, and the check runs again on
                            // the next one while the player stays inside.
                            VerifylsAll = false;
                        }
                        break;
                }
            }//end of for
        }//end of if was there
        //Send back true or false, depending on results
        return VerifylsAll;
    }
}
