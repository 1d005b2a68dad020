/*
 * On first activation, gives the wind defense buff mechanic a buff percentage scaled by the local
 * special multiplier and its turn count unchanged, then queues it.
 */
using UnityEngine;

[System.Serializable]
public class WindElementalDefenseBuffTactic : TacticType 
{
	public float _BuffPercentage = 1;
	public int _NumberOfTurns = 4;

	public override Tactic GetEnum()
	{
		return Tactic.WindElementalDefenseBuff;
	}

	public override void FirstActivate()
	{
		base.FirstActivate();
		
		LocalElementalDefenseBuffWind elementalAttackMech = Mechanic as LocalElementalDefenseBuffWind;
		
		float finalVal;
		
		{
			finalVal = _BuffPercentage;
		}
		
		elementalAttackMech._BuffPercentage = finalVal
												*LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance
													.GetSpecialMultiplier(WarriorType.Local);
		// Turns pass through as configured, four by default.
		elementalAttackMech._NumberOfTurns = _NumberOfTurns;
		elementalAttackMech.PriorityQueue();
	}
}
