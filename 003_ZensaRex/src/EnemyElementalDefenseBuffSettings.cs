/*
 * Abstract base for the per-element defense-buff settings; its setup copies the buff percentage
 * and turn count onto the EnemyElementalDefenseBuff mechanic.
 */
using UnityEngine;

public abstract class EnemyElementalDefenseBuffSettings : EnemySpecialSetting 
{
	public float _BuffPercentage = 0.1f;
	public int _NumberOfTurns = 4;
	
	public override void SetupMechanicWithSettings(float specialLevel)
	{
		EnemyElementalDefenseBuff e = Mechanic as EnemyElementalDefenseBuff;
		
		e._BuffPercentage = _BuffPercentage;
		e._NumberOfTurns = _NumberOfTurns;
	}
}
