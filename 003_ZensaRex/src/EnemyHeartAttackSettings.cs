/*
 * Writes the strength multiplier into EnemyHeartAttack's _Strength field and copies the share of
 * damage turned into healing; specialLevel is unused.
 */
using UnityEngine;

public class EnemyHeartAttackSettings : EnemySpecialSetting
{
	public float _AttackStrengthMultiplier = 0.1f;
	public float _PercentageOfDamageDoneGivenToHeal = 0.05f;
	
	public override void SetupMechanicWithSettings(float specialLevel)
	{
		EnemyHeartAttack e = Mechanic as EnemyHeartAttack;
		e._Strength = _AttackStrengthMultiplier;
		e._PercentageOfDamageDoneGivenToHeal = _PercentageOfDamageDoneGivenToHeal;
	}
}
