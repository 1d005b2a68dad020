using System;

/// <summary>
/// Changes to an opponent warrior's stats: each stat by a fraction of its own value, and armour
/// by a number of levels.
/// </summary>
[Serializable]
public class WarriorStatModifiers
{
	public float _AttackFraction;
	public float _HealthFraction;
	public float _ElementalAttackFraction;
	public int _ArmourLevels;

	public float GetStatModifier(WarriorStat zStat, OpponentWarrior zWarrior)
	{
		float fraction = zStat == WarriorStat.ATTACK ? _AttackFraction : zStat == WarriorStat.HEALTH ? _HealthFraction : _ElementalAttackFraction;
		return zWarrior.GetUnmodifiedStat(zStat) * fraction;
	}

	public int GetArmourLevelModifier(OpponentWarrior zWarrior)
	{
		return _ArmourLevels;
	}
}
