/*
 * On first activation, sets up the local counter blow mechanic with a scaled strength and an
 * unscaled opponent damage value, then queues it.
 */
using UnityEngine;

public class CounterBlowTactic : TacticType 
{
	public float _AttackStrengthMultiplier = 1;
	public float _OpponentDamageReduction = 0.5f;

	public override Tactic GetEnum()
	{
		return Tactic.CounterBlow;
	}

	public override void FirstActivate()
	{
		base.FirstActivate();
		
		// Needs a LocalCounterBlow behind _Mechanic, or the as-cast yields null and the
		// assignments throw.
		LocalCounterBlow counterBlowMech = Mechanic as LocalCounterBlow;
		
		float finalVal;

		{
			finalVal = _AttackStrengthMultiplier;
		}
		
		counterBlowMech._Strength = finalVal
									*LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance
										.GetSpecialMultiplier(WarriorType.Local);
		// The reduction goes across as-is; the special multiplier applies only to strength.
		counterBlowMech._OpponentDamageMultiplier = _OpponentDamageReduction;
		counterBlowMech.PriorityQueue();
	}
}
