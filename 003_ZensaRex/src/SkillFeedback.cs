/*
 * Grades each strike from its skill multipliers, plays the matching feedback timeline at the given
 * position and records the grade in the fight stats. The grade from the previous call decides
 * whether a Perfect extends the run of consecutive perfect hits or restarts it.
 */
using UnityEngine;

public class SkillFeedback : SceneSingleton<SkillFeedback> 
{
	public enum SkillGrade
	{
		Perfect,
		Normal,
		Weak
	}

	// List of options 

	public Timeline _WeakFeedback;		
	public Timeline _StandardFeedback;		
	public Timeline _PerfectFeedback;		
	public Timeline _BoostFeedback;		  	

	[Percentage]
	public float _GetAboveForStandardFeedback;	// Percentage score on the strike bar you need to get above in order to see standard feedback - used to hide drop out cases

	public UIFolder _Locator;

	private SkillGrade _lastSkillGrade = SkillGrade.Normal;

    public SkillGrade LastSkillGrade
    {
        get { return _lastSkillGrade; }
    }

	public void ShowSkillFeedback(float rawSkillMultiplier, float skillMultiplier, Vector3 position)
	{
		// Read before the grade is overwritten, so it reflects the previous call.
		bool hadPerfectLastMove = (_lastSkillGrade == SkillGrade.Perfect);
		_Locator.transform.position = position;

		// In PVP with the LocalCrowd mechanic, only an exact raw multiplier of 1.0 counts as
		// Perfect and anything else as Weak, and no feedback timeline plays.
		if (FightInfo.LocationType == MapLocation.LocationType.PVP && 
			BattleController.Instance.ActiveMechanic.MechanicName == "LocalCrowd")
		{
			if (rawSkillMultiplier == 1.0f)
			{
				_lastSkillGrade = SkillGrade.Perfect;
			}
			else 
			{
				_lastSkillGrade = SkillGrade.Weak;
			}
		}
		else if (ConsumablesMechanic.Instance.PerfectStrikeActive)
		{
			_BoostFeedback.Play();

			_lastSkillGrade = SkillGrade.Perfect;
		}
		else if (skillMultiplier >= 1.0f)
		{
			_PerfectFeedback.Play();

			_lastSkillGrade = SkillGrade.Perfect;
		}
		else if (skillMultiplier > _GetAboveForStandardFeedback)
		{
			// The threshold is strict: with _GetAboveForStandardFeedback at 0.3, a multiplier of
			// 0.31 is Normal and 0.3 falls through to Weak.
			_lastSkillGrade = SkillGrade.Normal;

			_StandardFeedback.Play();
		}
		else 
		{
			_lastSkillGrade = SkillGrade.Weak;

			_WeakFeedback.Play();
		}

		FightStats._fightStatData._lastHitGrade = _lastSkillGrade;
		// A Perfect after a Perfect adds one to the count, the first Perfect after any other grade
		// sets it to 1, and Normal or Weak grades leave it unchanged.
		if (_lastSkillGrade == SkillGrade.Perfect)
		{
			if(hadPerfectLastMove)
			{
				FightStats._fightStatData._cumulativePerfectHits ++;
			}
			else
			{
				// reset
				FightStats._fightStatData._cumulativePerfectHits = 1;
			}
		}
	}
}
