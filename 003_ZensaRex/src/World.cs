/// <summary>
/// The game world's settings, from the World asset.
/// </summary>
public class World : SingletonAsset<World>
{
	public int _FacebookLoginReward;

	/// <summary>
	/// Gems given for logging in with Facebook.
	/// </summary>
	public int FacebookLoginReward
	{
		get { return _FacebookLoginReward; }
	}
}
