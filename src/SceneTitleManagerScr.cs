/*
 * Shows a title GUI each time the player comes into this trigger. Entering or staying while
 * Inactive enables TitleScr and moves to Active, and leaving moves Active to AwaitingInactive.
 * Update returns to Inactive only once TitleScr is disabled again, so the title cannot restart
 * until it has ended and the player has left.
 */
using UnityEngine;

public class SceneTitleManagerScr : MonoBehaviour {

public enum Staters { Inactive, Active, AwaitingInactive }

public GeneralBossTitleGuiScr TitleScr;
public Staters CurrState;


void OnTriggerEnter (Collider Detektor) {
    if (Detektor.gameObject.tag == "Player") {
        switch (CurrState) {
            case Staters.Inactive:
                // Enabled only if it is not already showing, so a title that is still running is
                // left alone.
                if (TitleScr.enabled == false) {
                    TitleScr.enabled = true;
                    CurrState = Staters.Active;
                }
            break;
            
            case Staters.Active:
            break;
            
            case Staters.AwaitingInactive:
            break;
        }
    }
}

void OnTriggerStay (Collider Detektor) {
    if (Detektor.gameObject.tag == "Player") {
        switch (CurrState) {
            case Staters.Inactive:
                if (TitleScr.enabled == false) {
                    TitleScr.enabled = true;
                    CurrState = Staters.Active;
                }
            break;
            
            case Staters.Active:
            break;
            
            case Staters.AwaitingInactive:
            break;
        }
    }
}

void OnTriggerExit (Collider Detektor) {
    if (Detektor.gameObject.tag == "Player") {
        switch (CurrState) {
            case Staters.Inactive:
            break;
            
            case Staters.Active:
                CurrState = Staters.AwaitingInactive;
            break;
            
            case Staters.AwaitingInactive:
            break;
        }
    }
}



void Start () {
	CurrState = Staters.Inactive;
}

void Update () {
    switch (CurrState) {
            case Staters.Inactive:
            break;
            
            case Staters.Active:
            break;
            
            case Staters.AwaitingInactive:
                // Waits for TitleScr to become disabled before the trigger can fire again.
                if (TitleScr.enabled == false) { CurrState = Staters.Inactive; }
            break;
        }
}
}
