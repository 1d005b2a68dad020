using System;

/// <summary>
/// The player's side of a fight, from their lead warrior.
/// </summary>
[Serializable]
public class PlayerFightSettings
{
	public float _NumHearts = 3f;
	public float _StrikeStrength = 0.3f;
	public float _ElementalAttack;

	/// <summary>
	/// The warrior's stats at its level; defaults for a warrior with no stats.
	/// </summary>
	public static PlayerFightSettings FromCollectibleWarrior(CollectibleWarrior zWarrior)
	{
		PlayerFightSettings settings = new PlayerFightSettings();
		if (zWarrior.Stats != null)
		{
			CollectibleWarriorStats.WarriorStats stats = zWarrior.Stats.StatsAtUpgradeLevel(zWarrior._XpLevel);
			settings._NumHearts = stats._Health;
			settings._StrikeStrength = stats._PhysicalAttack;
			settings._ElementalAttack = stats._ElementalAttack;
		}
		return settings;
	}
}
