using System;
using System.Linq;

/// <summary>
/// The tower leaderboard's seasons, fetched from the game server.
/// </summary>
public class Leaderboards
{
	static Leaderboards _instance;
	public static Leaderboards Instance
	{
		get { return _instance ?? (_instance = new Leaderboards()); }
	}

	LeaderboardMetaData[] _metaData;
	bool _fetching;
	bool _failed;

	public void RefreshMetaData()
	{
		_fetching = true;
		LeaderboardService.MetaData(TowerSettings.Instance._LeaderboardID,
			metaData => { _metaData = metaData; _failed = false; _fetching = false; },
			error => { _failed = true; _fetching = false; });
	}

	public bool IsFetchingMetaData()
	{
		return _fetching;
	}

	public bool DidBoardFail()
	{
		return _failed;
	}

	/// <summary>
	/// The first season, by start, that hasn't ended; null before any arrive or once all have ended.
	/// </summary>
	public LeaderboardMetaData GetCurrentMetaData()
	{
		return _metaData == null ? null : _metaData.FirstOrDefault(meta => meta.TimeRemaining > TimeSpan.Zero);
	}

	public string ParseCountdownTime(TimeSpan zTime)
	{
		return MathUtils.ShortTimeString(zTime.TotalSeconds);
	}
}
