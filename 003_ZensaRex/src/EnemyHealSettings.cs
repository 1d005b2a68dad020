/*
 * Copies the heart-gain percentage and the turn count onto the EnemyHeal mechanic; specialLevel is
 * unused.
 */
using UnityEngine;

public class EnemyHealSettings : EnemySpecialSetting {
	public float _HeartGainedAsPecentageOfAttack = 1f;
	public int _NumberOfTurns = 1;
	
	public override void SetupMechanicWithSettings(float specialLevel)
	{
		EnemyHeal e = Mechanic as EnemyHeal;
		e._HeartGainedAsPecentageOfAttack = _HeartGainedAsPecentageOfAttack;
		e._NumberOfTurns = _NumberOfTurns;
	}
}
