using System;

/// <summary>
/// The player's player-versus-player record.
/// </summary>
public class PVPSave
{
	/// <summary>
	/// How the player set up their side for player-versus-player fights.
	/// </summary>
	[Serializable]
	public class PVPCustomisationData
	{
	}

	static PVPSave _instance;
	public static PVPSave Instance
	{
		get { return _instance ?? (_instance = new PVPSave()); }
	}

	/// <summary>
	/// The best rank reached; lower is better, so it starts at the worst.
	/// </summary>
	public int HighestRankAchieved = int.MaxValue;
}
