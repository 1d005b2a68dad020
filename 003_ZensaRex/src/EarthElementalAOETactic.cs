/*
 * On first activation, gives the local area-of-effect mechanic three damage percentages: one for
 * the current opponent and one for each of two offscreen opponents. Each percentage is multiplied
 * by the same local special multiplier before the mechanic is queued.
 */
using UnityEngine;

[System.Serializable]
public class EarthElementalAOETactic : TacticType 
{
	[Percentage]
	public float _PercentageDamageDoneToCurrentOpponent = 1;
	[Percentage]
	public float _PercentDamageDoneToOffscreenOpponent1 = 0.5f;
	[Percentage]
	public float _PercentDamageDoneToOffscreenOpponent2 = 0.5f;

	public override Tactic GetEnum()
	{
		return Tactic.EarthElementalAOE;
	}

	public override void FirstActivate()
	{
		base.FirstActivate();
		
		// The mechanic behind _Mechanic must be a LocalElementalAOE; any other type makes the
		// as-cast null and the assignments throw.
		LocalElementalAOE elementalAttackMech = Mechanic as LocalElementalAOE;
		
		float finalVal;
		float finalVal1;
		float finalVal2;

		{
			finalVal = _PercentageDamageDoneToCurrentOpponent;
			finalVal1 = _PercentDamageDoneToOffscreenOpponent1;
			finalVal2 = _PercentDamageDoneToOffscreenOpponent2;
		}
		
		// With defaults 1, 0.5, 0.5 and a multiplier of 2, the mechanic receives 2, 1 and 1.
		elementalAttackMech._PercentageDamageDoneToCurrentOpponent = finalVal
													*LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance
														.GetSpecialMultiplier(WarriorType.Local);
		elementalAttackMech._PercentDamageDoneToOffscreenOpponent1 = finalVal1
													*LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance
														.GetSpecialMultiplier(WarriorType.Local);
		elementalAttackMech._PercentDamageDoneToOffscreenOpponent2 = finalVal2
													*LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance
														.GetSpecialMultiplier(WarriorType.Local);
		elementalAttackMech.PriorityQueue();
	}
}
