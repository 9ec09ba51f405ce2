/*
 * Serializable description of one enemy attack: left and right animation names for wind-up and
 * strike, sounds, damage frame and amount, stamina values, status type and chance, the battle
 * states it hits, and arrays of HUD attack values.
 */
using UnityEngine;

[System.Serializable]
public class EnemyAttacksBuilder
{
    public enum TypesOfAttack {NormalAttack, HeavyAttack}

    public string AttackName;
    public string PreAttackAnimLeft;
    public string PreAttackAnimRight;
    public AudioClip HintSound;
    public string AttackAnimLeft;
    public string AttackAnimRight;
    public int AnimDamageFrame;
    public AudioClip AttackSound;
    public TypesOfAttack TypeOfAttack;
    public int Damage;
    public float StaminaRegenOnMiss;
    public PlayerHeatlhScript.Statuses AttackType;
    public int StatusChance;
    public Explore_Movement.PlayerBattleStates[] AreasOfHit;
    public Explore_Movement.Attack_HUD_Objects[] CancellingAttacks;
    public Explore_Movement.Attack_HUD_Objects[] NegatingAttacks;
    public int StaminaConsume;
}
