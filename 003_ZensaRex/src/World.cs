using UnityEngine;

/// <summary>
/// The game world's settings, from the World asset.
/// </summary>
public class World : ScriptableObject
{
	public int _FacebookLoginReward;

	static World _instance;
	public static World Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = Resources.Load("World", typeof(World)) as World;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Gems given for logging in with Facebook.
	/// </summary>
	public int FacebookLoginReward
	{
		get { return _FacebookLoginReward; }
	}
}
