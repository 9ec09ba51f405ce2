/*
 * Teleport triggers for the chase: only an object named "Chase Mr Handy" reacts, and the transport
 * sound plays on entry. A RoomSwitcher spawns particles where Handy was, aims LittinVector at the
 * Enables object's x and y, moves Handy to TransportVector keeping its z, and activates Enables. A
 * RoomBacker stops the run for 0.4 seconds, during which Handy bobs, then sets the new target and
 * resumes. On exit the collider is turned off and the object deactivates itself 1.4 seconds later;
 * OnEnable turns the collider back on.
 */
using UnityEngine;
using System.Collections;
public class MrHandyChaseTriggersScript : MonoBehaviour
{
    public HandyChasePartsHolder ParticlerScr;
    public GameObject TransportVector;
    public GameObject Enables;
    public AudioClip TransportSound;
    public enum TypeOfTrigger { RoomSwitcher, RoomBacker };
    public TypeOfTrigger Type;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnTriggerEnter (Collider Detektor)
	{
		if(Detektor.gameObject.transform.name == "Chase Mr Handy")
		{
			GameObject TempObjt = Detektor.gameObject;
			MrHandyCharacterScript TempScr = TempObjt.GetComponent<MrHandyCharacterScript>();
            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, TransportSound);
            switch (Type)
            {
                case TypeOfTrigger.RoomSwitcher:
                    ParticlerScr.SpawnThemAtM(TempObjt.transform.position);
                    TempScr.LittinVector = new Vector3(Enables.transform.position.x, Enables.transform.position.y, TempObjt.transform.position.z);
                    TempObjt.transform.position = new Vector3(TransportVector.transform.position.x, TransportVector.transform.position.y, TempObjt.transform.position.z);
                    Enables.SetActive(true);
                    break;
                case TypeOfTrigger.RoomBacker:
                    TempScr.RunningAway = false;
                    StartCoroutine(WaiterTimer(new Vector3(Enables.transform.position.x, Enables.transform.position.y, TempObjt.transform.position.z), TempScr));
                    Enables.SetActive(true);
                    break;
            }
		}
	}

    IEnumerator WaiterTimer(Vector3 Pos, MrHandyCharacterScript Man)
    {
        yield return new WaitForSeconds(0.4f);
        Man.LittinVector = Pos;
        Man.RunningAway = true;
    }
    IEnumerator WaiterTimer2()
    {
        yield return new WaitForSeconds(1.4f);
        gameObject.SetActive(false);
    }
    void OnTriggerExit (Collider Detektor)
	{
		if(Detektor.gameObject.transform.name == "Chase Mr Handy")
		{
			// Turning the collider off first stops repeat entries during the wait.
			GetComponent<Collider>().enabled = false;
            StartCoroutine(WaiterTimer2());
		}
	}
	void OnEnable ()
	{
		GetComponent<Collider>().enabled = true;
	}
}
