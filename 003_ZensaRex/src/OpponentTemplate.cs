using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A kind of grind-match opponent: its looks, talismans, how its attack splits and varies, and
/// its special.
/// </summary>
public class OpponentTemplate : ScriptableObject
{
	public WarriorVisuals _Visuals;
	public List<string> _TrinketAssetNames = new List<string>();
	public float _ElementalRatio;
	public float _AttackVariance = 1f;
	public float _HealthVariance = 1f;
	public WarriorCollection.ArmourLevel.ArmourLevelReference _ArmourLevel;
	public bool _OverrideElemental;
	public WarriorClan.eClan _OverriddenElemental;
	public bool _OverrideManaEarnRate;
	public float _ManaEarnRate = 1.5f;
	public SpecialSettings _Special;
	public float _SpecialDeviation = 1f;

	public WarriorVisuals Visuals
	{
		get { return _Visuals; }
	}

	public WarriorCollection.ArmourLevel.ArmourLevelReference ArmourLevel
	{
		get { return _ArmourLevel; }
	}

	public SpecialSettings Special
	{
		get { return _Special; }
	}
}
