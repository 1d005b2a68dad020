using System;

/// <summary>
/// A warrior the player owns: its experience level and its training.
/// </summary>
[Serializable]
public class CollectibleWarrior
{
	/// <summary>
	/// Which collectible warrior this is, by its stats asset's Id.
	/// </summary>
	public string _StatsId;
	/// <summary>
	/// This warrior's own id among the player's warriors.
	/// </summary>
	public string _UniqueId;
	public int _XpLevel = 1;
	public int _MaxXpLevel = 1;
	public int _Xp;
	public int _XpToNextLevel;
	/// <summary>
	/// When the running upgrade finishes; MinValue when there is none.
	/// </summary>
	public DateTime _UpgradeFinishTime = DateTime.MinValue;

	public CollectibleWarrior()
	{
	}

	/// <summary>
	/// A warrior of this kind that the player doesn't own, as the warrior book shows it.
	/// </summary>
	public CollectibleWarrior(CollectibleWarriorStats zStats)
	{
		_StatsId = zStats.Id;
	}

	public CollectibleWarriorStats Stats
	{
		get { return WarriorCollection.GetWarriorStats(_StatsId); }
	}

	/// <summary>
	/// The warrior's first outfit: an owned warrior has no rank-ups to change it.
	/// </summary>
	public WarriorOutfit Outfit
	{
		get { return Stats._Visuals.Outfit(0); }
	}

	public SpecialSettings Special
	{
		get { return Stats._Special; }
	}

	public Tactic GetTactic()
	{
		return Stats != null ? Stats._Tactic : Tactic.None;
	}

	public bool IsAtMaxXpLevel
	{
		get { return _XpLevel >= _MaxXpLevel; }
	}

	/// <summary>
	/// Has the experience for its next level.
	/// </summary>
	public bool ReadyToTrain
	{
		get { return !IsAtMaxXpLevel && _Xp >= _XpToNextLevel; }
	}

	public bool IsUpgrading
	{
		get { return _UpgradeFinishTime != DateTime.MinValue && DateTime.UtcNow < _UpgradeFinishTime; }
	}

	public bool IsUpgradeComplete
	{
		get { return _UpgradeFinishTime != DateTime.MinValue && DateTime.UtcNow >= _UpgradeFinishTime; }
	}
}
