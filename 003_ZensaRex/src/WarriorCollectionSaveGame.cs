using System.Collections.Generic;

/// <summary>
/// The warriors the player owns.
/// </summary>
public class WarriorCollectionSaveGame
{
	static WarriorCollectionSaveGame _instance;
	public static WarriorCollectionSaveGame Instance
	{
		get { return _instance ?? (_instance = new WarriorCollectionSaveGame()); }
	}

	readonly List<CollectibleWarrior> _warriors = new List<CollectibleWarrior>();

	public List<CollectibleWarrior> GetWarriors()
	{
		return _warriors;
	}

	/// <summary>
	/// Null when the player has no warrior with that id.
	/// </summary>
	public CollectibleWarrior GetWarrior(string zUniqueId)
	{
		return _warriors.Find(warrior => warrior._UniqueId == zUniqueId);
	}
}
