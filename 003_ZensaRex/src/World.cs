/// <summary>
/// The game world's settings, from the World asset.
/// </summary>
public class World : SingletonAsset<World>
{
	/// <summary>
	/// What a grind match awards, at each award level.
	/// </summary>
	[System.Serializable]
	public class GrindMatchAward
	{
		public int _Gold;
		public int _XP;
	}

	[System.Serializable]
	public class GrindMatchData
	{
		public GrindMatchAward[] _Awards = new GrindMatchAward[0];
	}

	/// <summary>
	/// A map of the world; the maps are listed in the order they unlock.
	/// </summary>
	[System.Serializable]
	public class Map
	{
		public GrindMatchData _GrindMatchData = new GrindMatchData();
		/// <summary>
		/// The map's opponents at the easiest and at the hardest.
		/// </summary>
		public MapStats.OpponentStats _EasiestOpponent = new MapStats.OpponentStats();
		public MapStats.OpponentStats _HardestOpponent = new MapStats.OpponentStats();
	}

	public Map[] _Maps = new Map[0];
	public int _FacebookLoginReward;
	/// <summary>
	/// The fight environments a random location picks from.
	/// </summary>
	public string[] _Environments = new string[0];
	/// <summary>
	/// How many minutes the device's clock may differ from the server's.
	/// </summary>
	public float _AcceptableServerTimeDifference = 10f;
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

	/// <summary>
	/// An opponent of the map at zDifficulty, from 0 (its easiest) to 1 (its hardest).
	/// </summary>
	public MapStats.OpponentStats SampleOpponentStats(int zMapIndex, float zDifficulty)
	{
		Map map = _Maps[zMapIndex];
		return new MapStats.OpponentStats
		{
			_Health = UnityEngine.Mathf.Lerp(map._EasiestOpponent._Health, map._HardestOpponent._Health, zDifficulty),
			_PhysicalAttack = UnityEngine.Mathf.Lerp(map._EasiestOpponent._PhysicalAttack, map._HardestOpponent._PhysicalAttack, zDifficulty),
			_ElementalAttack = UnityEngine.Mathf.Lerp(map._EasiestOpponent._ElementalAttack, map._HardestOpponent._ElementalAttack, zDifficulty)
		};
	}

	/// <summary>
	/// One of the environments at random; zDefault when none is listed.
	/// </summary>
	public string RandomEnvironment(string zDefault)
	{
		return _Environments.Length > 0 ? _Environments[UnityEngine.Random.Range(0, _Environments.Length)] : zDefault;
	}
}
