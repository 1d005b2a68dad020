using System.Collections.Generic;

/// <summary>
/// The warriors the player owns, saved with the save game. A new player owns the army's first
/// kind of warrior.
/// </summary>
public class WarriorCollectionSaveGame : ISaveable
{
	static WarriorCollectionSaveGame _instance;
	public static WarriorCollectionSaveGame Instance
	{
		get { return _instance ?? (_instance = new WarriorCollectionSaveGame()); }
	}

	readonly List<CollectibleWarrior> _warriors = new List<CollectibleWarrior>();

	public bool GameDataChanged { get; set; }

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

	public bool LoadGameData(SaveGameData zLoadedData)
	{
		if (zLoadedData.warriors == null)
		{
			return false;
		}
		_warriors.Clear();
		_warriors.AddRange(zLoadedData.warriors);
		return true;
	}

	public void SaveGameData(SaveGameData zDataToSave)
	{
		zDataToSave.warriors = _warriors;
	}

	public void ResetGameData()
	{
		CollectibleWarriorStats first = ArmyReference.Army._AllCollectibleWarriors[0];
		_warriors.Clear();
		_warriors.Add(new CollectibleWarrior(first) { _UniqueId = first.Id + System.DateTime.UtcNow.ToFileTime() });
		GameDataChanged = true;
	}

	public void MigrateSaveGame()
	{
	}

	public void InitialiseSaveable()
	{
	}
}
