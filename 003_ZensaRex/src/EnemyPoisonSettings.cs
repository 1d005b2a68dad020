/*
 * Copies the turn count and the per-turn damage, given as a percentage of attack, onto the
 * EnemyPoison mechanic; specialLevel is ignored.
 */
using UnityEngine;

public class EnemyPoisonSettings : EnemySpecialSetting
{
	public int _Turns = 3;
	public float _DamagePerTurnAsPercentOfAttack = 0.6f;
	
	public override void SetupMechanicWithSettings(float specialLevel)
	{		
		EnemyPoison e = Mechanic as EnemyPoison;
		e._Turns = _Turns;
		e._DamagePerTurnAsPercentOfAttack = _DamagePerTurnAsPercentOfAttack;
	}
}
