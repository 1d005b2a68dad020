/// <summary>
/// The game world's settings, from the World asset.
/// </summary>
public class World : SingletonAsset<World>
{
	public int _FacebookLoginReward;
	/// <summary>
	/// Elemental damage's multiplier when the attacker or the receiver has no element.
	/// </summary>
	public float _NeutralElementalAlignmentMultiplier = 1f;
	/// <summary>
	/// The hearts to collect in each map's fights.
	/// </summary>
	public MapStats.HeartCollectionSetup[] _HeartCollectionSetups = new MapStats.HeartCollectionSetup[0];

	/// <summary>
	/// Gems given for logging in with Facebook.
	/// </summary>
	public int FacebookLoginReward
	{
		get { return _FacebookLoginReward; }
	}

	/// <summary>
	/// The heart collection of a map's fights; zProgress through the map (0 to 1) doesn't change it.
	/// A map past the last listed takes the last; none listed gives an empty setup.
	/// </summary>
	public MapStats.HeartCollectionSetup SampleHeartCollectionSetup(int zMapIndex, float zProgress)
	{
		if (_HeartCollectionSetups.Length == 0)
		{
			return new MapStats.HeartCollectionSetup();
		}
		return _HeartCollectionSetups[System.Math.Min(System.Math.Max(zMapIndex, 0), _HeartCollectionSetups.Length - 1)];
	}
}
