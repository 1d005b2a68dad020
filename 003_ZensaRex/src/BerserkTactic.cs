/*
 * On first activation, passes the local berserker mechanic its attack strength scaled by the local
 * special multiplier and its self-damage share unscaled, then queues it.
 */
using UnityEngine;

[System.Serializable]
public class BerserkTactic : TacticType
{

	public float _AttackStrengthMultiplier = 1.0f;
	public float _PercentageOfDamageDoneGivenToSelf = 0.05f;

	public override Tactic GetEnum()
	{
		return Tactic.Berserk;
	}
	
	public override void FirstActivate()
	{
		base.FirstActivate();
		
		// The mechanic named by _Mechanic must be a LocalBerserker, or the as-cast yields null and
		// the next assignment throws.
		LocalBerserker berserk = Mechanic as LocalBerserker;
		
		float finalVal;
		
		{
			finalVal = _AttackStrengthMultiplier;
		}
		
		berserk._Strength = finalVal
								*LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance
									.GetSpecialMultiplier(WarriorType.Local);
		berserk._PercentageOfDamageDoneGivenToSelf = _PercentageOfDamageDoneGivenToSelf;
		berserk.PriorityQueue();
	}
}
