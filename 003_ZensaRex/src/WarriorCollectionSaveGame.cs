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

	/// <summary>
	/// The owned warriors by their stats asset's Id, the first one owned of each kind.
	/// </summary>
	public Dictionary<string, CollectibleWarrior> CollectionData
	{
		get
		{
			Dictionary<string, CollectibleWarrior> collection = new Dictionary<string, CollectibleWarrior>();
			foreach (CollectibleWarrior warrior in _warriors)
			{
				if (warrior._StatsId != null && !collection.ContainsKey(warrior._StatsId))
				{
					collection.Add(warrior._StatsId, warrior);
				}
			}
			return collection;
		}
	}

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
