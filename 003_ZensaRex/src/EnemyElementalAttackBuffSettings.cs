/*
 * Abstract base for the per-element attack-buff settings; its setup copies the buff percentage and
 * turn count onto the EnemyElementalAttackBuff mechanic.
 */
using UnityEngine;

public abstract class EnemyElementalAttackBuffSettings : EnemySpecialSetting 
{
	public float _BuffPercentage = 0.1f;
	public int _NumberOfTurns = 4;
	
	public override void SetupMechanicWithSettings(float specialLevel)
	{
		EnemyElementalAttackBuff e = Mechanic as EnemyElementalAttackBuff;
		
		e._BuffPercentage = _BuffPercentage;
		e._NumberOfTurns = _NumberOfTurns;
	}
}
