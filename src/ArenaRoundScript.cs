/*
 * Controls one arena round's enemies under an ArenaFirstScript. Start turns off their health
 * scripts and colliders and hides the extra foes. Once the arena sets AtPos, it turns them back
 * on, sets Passer and switches to Fighting. In each fight frame it checks every enemy's
 * DeadEnemyScript; when none are alive it advances the arena's round, starts its one-second hold,
 * sets AfterFight and deactivates its own object.
 */
using UnityEngine;

public class ArenaRoundScript : MonoBehaviour {

	public bool AtPos;
	public bool ExtraEnems;
	public GameObject[] ExtraFoes;

	public ArenaFirstScript ArenaScr;
	EnemyHealthPointsScript[] Enemies;
	bool[] SoundedYays;

	Collider[] Collers;
	public enum States{Starting, Fighting}
	public States CurrState;

	bool Found;

	// Use this for initialization
	void Start () {
		ArenaScr.Passer = false;
		AtPos = false;
		Enemies = GetComponentsInChildren <EnemyHealthPointsScript> ();
		Collers = GetComponentsInChildren <Collider> ();
		foreach (GameObject Ene in ExtraFoes) {
			Ene.SetActive (false);
		}

		SoundedYays = new bool[Enemies.Length];
		for (int a = 0; a < SoundedYays.Length; a++) {
			SoundedYays [a] = false;
		}

		MakeHealths (false);
		MakeCollersM (false, false);
	}

	// Update is called once per frame
	void Update () {
		switch (CurrState) {
		case States.Starting:
			if (AtPos) {
				MakeHealths (true);
				MakeCollersM (false, true);
				ArenaScr.Passer = true;
				CurrState = States.Fighting;
			}
			break;

		case States.Fighting:
			PassAfterKills ();
			break;
		}

	
	}

	void PassAfterKills(){
		Found = false;
		// An enemy counts as alive while its DeadEnemyScript is disabled. Dead enemies are
		// unparented, so deactivating this object leaves them active. A destroyed enemy plays the
		// cheer sound once, tracked per index in SoundedYays.
		for (int a = 0; a < Enemies.Length; a++) {
			if (Enemies [a] != null) {
				if (Enemies [a].GetComponent<DeadEnemyScript> ().enabled == false) {
					Found = true;

				} else {
					Enemies [a].transform.parent = null;
				}
			} else if(!SoundedYays [a]){
				ArenaScr.SoundYayM ();
				SoundedYays [a] = true;
			}
		}

		// With no living enemies, including when Enemies is empty, the round ends on its first
		// Fighting frame.
		if (!Found) {
			ArenaScr.RoundCounter++;
			ArenaScr.MakeTimeHold ();
			ArenaScr.CurrState = ArenaFirstScript.ArenaStates.AfterFight;
			gameObject.SetActive (false);
		}
	}

	void MakeHealths(bool Activer){
		foreach (EnemyHealthPointsScript Health in Enemies) {
			Health.enabled = Activer;
		}
	}

	void MakeCollersM(bool Triggert, bool Activer){
		foreach (Collider Coller in Collers) {
			Coller.isTrigger = Triggert;
			Coller.enabled = Activer;
		}
	}
}
