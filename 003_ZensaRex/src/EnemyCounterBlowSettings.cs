/*
 * Configures the EnemyCounterBlow mechanic from these fields, ignoring specialLevel.
 */
using UnityEngine;

public class EnemyCounterBlowSettings : EnemySpecialSetting 
{	
	public float _AttackStrengthMultiplier = 1.0f;
	public float _PlayerDamageReduction = 0.5f;
	
	public override void SetupMechanicWithSettings(float specialLevel)
	{		
		EnemyCounterBlow e = Mechanic as EnemyCounterBlow;
		e._Strength = _AttackStrengthMultiplier;
		// _PlayerDamageReduction is written into the mechanic's _PlayerDamageMultiplier field.
		e._PlayerDamageMultiplier = _PlayerDamageReduction;
		
		// Every setup call puts the mechanic back into Part1.
		e._Mode = EnemyCounterBlow.eMode.Part1;
	}
}
