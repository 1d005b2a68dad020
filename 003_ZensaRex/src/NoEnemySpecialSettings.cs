/*
 * Enemy special settings whose setup leaves the mechanic as it is.
 */
using UnityEngine;

public class NoEnemySpecialSettings : EnemySpecialSetting {
	public override void SetupMechanicWithSettings (float specialLevel)
	{
		
	}
}
