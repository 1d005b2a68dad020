/*
 * Pushes the two berserker values into the EnemyBerserker mechanic; the attack multiplier goes
 * into its _Strength field, and specialLevel goes unused.
 */
using UnityEngine;

public class EnemyBerserkerSettings : EnemySpecialSetting
{
	public float _AttackStrengthMultiplier = 0.1f;
	public float _PercentageOfDamageDoneGivenToSelf = 0.05f;
	
	public override void SetupMechanicWithSettings(float specialLevel)
	{
		EnemyBerserker e = Mechanic as EnemyBerserker;
		e._Strength = _AttackStrengthMultiplier;
		e._PercentageOfDamageDoneGivenToSelf = _PercentageOfDamageDoneGivenToSelf;
	}
}
