using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The talismans' part in a fight: it counts the turns and attacks that their effects go by.
/// </summary>
public class TrinketController
{
	static TrinketController _instance;
	public static TrinketController Instance
	{
		get { return _instance ?? (_instance = new TrinketController()); }
	}

	public int AdversaryTurns { get; private set; }
	public int Attacks { get; private set; }

	public void AdversaryTurnStarted()
	{
		AdversaryTurns++;
	}

	public void WarriorAboutToPerformAttack(WarriorType zAttacker, int zAttackerIndex, WarriorType zDefender, int zDefenderIndex)
	{
		Attacks++;
	}
}

public enum LootType
{
	Heart,
	PowerSegment,
	Gold,
	CraftingMaterial
}

/// <summary>
/// The loot that hits throw out around the warriors, which the player collects: loot is only
/// thrown while a mechanic runs, its amount going by the damage done.
/// </summary>
public class RadialLootController
{
	static RadialLootController _instance;
	public static RadialLootController Instance
	{
		get { return _instance ?? (_instance = new RadialLootController()); }
	}

	public bool MechanicRunning { get; private set; }
	/// <summary>
	/// Hits throw out no hearts, as in the tutorial fight.
	/// </summary>
	public bool _TurnOffHeartCollection;
	public readonly List<KeyValuePair<LootType, float>> Spawned = new List<KeyValuePair<LootType, float>>();

	public void OnMechanicStart()
	{
		MechanicRunning = true;
	}

	public void OnMechanicEnd()
	{
		MechanicRunning = false;
	}

	public void SpawnLoot(float zDamage, LootType zType)
	{
		if (zType == LootType.Heart && _TurnOffHeartCollection)
		{
			return;
		}
		Spawned.Add(new KeyValuePair<LootType, float>(zType, zDamage));
	}
}

/// <summary>
/// The coins laid out on the battlefield for the player to collect.
/// </summary>
public class LayoutLootController
{
	static LayoutLootController _instance;
	public static LayoutLootController Instance
	{
		get { return _instance ?? (_instance = new LayoutLootController()); }
	}

	/// <summary>
	/// No coins are laid out, as in the tutorial fight.
	/// </summary>
	public bool _TurnOffCoinCollection;
}

/// <summary>
/// Flashes the screen when the player's warrior is hit.
/// </summary>
public class HitWarriorScreenTintController : MonoBehaviour
{
	static HitWarriorScreenTintController _instance;
	public static HitWarriorScreenTintController instance
	{
		get { return _instance != null ? _instance : (_instance = new GameObject("HitWarriorScreenTint").AddComponent<HitWarriorScreenTintController>()); }
	}

	public int Flashes { get; private set; }

	public void TriggerAmpColorFlashEffect()
	{
		Flashes++;
	}
}
