/*
 * On first activation, gives the ice defense buff mechanic a buff percentage scaled by the local
 * special multiplier and its turn count unchanged, then queues it.
 */
using UnityEngine;

[System.Serializable]
public class IceElementalDefenseBuffTactic : TacticType 
{
	public float _BuffPercentage = 1;
	public int _NumberOfTurns = 4;

	public override Tactic GetEnum()
	{
		return Tactic.IceElementalDefenseBuff;
	}

	public override void FirstActivate()
	{
		base.FirstActivate();
		
		LocalElementalDefenseBuffIce elementalAttackMech = Mechanic as LocalElementalDefenseBuffIce;
		
		float finalVal;
		
		{
			finalVal = _BuffPercentage;
		}
		
		elementalAttackMech._BuffPercentage = finalVal
												*LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance
													.GetSpecialMultiplier(WarriorType.Local);
		// Only the percentage is scaled; the turn count passes through.
		elementalAttackMech._NumberOfTurns = _NumberOfTurns;
		elementalAttackMech.PriorityQueue();
	}
}
