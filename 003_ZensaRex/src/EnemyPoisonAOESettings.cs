/*
 * Sets EnemyPoisonAOE's turn count and per-turn damage; loading also spawns an EnemyPoison object
 * from Resources if none exists.
 */
using UnityEngine;

public class EnemyPoisonAOESettings : EnemySpecialSetting
{
	public int _Turns = 3;
	public float _DamagePerTurnAsPercentOfAttack = 0.6f;

	public override void LoadMechanic()
	{
		base.LoadMechanic();
		
		if(!Mechanic.DoesMechanicExist("EnemyPoison"))
		{
			GameObject go = Instantiate(Resources.Load("Mechanics/EnemySpecials/EnemyPoison")) as GameObject;
			// Instantiate gives the copy a (Clone) suffix; this restores the plain EnemyPoison
			// name.
			go.name = "EnemyPoison";
		}		
	}
	
	public override void SetupMechanicWithSettings(float specialLevel)
	{
		EnemyPoisonAOE e = Mechanic as EnemyPoisonAOE;
		e._Turns = _Turns;
		e._DamagePerTurnAsPercentOfAttack = _DamagePerTurnAsPercentOfAttack;
	}
}
