/*
 * On first activation, scales two heal multipliers by the same local special multiplier and queues
 * the heal-weakest mechanic. One multiplier is for the main target and one for the weakest.
 */
using UnityEngine;

[System.Serializable]
public class HealWeakestTactic : TacticType
{
	public float _MainHeartGainedAsPecentageOfAttack = 1.0f;
	public float _WeakestHeartGainedAsPecentageOfAttack = 1.0f;

	public override Tactic GetEnum()
	{
		return Tactic.HealWeakest;
	}
	
	public override void FirstActivate()
	{
		base.FirstActivate();
		
		// The mechanic behind _Mechanic must be a LocalHealWeakest, or the as-cast gives null and
		// the assignments throw.
		LocalHealWeakest healWeakestMech = Mechanic as LocalHealWeakest;
		
		float finalVal1;
		float finalVal2;
		
		
		{
			finalVal1 = _MainHeartGainedAsPecentageOfAttack;
			finalVal2 = _WeakestHeartGainedAsPecentageOfAttack;
		}
		
		// With both defaults at 1 and a multiplier of 1.2, each heal multiplier becomes 1.2.
		healWeakestMech._MainHealMultiplier = finalVal1
										*LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance
											.GetSpecialMultiplier(WarriorType.Local);
		healWeakestMech._WeakestHealMultiplier = finalVal2
										*LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance
											.GetSpecialMultiplier(WarriorType.Local);
		healWeakestMech.PriorityQueue();
	}
}
