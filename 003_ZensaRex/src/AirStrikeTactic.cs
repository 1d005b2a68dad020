/*
 * Configures the local air strike mechanic when the tactic is first used in a fight: the damage
 * percentage is scaled by the local special multiplier, the delay is copied unchanged, and the
 * mechanic is then queued.
 */
using UnityEngine;

public class AirStrikeTactic : TacticType
{
	public float _PercentageDamageDone = 1;
	public int _AirStrikeDelay = 3;

	public override Tactic GetEnum()
	{
		return Tactic.AirStrike;
	}

	public override void FirstActivate()
	{
		base.FirstActivate();
		
		// The mechanic named by _Mechanic must be a LocalAirStrike, or the as-cast yields null and
		// the first assignment throws.
		LocalAirStrike airStrikeMech = Mechanic as LocalAirStrike;
		
		float finalVal;

		{
			// With the default 1 and a special multiplier of 1.5, the strike gets 1.5.
			finalVal = 
				_PercentageDamageDone
					*LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance
						.GetSpecialMultiplier(WarriorType.Local);
		}
		
		airStrikeMech._PercentageDamageDone = finalVal;
		
		airStrikeMech._AirStrikeDelay = _AirStrikeDelay;
		airStrikeMech.PriorityQueue();
	}
}
