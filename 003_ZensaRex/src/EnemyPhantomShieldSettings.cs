/*
 * Copies the turn count and the physical armour boost onto the EnemyPhantomShield mechanic;
 * specialLevel is not used.
 */
using UnityEngine;

public class EnemyPhantomShieldSettings : EnemySpecialSetting
{
	public int _Turns = 3;
	[Percentage]
	public float _PhysicalArmourBoostAmount = 0.6f;
	
	public override void SetupMechanicWithSettings(float specialLevel)
	{
		EnemyPhantomShield e = Mechanic as EnemyPhantomShield;
		e._PhysicalArmourBoostAmount = _PhysicalArmourBoostAmount;
		e._Turns = _Turns;
	}
}
