using System;

/// <summary>
/// A warrior's rank: reached at a level, and what reaching it gives.
/// </summary>
[Serializable]
public class WarriorRank
{
	public enum EvolutionReward
	{
		None,
		TalismanSlot,
		WarriorSkill
	}

	public int _MinLevel;
	public EvolutionReward _Reward;
	/// <summary>
	/// Reaching this rank puts the warrior in its next outfit.
	/// </summary>
	public bool _UpgradeOutfit;

	public static WarriorRank GetRank(int zIndex)
	{
		return ArmyReference.Army._WarriorRanks[zIndex];
	}

	/// <summary>
	/// The highest rank whose level the warrior has reached; 0 below every rank.
	/// </summary>
	public static int GetRankForLevel(int zLevel)
	{
		WarriorRank[] ranks = ArmyReference.Army._WarriorRanks;
		int rank = 0;
		for (int i = 0; i < ranks.Length; i++)
		{
			if (ranks[i]._MinLevel <= zLevel)
			{
				rank = i;
			}
		}
		return rank;
	}
}
