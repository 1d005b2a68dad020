/*
 * On first activation, sets the local elemental attack mechanic's strength to the configured
 * multiplier times the local special multiplier and queues it.
 */
using UnityEngine;

[System.Serializable]
public class EarthElementalTactic : TacticType 
{
	public float _AttackStrengthMultiplier = 1;

	public override Tactic GetEnum()
	{
		return Tactic.EarthElemental;
	}

	public override void FirstActivate()
	{
		base.FirstActivate();
		
		// Fire, ice and lightning tactics cast to this same mechanic type.
		LocalElementalAttack elementalAttackMech = Mechanic as LocalElementalAttack;
		
		float finalVal;

		{
			finalVal = _AttackStrengthMultiplier;
		}
		
		elementalAttackMech._Strength = finalVal
										*LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance
											.GetSpecialMultiplier(WarriorType.Local);
		elementalAttackMech.PriorityQueue();
	}
}
