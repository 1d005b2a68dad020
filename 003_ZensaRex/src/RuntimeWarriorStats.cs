using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The fighting warriors' state while a fight runs: each side's warriors with their health,
/// attacks, element, armour, talismans and effects, and which warrior of each side is in front.
/// SetUpFight reads them from FightInfo when a fight begins.
/// </summary>
public class RuntimeWarriorStats : LazilyCreatedSceneSingleton<RuntimeWarriorStats>
{
	public class WarriorState
	{
		public float Health;
		public float MaxHealth;
		public float Attack;
		public float ElementalAttack;
		public float SpecialMultiplier = 1f;
		public float ArmourReduction;
		public float ElementalDefence;
		public WarriorClan.eClan Clan;
		public bool Stunned;
		public bool Charged;
		public bool ArmourBroken;
		public List<Trinket> Trinkets = new List<Trinket>();
		/// <summary>
		/// Damage past the warrior's health from the hit that killed it.
		/// </summary>
		public float OverflowDamage;
	}

	readonly Dictionary<WarriorType, List<WarriorState>> _sides = new Dictionary<WarriorType, List<WarriorState>>
	{
		{ WarriorType.Local, new List<WarriorState>() },
		{ WarriorType.Opponent, new List<WarriorState>() }
	};

	public int LocalWarriorIndex { get; set; }
	public int OpponentWarriorIndex { get; set; }

	/// <summary>
	/// Tags the analytics of the turn under way.
	/// </summary>
	public string TacticId { get; set; }

	public void SetUpFight()
	{
		_sides[WarriorType.Local] = (FightInfo.YourWarriors ?? new List<CollectibleWarrior>()).Select(Local).ToList();
		_sides[WarriorType.Opponent] = (FightInfo.OpponentWarriors ?? new List<OpponentWarrior>()).Select(Opponent).ToList();
		LocalWarriorIndex = 0;
		OpponentWarriorIndex = 0;
	}

	static WarriorState Local(CollectibleWarrior zWarrior)
	{
		PlayerFightSettings settings = PlayerFightSettings.FromCollectibleWarrior(zWarrior);
		CollectibleWarriorStats stats = zWarrior.Stats;
		WarriorCollection.ArmourLevel armour = stats != null && stats.ArmourLevel != null ? stats.ArmourLevel.Level : null;
		return new WarriorState
		{
			Health = settings._NumHearts, MaxHealth = settings._NumHearts, Attack = settings._StrikeStrength, ElementalAttack = settings._ElementalAttack,
			SpecialMultiplier = stats != null ? stats._SpecialDeviation : 1f, Clan = stats != null ? stats._Clan : WarriorClan.eClan.NEUTRAL,
			ArmourReduction = armour != null ? armour._DamageReduction : 0f
		};
	}

	static WarriorState Opponent(OpponentWarrior zWarrior)
	{
		OpponentFightSettings settings = zWarrior._OpponentFightSettings;
		WarriorCollection.ArmourLevel armour = settings._ArmourLevel != null ? settings._ArmourLevel.Level : null;
		List<Trinket> trinkets = Enumerable.Range(0, zWarrior._TrinketAssetNames.Count).Select(zWarrior.GetTrinket).Where(t => t != null).ToList();
		return new WarriorState
		{
			Health = zWarrior.GetStat(WarriorStat.HEALTH), MaxHealth = zWarrior.GetStat(WarriorStat.HEALTH),
			Attack = zWarrior.GetStat(WarriorStat.ATTACK), ElementalAttack = zWarrior.GetStat(WarriorStat.ELEMENTAL_ATTACK),
			SpecialMultiplier = settings._SpecialAttack == 0 ? 1f : settings._SpecialAttack, Clan = settings._Elemental,
			ArmourReduction = armour != null ? armour._DamageReduction : 0f, Trinkets = trinkets
		};
	}

	static WarriorType Side(WarriorType zType)
	{
		return zType == WarriorType.Local ? WarriorType.Local : WarriorType.Opponent;
	}

	public static WarriorType Other(WarriorType zType)
	{
		return Side(zType) == WarriorType.Local ? WarriorType.Opponent : WarriorType.Local;
	}

	public List<WarriorState> GetWarriors(WarriorType zType)
	{
		return _sides[Side(zType)];
	}

	/// <summary>
	/// The side's warrior in front.
	/// </summary>
	public WarriorState GetActive(WarriorType zType)
	{
		return GetWarriors(zType)[Side(zType) == WarriorType.Local ? LocalWarriorIndex : OpponentWarriorIndex];
	}

	public float GetSpecialMultiplier(WarriorType zType) { return GetActive(zType).SpecialMultiplier; }
	public float GetAttack(WarriorType zType) { return GetActive(zType).Attack; }
	public float GetElementalAttack(WarriorType zType) { return GetActive(zType).ElementalAttack; }
	public float GetHealth(WarriorType zType) { return GetActive(zType).Health; }
	public float GetMaxHealth(WarriorType zType) { return GetActive(zType).MaxHealth; }
	public WarriorClan.eClan GetElemental(WarriorType zType) { return GetActive(zType).Clan; }
	public WarriorClan.eClan GetElemental(WarriorType zType, int zIndex) { return GetWarriors(zType)[zIndex].Clan; }
	public float GetElementalDefence(WarriorType zType) { return GetActive(zType).ElementalDefence; }
	public bool GetIsCharged(WarriorType zType) { return GetActive(zType).Charged; }
	public bool GetIsStunned(WarriorType zType, int zIndex) { return GetWarriors(zType)[zIndex].Stunned; }

	/// <summary>
	/// The part of a physical hit that gets through the side's armour.
	/// </summary>
	public float GetPhysicalDamageProportionAfterArmour(WarriorType zType)
	{
		return 1f - GetActive(zType).ArmourReduction;
	}

	// The front warrior's talismans add up their chances and amounts.
	float Talismans(WarriorType zType, System.Func<Trinket, float> zEffect) { return GetActive(zType).Trinkets.Sum(zEffect); }
	public float GetPercentageChanceOfPerformingAdditionalDamage(WarriorType zType) { return Talismans(zType, t => t._AdditionalDamageChance); }
	public float GetPercentageAdditionalDamageToApply(WarriorType zType) { return Talismans(zType, t => t._AdditionalDamage); }
	public float GetPercentageChanceOfPerformingAdditionalPoisonDamage(WarriorType zType) { return Talismans(zType, t => t._PoisonChance); }
	public float GetAdditionalPoisonDamagePercentage(WarriorType zType) { return Talismans(zType, t => t._PoisonDamage); }
	public int GetAdditionalPoisonDamageNumberOfTurns(WarriorType zType) { return (int)Talismans(zType, t => t._PoisonTurns); }
	public float GetPercentageChanceOfStealingMana(WarriorType zType) { return Talismans(zType, t => t._StealManaChance); }
	public bool WarriorShouldApplyRemainingDamageToNextAdversary(WarriorType zType) { return GetActive(zType).Trinkets.Any(t => t._OverflowToNextAdversary); }
	public bool TeamShouldReceiveRemainingDamageAsHealth(WarriorType zType) { return GetActive(zType).Trinkets.Any(t => t._OverflowAsTeamHealth); }

	public bool IsArmourBroken(WarriorType zType, int zIndex) { return GetWarriors(zType)[zIndex].ArmourBroken; }

	/// <summary>
	/// Whether warrior zIndex of the side carries the talisman of that asset name.
	/// </summary>
	public bool WarriorHasTrinket(WarriorType zType, int zIndex, string zTrinket)
	{
		return !string.IsNullOrEmpty(zTrinket) && GetWarriors(zType)[zIndex].Trinkets.Any(t => t.GetAssetName() == zTrinket || t.name == zTrinket);
	}

	public bool WarriorWillDieFromDamage(WarriorType zType, float zDamage)
	{
		return GetHealth(zType) - zDamage <= 0f;
	}

	/// <summary>
	/// Takes the whole hit, zDamage with its elemental part zElementalDamage, off the side's front
	/// warrior; what goes past its health is kept as overflow. zShow announces it over the warrior.
	/// </summary>
	public void ApplyDamage(WarriorType zType, float zDamage, float zElementalDamage, string zElementalDamageString, bool zShow)
	{
		WarriorState warrior = GetActive(zType);
		if (zShow && DamageAnnouncement.Instance != null)
		{
			DamageAnnouncement.Instance.Show(Side(zType), GetWarriors(zType).IndexOf(warrior), zDamage - zElementalDamage, zElementalDamage);
		}
		warrior.OverflowDamage = Mathf.Max(0f, zDamage - warrior.Health);
		warrior.Health = Mathf.Max(0f, warrior.Health - zDamage);
	}

	/// <summary>
	/// The overflow of the side's killed front warrior hits the next living warrior of that side.
	/// </summary>
	public void ApplyRemainingDamageToNextWarrior(WarriorType zType)
	{
		WarriorState killed = GetActive(zType);
		WarriorState next = GetWarriors(zType).FirstOrDefault(w => w != killed && w.Health > 0);
		if (next != null)
		{
			next.Health = Mathf.Max(0f, next.Health - killed.OverflowDamage);
		}
		killed.OverflowDamage = 0f;
	}

	/// <summary>
	/// The overflow of the other side's killed front warrior heals this side's living warriors, shared out.
	/// </summary>
	public void ApplyRemainingDamageToTeamAsHealth(WarriorType zType)
	{
		WarriorState killed = GetActive(Other(zType));
		List<WarriorState> living = GetWarriors(zType).Where(w => w.Health > 0).ToList();
		foreach (WarriorState warrior in living)
		{
			warrior.Health = Mathf.Min(warrior.MaxHealth, warrior.Health + killed.OverflowDamage / living.Count);
		}
		killed.OverflowDamage = 0f;
	}

	public bool IsLocalWarriorDead()
	{
		return GetHealth(WarriorType.Local) <= 0f;
	}

	public bool AreAllLocalWarriorsDead()
	{
		return GetWarriors(WarriorType.Local).All(w => w.Health <= 0f);
	}
}
