/*
 * Abstract base for the elemental attack settings; its setup writes only the strength multiplier
 * into the EnemyElemental mechanic's _Strength field.
 */
using UnityEngine;

public abstract class EnemyElementalSettings : EnemySpecialSetting 
{
	public float _AttackStrengthMultiplier = 0.1f;
	
	public override void SetupMechanicWithSettings(float specialLevel)
	{
		EnemyElemental e = Mechanic as EnemyElemental;
		e._Strength = _AttackStrengthMultiplier;
	}
}
