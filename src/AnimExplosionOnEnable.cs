/*
 * Each time the object is enabled, it plays an explosion clip and damages every Player-tagged
 * collider within ExplosionRadius. It can also start full-screen white flashes and set a light's
 * intensity. When the animation completes, the object deactivates itself, but if the player was
 * hit it waits until RestoredPlayer is set. That flag is set at once for fighting or untossed
 * players, and by PlayerResetter 0.35 seconds after a toss.
 */
using System.Collections;
using UnityEngine;

public class AnimExplosionOnEnable : MonoBehaviour {
	public string ExplosionAnim;
	public float ExplosionRadius, ExplosionForce;
	public int Damage;
	public bool Tosses;
	private tk2dSpriteAnimator Amminator;
	private bool HittedPlayer, RestoredPlayer;
	public bool Flashes;
	public float FlashTime;
	public int NumberOfFlashes;
	private int FlashCounter;
	private Texture2D WhiteFilter;
	private bool Flash;
	public Light BoomLight;
	public float BoomLightIntent;
	
	
	
	void OnEnable () {
		if (Amminator == null) {
			Amminator = GetComponent<tk2dSpriteAnimator>();
		}
		HittedPlayer = false;
		RestoredPlayer = false;
		Amminator.Play(ExplosionAnim);
		// Each Player-tagged collider inside the sphere triggers its own damage call.
		Collider[] ExplosionColliders = Physics.OverlapSphere(transform.position, ExplosionRadius);
		for (int i = 0; i < ExplosionColliders.Length; i++) {
			GameObject SpotColl = ExplosionColliders[i].gameObject;
			if (SpotColl.tag == "Player") {
				HittedPlayer = true;
				// The push vector runs from the explosion centre to the player and is not
				// normalized, so the impulse grows with distance: a player 2 units away with
				// ExplosionForce 5 gets an impulse of magnitude 10.
				PlayerDamageAndToss(SpotColl, Damage, SpotColl.transform.position - transform.position, ExplosionForce);
			}
		}
		if (Flashes) {
			if (WhiteFilter == null) {
				WhiteFilter = (Texture2D)Resources.Load("GUI Elements/Fade to white");
			}
			// FlashesRutine restarts itself while FlashCounter <= NumberOfFlashes, so
			// NumberOfFlashes 2 gives three flash periods (counter 1, 2, then 3 stops).
			FlashCounter = 0;
			StartCoroutine(FlashesRutine());
		}
		if (BoomLight != null) {
			BoomLight.intensity = BoomLightIntent;
		}
	}
	void Update () {
		// The handler is reassigned each frame so the animator keeps calling AnimOffer after
		// enable.
		Amminator.AnimationCompleted = AnimOffer;
	}
	void OnGUI () {
		if (Flash) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), WhiteFilter);
		}
	}
	void AnimOffer(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
		// If the player was hit but not yet restored, a completed clip leaves the object active.
		if (HittedPlayer) {
			if (RestoredPlayer){
				gameObject.SetActive(false);
			}
		} else {
			gameObject.SetActive(false);
		}
		
	}
	void PlayerDamageAndToss(GameObject Player, int Damage, Vector3 PushVector, float PushForce){
		Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
		Explore_Movement PlayerStater = Player.GetComponent<Explore_Movement>();
		// Fighting players are hurt but never pushed, and are marked restored immediately.
		if (PlayerStater.Over_State == Explore_Movement.Player_States.Fighting) {
			if (PlayerStater.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged) {
				PlayerStater.Fight_States = Explore_Movement.Fighting_States.Hurting;
				PlayerStater.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
			}
			RestoredPlayer = true;
		} else if (Tosses) {
			// A tossed player is pushed with an impulse, and PlayerResetter returns them to
			// Exploring after 0.35 seconds.
			Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
			Player.GetComponent<Rigidbody>().AddForce(PushVector * PushForce, ForceMode.Impulse);
			StartCoroutine(PlayerResetter(Player.GetComponent<Explore_Movement>()));
		} else {
			RestoredPlayer = true;
		}
	}
	IEnumerator PlayerResetter(Explore_Movement PlayerStater){
		yield return new WaitForSeconds(0.35f);		
		PlayerStater.Over_State = Explore_Movement.Player_States.Exploring;
		RestoredPlayer = true;
	}
	IEnumerator FlashesRutine(){
		Flash = true;
		yield return new WaitForSeconds(FlashTime);
		Flash = false;
		FlashCounter++;
		if (FlashCounter <= NumberOfFlashes) {
			StartCoroutine(FlashesRutine());
		}
	}
}
