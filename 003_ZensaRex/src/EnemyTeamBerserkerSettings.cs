/*
 * Enemy team berserker settings that copy a per-entry strength array and a self-damage share onto
 * the mechanic during setup.
 */
using UnityEngine;

public class EnemyTeamBerserkerSettings : EnemySpecialSetting {

	public float[] _AttackStrengthMultiplier;
	public float _PercentageOfDamageDoneGivenToSelf = 0.05f;
	
	public override void SetupMechanicWithSettings (float specialLevel)
	{
		EnemyTeamBerserker stealth = Mechanic as EnemyTeamBerserker;
		
		// A fresh array is built so the mechanic does not share the settings' array; an empty
		// array gives an empty one, and a null array throws here.
		stealth._Strength = new float[_AttackStrengthMultiplier.Length];
		for (int i = 0; i < _AttackStrengthMultiplier.Length; i++)
		{
			stealth._Strength[i] = _AttackStrengthMultiplier[i];
		}
		stealth._PercentageOfDamageDoneGivenToSelf = this._PercentageOfDamageDoneGivenToSelf;
	}
	
}
