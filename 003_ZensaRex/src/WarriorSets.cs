using System;
using UnityEngine;

/// <summary>
/// The warrior book's sets, in the order the book shows them.
/// </summary>
public class WarriorSets : ScriptableObject
{
	public WarriorSet[] _SetList = new WarriorSet[0];
}

/// <summary>
/// A named set of collectible warriors; an empty place in the set is a null warrior.
/// </summary>
[Serializable]
public class WarriorSet
{
	public TranslatableString _Name;
	public TranslatableString _Description;
	public CollectibleWarriorStats[] _Warriors = new CollectibleWarriorStats[0];
}
