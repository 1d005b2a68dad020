/*
 * Keeps a count per consumable type in a Data object that is written into and read from
 * SaveGameData. AddConsumable changes a count and flags GameDataChanged, as ResetGameData does
 * when it empties the counts.
 */
using System.Collections.Generic;
using UnityEngine;

public enum ConsumableTypeEnum
{
	PerfectStrike,
	ManaChunk
}

/// <summary>
/// How many of each consumable the player holds.
/// </summary>
public class ConsumablesSaveGame : ISaveable
{
	public class Data
	{
		public Dictionary<ConsumableTypeEnum, int> _Counts = new Dictionary<ConsumableTypeEnum, int>();
	}

	static ConsumablesSaveGame _instance;
	public static ConsumablesSaveGame Instance
	{
		get { return _instance ?? (_instance = new ConsumablesSaveGame()); }
	}

	Data _data = new Data();

	public bool GameDataChanged { get; set; }

	int GetCount(ConsumableTypeEnum zType)
	{
		int count;
		// A type never added reads as zero.
		return _data._Counts.TryGetValue(zType, out count) ? count : 0;
	}

	/// <summary>
	/// zSource says where they came from.
	/// </summary>
	public void AddConsumable(ConsumableTypeEnum zType, string zSource, int zCount)
	{
		// zCount is added as given, so a negative one lowers the count: holding 2 and adding 3
		// leaves 5.
		_data._Counts[zType] = GetCount(zType) + zCount;
		GameDataChanged = true;
		Debug.Log("Consumables: " + zCount + " " + zType + " from " + zSource);
	}

	public bool LoadGameData(SaveGameData zLoadedData)
	{
		// A save without consumables starts with no counts, and the method then returns false.
		_data = zLoadedData.consumables ?? new Data();
		return zLoadedData.consumables != null;
	}

	public void SaveGameData(SaveGameData zDataToSave)
	{
		// The save data gets this Data object itself.
		zDataToSave.consumables = _data;
	}

	public void ResetGameData()
	{
		_data = new Data();
		GameDataChanged = true;
	}

	public void MigrateSaveGame()
	{
	}

	public void InitialiseSaveable()
	{
	}
}
