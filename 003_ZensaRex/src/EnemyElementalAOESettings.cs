/*
 * Abstract base for the element-specific AOE settings classes. Its setup copies the always-trigger
 * flag and three damage percentages onto the mechanic cast to EnemyElementalAOE. Those percentages
 * cover the current warrior and two offscreen warriors, and specialLevel is not used.
 */
using UnityEngine;

public abstract class EnemyElementalAOESettings : EnemySpecialSetting 
{
	public bool _AlwaysTrigger = false;
	public float _PercentageDamageDoneToCurrentWarrior = 1.0f;
	public float _PercentDamageDoneToOffscreenWarrior1 = 0.5f;
	public float _PercentDamageDoneToOffscreenWarrior2 = 0.5f;
	
	public override void SetupMechanicWithSettings(float specialLevel)
	{
		// Mechanic must be an EnemyElementalAOE, or the cast yields null and the first assignment
		// throws.
		EnemyElementalAOE e = Mechanic as EnemyElementalAOE;
		
		e._AlwaysTrigger = _AlwaysTrigger;
		e._PercentageDamageDoneToCurrentWarrior = _PercentageDamageDoneToCurrentWarrior;
		e._PercentDamageDoneToOffscreenWarrior1 = _PercentDamageDoneToOffscreenWarrior1;
		e._PercentDamageDoneToOffscreenWarrior2 = _PercentDamageDoneToOffscreenWarrior2;
	}
}
