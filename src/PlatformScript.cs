/*
 * A one-way platform. It tracks whether the player is touching it, and each frame enables its box
 * collider only while the player is falling from above the platform's y plus PlatformOffset. It
 * disables the collider while the player rises, or is grounded somewhere else. PitfallScript and
 * PlatformGeistScript write PlayerOnThis and switch this component on and off. Checker is looked
 * up by the name "Main Character(Clone)".
 */
using UnityEngine;
using UnityEngine.UI;

public class PlatformScript : MonoBehaviour
{
    public Explore_Movement Checker;
    public bool PlayerOnThis;
    public float PlatformOffset;
    void OnCollisionEnter(Collision IsOn){
        if(IsOn.gameObject.tag == "Player"){
            PlayerOnThis = true;
        }
    }
    void OnCollisionExit(Collision IsOn) {
        if (IsOn.gameObject.tag == "Player") {
            PlayerOnThis = false;
        }
    }
	// Use this for initialization
	void Start () {
        Checker = GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>();
	}
	
	// Update is called once per frame
	void Update () {
        // Basic catch for when the player reference is lost after a load
        if(Checker == null)
        {
            Checker = GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>();

        }

        if(Checker.Exp_State == Explore_Movement.Exploring_States.Airborne && !Checker.Falling){
            GetComponent<BoxCollider>().enabled = false;
        }


        // Being grounded while not on this platform also drops the collider.
        if(Checker.Exp_State == Explore_Movement.Exploring_States.Grounded && !PlayerOnThis){
            GetComponent<BoxCollider>().enabled = false;
        }

        if(Checker.Exp_State == Explore_Movement.Exploring_States.Airborne && Checker.Falling){
            // Example: platform y 2 and offset 0.5 turn the collider on only once CurAir exceeds
            // 2.5 during a fall.
            if(Checker.CurAir > (transform.position.y + PlatformOffset)){
                GetComponent<BoxCollider>().enabled = true;
            }
        }
    }
}
