/*
 * Scales both hit percentages of the local disrupt mechanic by the local special multiplier and
 * queues it. It then counts opponent attacks to keep tagging switched off for a set number of
 * turns. FirstActivate resets the counter. MechanicAboutToStart advances it and sets the opponent
 * attack setting. Active reads the same counter, so the tactic stays active while tagging is held
 * off.
 */
using UnityEngine;

[System.Serializable]
public class DisruptTactic : TacticType
{
	public float _FirstHitDamagePercenrage = 0.1f;
	public float _SecondHitDamagePercentage = 1f;
	public int _NumberOfTurnsToPreventTagging = 1;

	private int _numberOfTurnsTaggingHasBeenPrevented;

	public override Tactic GetEnum()
	{
		return Tactic.Disrupt;
	}

	private int NumberOfTurnsToPreventTagging
	{
		get
		{
			return _NumberOfTurnsToPreventTagging;
		}
	}

	public override bool Active
	{
		get
		{
			// With N = 1, the tactic is active after reset (0) and after the first opponent attack
			// (1), and becomes inactive at 2.
			return _numberOfTurnsTaggingHasBeenPrevented <= NumberOfTurnsToPreventTagging;
		}
	}

	public override void FirstActivate()
	{
		base.FirstActivate();

		// The counter is reset here, so each fight starts with tagging held off again.
		_numberOfTurnsTaggingHasBeenPrevented = 0;

		LocalDisrupt disrupt = Mechanic as LocalDisrupt;

		float finalVal1;

		float finalVal2;

		{
			finalVal1 = _FirstHitDamagePercenrage;
			finalVal2 = _SecondHitDamagePercentage;
		}
		
		disrupt._FirstHitDamagePercenrage = finalVal1
												*LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance
													.GetSpecialMultiplier(WarriorType.Local);
		disrupt._SecondHitDamagePercentage = finalVal2
												*LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance
													.GetSpecialMultiplier(WarriorType.Local);
		disrupt.PriorityQueue();
	}

	public override void MechanicAboutToStart (string mechanic)
	{
		if(mechanic == "OpponentAttack")
		{
			_numberOfTurnsTaggingHasBeenPrevented++;

			// Tagging turns back on only once the count exceeds the limit: with N = 1, the first
			// opponent attack runs with tagging off (1 > 1 is false), and the second has it on.
			OpponentAttackMechanic.Instance._Settings._TaggingEnabled = _numberOfTurnsTaggingHasBeenPrevented > NumberOfTurnsToPreventTagging;
		}
	}
}
