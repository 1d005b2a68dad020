/*
 * Copies the first-hit and second-hit damage percentages onto the EnemyDisrupt mechanic; the
 * specialLevel argument is never read.
 */
using UnityEngine;

public class EnemyDisruptSettings : EnemySpecialSetting {
	public float _FirstHitDamagePercentage = 0.1f;
	public float _SecondHitDamagePercentage = 1f;
	
	public override void SetupMechanicWithSettings(float specialLevel)
	{
		EnemyDisrupt e = Mechanic as EnemyDisrupt;
		e._FirstHitDamagePercentage = _FirstHitDamagePercentage;
		e._SecondHitDamagePercentage = _SecondHitDamagePercentage;
	}
}
