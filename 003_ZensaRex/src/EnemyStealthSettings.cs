/*
 * Enemy stealth settings that copy the attack strength multiplier onto the stealth mechanic as-is,
 * with no special multiplier applied.
 */
using UnityEngine;

public class EnemyStealthSettings : EnemySpecialSetting {
	
	[Percentage(0, 200)]
	public float _AttackStrengthMultiplier = 0.1f;
	
	public override void SetupMechanicWithSettings (float specialLevel)
	{
		EnemyStealth stealth = Mechanic as EnemyStealth;
		
		stealth._Strength = _AttackStrengthMultiplier;
	}
	
}
