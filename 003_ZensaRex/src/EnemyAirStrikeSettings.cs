/*
 * Copies the damage percentage and the strike delay onto the mechanic cast to EnemyAirStrike;
 * specialLevel is ignored.
 */
using UnityEngine;

public class EnemyAirStrikeSettings : EnemySpecialSetting {
	public float _PercentageDamageDone = 1f;
	public int _AirStrikeDelay = 3;
	
	public override void SetupMechanicWithSettings(float specialLevel)
	{
		EnemyAirStrike e = Mechanic as EnemyAirStrike;
		e._PercentageDamageDone = _PercentageDamageDone;
		e._AirStrikeDelay = _AirStrikeDelay;
	}
}
