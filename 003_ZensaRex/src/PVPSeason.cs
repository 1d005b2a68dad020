using System.Linq;

/// <summary>
/// The player-versus-player seasons, fetched from the game server when first asked for.
/// </summary>
public class PVPSeason
{
	static PVPSeason _instance;
	public static PVPSeason Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new PVPSeason();
				_instance.RefreshMetaData();
			}
			return _instance;
		}
	}

	PVPSeasonMetaData[] _metaData;

	public void RefreshMetaData()
	{
		PVPSeasonService.MetaData(metaData =>
		{
			foreach (PVPSeasonMetaData season in metaData)
			{
				season.Initialise();
			}
			_metaData = metaData.OrderBy(season => season.startTimeObject).ToArray();
		}, error => UnityEngine.Debug.Log("PVPSeason: no metadata: " + error));
	}

	/// <summary>
	/// The season under way, else the next to start; null when there is none.
	/// </summary>
	public PVPSeasonMetaData GetCurrentMetaData()
	{
		if (_metaData == null)
		{
			return null;
		}
		return _metaData.FirstOrDefault(season => season.HasStarted && !season.HasFinished) ?? _metaData.FirstOrDefault(season => !season.HasStarted);
	}
}

/// <summary>
/// The player's player-versus-player standing this session, and the season's settings.
/// </summary>
public static class PVPSessionData
{
	public class Profile
	{
		public int? Stars;
		public int Rank;
	}

	public class Config
	{
		/// <summary>
		/// Ranks at or above this (lower numbers) can't lose points.
		/// </summary>
		public int HighestRankAtWhichYouCantLosePoints = 5;
	}

	public static Profile PlayerProfile = new Profile();
	public static Config DynamicConfig = new Config();
}
