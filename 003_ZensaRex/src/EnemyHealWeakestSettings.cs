/*
 * Sets the EnemyHealWeakest mechanic's two heart-gain percentages, one for the main target and one
 * for the weakest, both defaulting to 1; specialLevel is ignored.
 */
using UnityEngine;

public class EnemyHealWeakestSettings : EnemySpecialSetting
{
	public float _MainHeartGainedAsPecentageOfAttack = 1f;
	public float _WeakestHeartGainedAsPecentageOfAttack = 1f;
	
	public override void SetupMechanicWithSettings(float specialLevel)
	{
		EnemyHealWeakest e = Mechanic as EnemyHealWeakest;
		e._MainHeartGainedAsPecentageOfAttack = _MainHeartGainedAsPecentageOfAttack;
		e._WeakestHeartGainedAsPecentageOfAttack = _WeakestHeartGainedAsPecentageOfAttack;
	}
}
