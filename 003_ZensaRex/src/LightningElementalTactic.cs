/*
 * On first activation, sets the elemental attack mechanic's strength to the configured multiplier
 * times the local special multiplier and queues it.
 */
using UnityEngine;

[System.Serializable]
public class LightningElementalTactic : TacticType 
{
	public float _AttackStrengthMultiplier = 1;

	public override Tactic GetEnum()
	{
		return Tactic.LightningElemental;
	}

	public override void FirstActivate()
	{
		base.FirstActivate();
		
		// Needs a LocalElementalAttack behind _Mechanic, or the as-cast yields null and the
		// assignment throws.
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
