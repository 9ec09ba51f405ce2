using UnityEngine;

/// <summary>
/// One of Mr Stitches' sack attacks: its animations, the frame that deals Damage to the player
/// standing in one of AreasOfHit, how the player's answer is judged (TypeOfAttack), and whether this
/// copy in the attack series has already hit.
/// </summary>
[System.Serializable]
public class StitchesAttacksBuilder {

	public enum TypesOfAttack {
		PlainAttack,
		VulnerabilityAttack,
		ComboAttack,
		ExpulsionAttack
	}

	public TypesOfAttack TypeOfAttack;

	public string AttackPrepAnim;
	public string AttackAnim;
	public string AttackSuccessAnim;
	public string AttackFailAnims;
	public string AttackRecoveryAnim;

	public int AnimDamageFrame;
	public int Damage;
	public Explore_Movement.PlayerBattleStates[] AreasOfHit;

	public bool Hitted;

	public StitchesAttacksBuilder () {
		TypeOfAttack = TypesOfAttack.PlainAttack;
		AttackPrepAnim = string.Empty;
		AttackAnim = string.Empty;
		AttackSuccessAnim = string.Empty;
		AttackFailAnims = string.Empty;
		AttackRecoveryAnim = string.Empty;
		AnimDamageFrame = 0;
		Damage = 0;
		AreasOfHit = new Explore_Movement.PlayerBattleStates[0];
		Hitted = false;
	}

	/// <summary>
	/// Copy constructor, so an attack queued in the series can be marked hit without touching the
	/// source attack.
	/// </summary>
	public StitchesAttacksBuilder (StitchesAttacksBuilder Builder) {
		TypeOfAttack = Builder.TypeOfAttack;
		AttackPrepAnim = Builder.AttackPrepAnim;
		AttackAnim = Builder.AttackAnim;
		AttackSuccessAnim = Builder.AttackSuccessAnim;
		AttackFailAnims = Builder.AttackFailAnims;
		AttackRecoveryAnim = Builder.AttackRecoveryAnim;
		AnimDamageFrame = Builder.AnimDamageFrame;
		Damage = Builder.Damage;
		AreasOfHit = Builder.AreasOfHit;
		Hitted = Builder.Hitted;
	}
}
