/*
 * On first activation, configures the local heal mechanic with a per-turn heal scaled by the local
 * special multiplier and an unscaled number of turns, then queues it.
 */
using UnityEngine;

[System.Serializable]
public class HealTactic : TacticType
{
	public int _TurnsActive = 3;
	public float _HeartGainedAsPecentageOfAttack = 1.0f;

	public override Tactic GetEnum()
	{
		return Tactic.Heal;
	}

	public override void FirstActivate()
	{
		base.FirstActivate();

		LocalHeal healMech = Mechanic as LocalHeal;

		float finalVal;


		{
			finalVal = _HeartGainedAsPecentageOfAttack;
		}
		
		healMech._HealPerTurn = finalVal
										*LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance
											.GetSpecialMultiplier(WarriorType.Local);
		// The turn count is copied as configured, three by default.
		healMech._Turns = _TurnsActive;
		healMech.PriorityQueue();
	}
}
