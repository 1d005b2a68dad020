using System;
using UnityEngine;

/// <summary>
/// A collectible warrior's definition: looks, clan, armour, special and stats by level.
/// </summary>
public class CollectibleWarriorStats : ScriptableObject
{
	[Serializable]
	public class WarriorStats
	{
		public float _PhysicalAttack;
		public float _ElementalAttack;
		public float _Health;
	}

	/// <summary>
	/// Whether the warrior can be had yet; the warrior book shows a coming-soon one only once owned.
	/// </summary>
	public enum eAvailability
	{
		Available,
		ComingSoon
	}

	public eAvailability _Availability;
	public WarriorVisuals _Visuals;
	public string _LeaderSkill;
	public int _WarriorRank;
	public int _SpecialStrength;
	public float _ElementalRatio;
	public float _AttackDeviation = 1f;
	public float _HealthDeviation = 1f;
	public float _SpecialDeviation = 1f;
	public WarriorClan.eClan _Clan;
	public WarriorCollection.ArmourLevel.ArmourLevelReference _ArmourLevel;
	public SpecialSettings _Special;
	/// <summary>
	/// The player's special when this warrior fights for them.
	/// </summary>
	public Tactic _Tactic = Tactic.None;
	/// <summary>
	/// Stats at level 1, and what each further level adds.
	/// </summary>
	public WarriorStats _BaseStats = new WarriorStats();
	public WarriorStats _StatsPerLevel = new WarriorStats();

	/// <summary>
	/// The asset's name.
	/// </summary>
	public string Id
	{
		get { return name; }
	}

	public WarriorCollection.ArmourLevel.ArmourLevelReference ArmourLevel
	{
		get { return _ArmourLevel; }
	}

	public SpecialSettings Special
	{
		get { return _Special; }
	}

	public WarriorStats StatsAtUpgradeLevel(int zLevel)
	{
		int levels = Mathf.Max(zLevel - 1, 0);
		return new WarriorStats
		{
			_PhysicalAttack = _BaseStats._PhysicalAttack + _StatsPerLevel._PhysicalAttack * levels,
			_ElementalAttack = _BaseStats._ElementalAttack + _StatsPerLevel._ElementalAttack * levels,
			_Health = _BaseStats._Health + _StatsPerLevel._Health * levels
		};
	}
}
