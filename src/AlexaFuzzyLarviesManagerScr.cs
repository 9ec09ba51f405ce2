/*
 * Spawns pooled FuzzyLarvies at two fixed points while Active, each side on its own random timer.
 * It can also explode all tagged larvies and stop spawning.
 */
using System.Collections.Generic;
using UnityEngine;

public class AlexaFuzzyLarviesManagerScr : MonoBehaviour {
	public Component FuzzyLarvies;
	public Vector3 LeftSpawnPos;
	public Vector3 RightSpawnPos;

	public enum Staters {
		Active,
		Inactive
	}
	public Staters CurrState;
	public List<FloatsBuilder> Values = new List<FloatsBuilder> ();

	void Start () {
		ObjectPool.CreatePool<Component> (FuzzyLarvies);
		CurrState = Staters.Inactive;
	}

	void Update () {
		switch (CurrState) {
		case Staters.Active:
			ActiveM ();
			break;
		case Staters.Inactive:
			break;
		}
	}

	void ActiveM(){
		Values [0].ParamValue = Time.time;

		if (Values [0].ParamValue > Values [1].ParamValue) {
			ObjectPool.Spawn<Component> (FuzzyLarvies, LeftSpawnPos);
			// The next spawn on a side is now plus Random.Range(Values[3], Values[4]). At 10 s
			// with 1 and 3, it lands between 11 and 13 s.
			Values [1].ParamValue = Values [0].ParamValue + Random.Range (Values [3].ParamValue, Values [4].ParamValue);
		}

		if (Values [0].ParamValue > Values [2].ParamValue) {
			ObjectPool.Spawn<Component> (FuzzyLarvies, RightSpawnPos);
			Values [2].ParamValue = Values [0].ParamValue + Random.Range (Values [3].ParamValue, Values [4].ParamValue);
		}
	}

	public void ExplodeThemLarviesM(){
		// Only objects tagged Counting 1 that also carry FuzzyLarvieScr are exploded.
		GameObject[] FuzzesHolder = GameObject.FindGameObjectsWithTag ("Counting 1");
		for (int i = 0; i < FuzzesHolder.Length; i++) {
			if(FuzzesHolder[i].GetComponent<FuzzyLarvieScr> ()){
				FuzzesHolder [i].GetComponent<FuzzyLarvieScr> ().ExplodeMeM ();
			}
		}
		CurrState = Staters.Inactive;
	}


}
