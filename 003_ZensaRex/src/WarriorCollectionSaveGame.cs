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

	/// <summary>
	/// Whether the player owns a warrior of this kind; never for a null one.
	/// </summary>
	public bool IsCollected(CollectibleWarriorStats zStats)
	{
		return zStats != null && _warriors.Exists(warrior => warrior._StatsId == zStats.Id);
	}

	public List<CollectibleWarrior> GetWarriors()
	{
		return _warriors;
	}

	/// <summary>
	/// The warrior with that id of its own, or else the first owned of that kind (the warrior book
	/// names warriors by their stats asset's Id); null when the player has neither.
	/// </summary>
	public CollectibleWarrior GetWarrior(string zId)
	{
		return _warriors.Find(warrior => warrior._UniqueId == zId) ?? _warriors.Find(warrior => warrior._StatsId == zId);
	}
}
