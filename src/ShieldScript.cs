using UnityEngine;

/// <summary>
/// A shielded enemy's floating shield (tag "Shield"), spawned from the enemy's ShieldPrefab pool
/// when its fight starts. Sword, hammer and deflected projectiles take Hp off it; at 0 or less it
/// breaks and goes back to the pool, with its Hp restored for the next spawn. The Masked Kid hides
/// it (Hidden: not drawn, not hit) and shows it again (Showed) while it floats.
/// </summary>
public class ShieldScript : MonoBehaviour {

	public enum Staters {
		Floating
	}

	public enum HideStaters {
		Showed,
		Hidden
	}

	public int Hp;
	public Staters CurrState = Staters.Floating;
	public HideStaters HideState = HideStaters.Showed;

	private int StartHp;

	void Awake () {
		StartHp = Hp;
	}

	void OnEnable () {
		Hp = StartHp;
		CurrState = Staters.Floating;
		HideState = HideStaters.Showed;
	}

	void Update () {
		bool Shown = HideState == HideStaters.Showed;
		GetComponent<Renderer>().enabled = Shown;
		GetComponent<Collider>().enabled = Shown;

		if (Hp <= 0) {
			ObjectPool.Recycle(this);
		}
	}
}
