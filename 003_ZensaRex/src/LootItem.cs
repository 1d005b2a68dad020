using UnityEngine;

/// <summary>
/// A piece of loot in a fight, worth _Value times its multiplier. Collecting it applies it; each
/// kind applies its own type of loot.
/// </summary>
public class LootItem : MonoBehaviour
{
	public LootType _Type;
	public float _Value;

	protected float _multiplier = 1f;

	public virtual void ApplyCollection()
	{
	}

	/// <summary>
	/// Where the item goes when it is collected.
	/// </summary>
	public virtual void SetTargetTransform(Transform targetTransform)
	{
	}
}

/// <summary>
/// Loot that boosts a warrior's stats.
/// </summary>
public class WarriorStatBoostLootItem : LootItem
{
	public WarriorStatModifiers _StatModifiers = new WarriorStatModifiers();
}

/// <summary>
/// Loot that gives a trinket, named by its asset.
/// </summary>
public class TrinketLootItem : LootItem
{
	public string _TrinketAssetName;
}

/// <summary>
/// Loot that boosts one of the fight's score stats.
/// </summary>
public class StatsBoostLootItem : LootItem
{
	public FightStatsDisplay.FightStatType _ScoreStat;
}
