using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The army: every collectible warrior, the ranks and the armour levels, from the ArmyReference
/// asset.
/// </summary>
public class ArmyReference : SingletonAsset<ArmyReference>
{
	public List<CollectibleWarriorStats> _AllCollectibleWarriors = new List<CollectibleWarriorStats>();
	public WarriorRank[] _WarriorRanks = new WarriorRank[0];
	public WarriorCollection.ArmourLevel[] _ArmourLevels = new WarriorCollection.ArmourLevel[0];

	public static ArmyReference Army
	{
		get { return Instance; }
	}

	public WarriorCollection.ArmourLevel GetArmourLevel(string zKey)
	{
		return Array.Find(_ArmourLevels, level => level._UniqueKey == zKey);
	}

	/// <summary>
	/// The armour level zSteps above the one with this key, kept within the list.
	/// </summary>
	public WarriorCollection.ArmourLevel IncreaseArmourLevel(string zKey, int zSteps)
	{
		int index = Array.FindIndex(_ArmourLevels, level => level._UniqueKey == zKey);
		return _ArmourLevels[Mathf.Clamp(index + zSteps, 0, _ArmourLevels.Length - 1)];
	}
}
