/*
 * Start decides once whether this cocoon will spawn a larva and prepares the larva pool. The first
 * player trigger after that spawns one larva, stores the pref, and plays the opening animation and
 * sound.
 */
using UnityEngine;

public class CapulloDeLarviesScript : MonoBehaviour
{
	private bool Spawns;

	public int SpawnChance;

	public Component Larvie;

	private bool Spawned;

	public AudioClip OpeningSound;

	public PrefsBuilderScript CoccoonPref;

	private void OnTriggerEnter(Collider Detector)
	{
		if (Detector.gameObject.tag == "Player" && Spawns && !Spawned)
		{
			// The larva takes the player's Z rather than the cocoon's, so it appears at the
			// player's depth.
			ObjectPool.Spawn(Larvie, new Vector3(base.transform.position.x, base.transform.position.y - 0.18f, Detector.gameObject.transform.position.z));
			PlayerPrefs.SetInt(CoccoonPref.PrefName, CoccoonPref.PrefValue);
			GetComponent<tk2dSpriteAnimator>().Play("CapulloLarvies");
			GetComponent<AudioSource>().PlayOneShot(OpeningSound);
			Spawned = true;
		}
	}

	private void Start()
	{
		if (CoccoonPref.PrefName != string.Empty)
		{
			// A stored value that matches the pref means this cocoon was opened before, so its
			// trigger is switched off.
			if (PlayerPrefs.GetInt(CoccoonPref.PrefName) == CoccoonPref.PrefValue)
			{
				GetComponent<Collider>().enabled = false;
				return;
			}
			Spawned = false;
			// The integer Range(0, 100) returns 0 to 99. With SpawnChance 30, rolls 0 to 30 (31 of
			// 100) enable spawning.
			float num = UnityEngine.Random.Range(0, 100);
			if (num <= (float)SpawnChance)
			{
				Spawns = true;
			}
			else
			{
				Spawns = false;
			}
			ObjectPool.CreatePool(Larvie);
		}
		else
		{
			Spawned = false;
			float num2 = UnityEngine.Random.Range(0, 100);
			if (num2 <= (float)SpawnChance)
			{
				Spawns = true;
			}
			else
			{
				Spawns = false;
			}
			ObjectPool.CreatePool(Larvie);
		}
	}

	private void Update()
	{
	}
}
