using System;
using System.Collections.Generic;

/// <summary>
/// Changes to a warrior's stats: each modification adds a fraction of a stat's own value, and
/// armour changes by a number of levels.
/// </summary>
[Serializable]
public class WarriorStatModifiers
{
	[Serializable]
	public class StatModification
	{
		public WarriorStat _Stat;
		public float _Fraction;
	}

	public List<StatModification> _StatModifications = new List<StatModification>();
	public int _ArmourLevels;

	public float GetStatModifier(WarriorStat zStat, OpponentWarrior zWarrior)
	{
		float fraction = 0f;
		foreach (StatModification modification in _StatModifications)
		{
			if (modification._Stat == zStat)
			{
				fraction += modification._Fraction;
			}
		}
		return zWarrior.GetUnmodifiedStat(zStat) * fraction;
	}

	public int GetArmourLevelModifier(OpponentWarrior zWarrior)
	{
		return _ArmourLevels;
	}
}
