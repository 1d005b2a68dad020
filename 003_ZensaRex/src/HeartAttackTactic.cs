/*
 * On first activation, passes the heart attack mechanic a strength scaled by the local special
 * multiplier and an unscaled heal share of damage done, then queues it.
 */
using UnityEngine;

[System.Serializable]
public class HeartAttackTactic : TacticType 
{
	public float _AttackStrengthMultiplier = 1;
	public float _PercentageOfDamageDoneAsHeal = 0.05f;

	public override Tactic GetEnum()
	{
		return Tactic.HeartAttack;
	}

	public override void FirstActivate()
	{
		base.FirstActivate();
		
		LocalHeartAttack heartAttackMech = Mechanic as LocalHeartAttack;
		
		float finalVal;

		{
			finalVal = _AttackStrengthMultiplier;
		}
		
		heartAttackMech._Strength = finalVal
									*LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance
										.GetSpecialMultiplier(WarriorType.Local);
		// The heal share is not scaled, so the default 0.05 stays 0.05 whatever the multiplier.
		heartAttackMech._PercentageOfDamageDoneAsHeal = _PercentageOfDamageDoneAsHeal;
		heartAttackMech.PriorityQueue();
	}
}
