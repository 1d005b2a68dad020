/*
 * Passes the amount of health to restore, defaulting to 1, to the EnemyResurrection mechanic.
 */
using UnityEngine;

public class EnemyResurrectionSettings : EnemySpecialSetting 
{
	public float _AmountOfHealthToRestore = 1f;
	
	public override void SetupMechanicWithSettings(float specialLevel)
	{
		EnemyResurrection e = Mechanic as EnemyResurrection;
		e._AmountOfHealthToRestore = _AmountOfHealthToRestore;
	}
}
