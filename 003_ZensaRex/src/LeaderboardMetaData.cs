using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A season's state as the server names it, spaces as underscores; Unknown until it is read.
/// </summary>
public enum ePVPSeasonMetaState
{
	Unknown,
	Not_Started,
	Starting,
	Started,
	Ending,
	Ended,
	Error
}

public enum eLeaderboardMetaState
{
	Not_Started,
	Starting,
	Started,
	Ending,
	Ended,
	Error
}

/// <summary>
/// The ranks from startRank, rankCount of them, that share a tier's prizes.
/// </summary>
[Serializable]
public class LeaderboardRewardTier
{
	public int startRank;
	public int rankCount;
	public Dictionary<string, object>[] prizes;

	public List<ServerReward> Prizes
	{
		get { return prizes.Select(p => ServerReward.FromJson(p)).ToList(); }
	}

	public bool Contains(int zRank)
	{
		return zRank >= startRank && zRank < startRank + rankCount;
	}
}

/// <summary>
/// A leaderboard's season: when it runs, its state and its prize tiers.
/// </summary>
[Serializable]
public class LeaderboardMetaData
{
	public long startTime;
	public long endTime;
	/// <summary>
	/// The server's state, "Not Started", "Started" and so on.
	/// </summary>
	public string state;
	public LeaderboardRewardTier[] rewardSchema = new LeaderboardRewardTier[0];

	bool _stateSet;
	eLeaderboardMetaState _state;

	public DateTime startTimeObject
	{
		get { return DateTimeHelpers.MillisecondsToDateTime(startTime); }
	}

	public TimeSpan StartCountdown
	{
		get { return startTimeObject - DateTime.UtcNow; }
	}

	public TimeSpan TimeRemaining
	{
		get { return DateTimeHelpers.MillisecondsToDateTime(endTime) - DateTime.UtcNow; }
	}

	/// <summary>
	/// Read from the server's state at first, spaces as underscores; Error when it isn't one.
	/// </summary>
	public eLeaderboardMetaState State
	{
		get
		{
			if (!_stateSet)
			{
				_stateSet = true;
				try { _state = (eLeaderboardMetaState)Enum.Parse(typeof(eLeaderboardMetaState), (state ?? string.Empty).Replace(" ", "_")); }
				catch (ArgumentException) { Debug.LogError("Unknown leaderboard state " + state); _state = eLeaderboardMetaState.Error; }
			}
			return _state;
		}
		set
		{
			_stateSet = true;
			_state = value;
		}
	}

	/// <summary>
	/// The tier that the rank wins; -1 when it wins nothing.
	/// </summary>
	public int GetPrizeIndex(int zRank)
	{
		return Array.FindIndex(rewardSchema, tier => tier.Contains(zRank));
	}

	/// <summary>
	/// How many places the rank must climb to reach the next better tier: into the lowest tier from
	/// outside them all, else into the tier above; 0 in the top tier; int.MaxValue with no tiers.
	/// </summary>
	public int DistanceToNextPrize(int zRank)
	{
		if (rewardSchema.Length == 0)
		{
			return int.MaxValue;
		}
		int index = GetPrizeIndex(zRank);
		LeaderboardRewardTier target = index < 0 ? rewardSchema.OrderBy(t => t.startRank).Last() : rewardSchema.Where(t => t.startRank < rewardSchema[index].startRank).OrderBy(t => t.startRank).LastOrDefault();
		return target == null ? 0 : Math.Max(0, zRank - (target.startRank + target.rankCount - 1));
	}
}
