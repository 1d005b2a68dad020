/*
 * Setup is empty, so no values are pushed to the mechanic.
 */
using UnityEngine;

public class EnemySleepSettings : EnemySpecialSetting {
	
	public override void SetupMechanicWithSettings(float specialLevel)
	{		

	}
}
