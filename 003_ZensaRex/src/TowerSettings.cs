/// <summary>
/// The tower's settings, from the TowerSettings asset.
/// </summary>
public class TowerSettings : SingletonAsset<TowerSettings>
{
	/// <summary>
	/// The leaderboard the tower's scores go to.
	/// </summary>
	public string _LeaderboardID = "tower";
}
