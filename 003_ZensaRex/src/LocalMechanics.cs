// The mechanics of the player's specials. A tactic sets a mechanic's values when it is first
// activated and queues it; the fight runs it from the queue, and it applies them to the warriors.

/// <summary>
/// An elemental attack buff (or a defence buff) on a side's front warrior for _NumberOfTurns turns.
/// </summary>
public abstract class ElementalBuffMechanic : Mechanic
{
	public float _BuffPercentage;
	public int _NumberOfTurns;

	RuntimeWarriorStats.WarriorState _buffed;
	float _added;

	protected virtual WarriorType Side { get { return WarriorType.Local; } }
	protected virtual bool Defence { get { return false; } }

	protected override void Apply()
	{
		_buffed = Stats.GetActive(Side);
		float added = Defence ? _BuffPercentage : _buffed.ElementalAttack * _BuffPercentage;
		Change(added);
		_added += added;
		LastFor(_NumberOfTurns);
	}

	void Change(float zAmount)
	{
		if (Defence) _buffed.ElementalDefence += zAmount; else _buffed.ElementalAttack += zAmount;
	}

	protected override void EffectEnded()
	{
		Change(-_added);
		_added = 0f;
	}
}

/// <summary>
/// A poison that Side puts on the other side's front warrior (or all its warriors), hurting it
/// each turn until its turns run out.
/// </summary>
public abstract class PoisonMechanic : Mechanic
{
	protected virtual WarriorType Side { get { return WarriorType.Local; } }
	protected virtual bool AllWarriors { get { return false; } }

	public float DamagePerTurn { get; private set; }

	/// <summary>
	/// Each turn a fraction zFraction of the attack of Side's front warrior.
	/// </summary>
	protected void Poison(float zFraction, int zTurns)
	{
		DamagePerTurn = zFraction * Stats.GetAttack(Side);
		LastFor(zTurns);
	}

	protected override void Tick()
	{
		WarriorType poisoned = RuntimeWarriorStats.Other(Side);
		if (!AllWarriors)
		{
			Stats.ApplyDamage(poisoned, DamagePerTurn, 0f, string.Empty, true);
			return;
		}
		foreach (RuntimeWarriorStats.WarriorState warrior in Stats.GetWarriors(poisoned).FindAll(w => w.Health > 0f))
		{
			Hurt(warrior, DamagePerTurn);
		}
	}
}

public class LocalAirStrike : Mechanic
{
	public float _PercentageDamageDone;
	public float _AirStrikeDelay;

	protected override void Apply()
	{
		Strike(WarriorType.Local, _PercentageDamageDone);
	}
}

public class LocalBerserker : Mechanic
{
	public float _Strength;
	public float _PercentageOfDamageDoneGivenToSelf;

	protected override void Apply()
	{
		Hurt(Stats.GetActive(WarriorType.Local), Strike(WarriorType.Local, _Strength) * _PercentageOfDamageDoneGivenToSelf);
	}
}

/// <summary>
/// Waits for the opponent's next attack: a standard attack is cut and struck back.
/// </summary>
public class LocalCounterBlow : Mechanic
{
	public float _Strength;
	public float _OpponentDamageMultiplier;

	/// <summary>
	/// The opponent's attack is cut to this fraction while the counter blow waits.
	/// </summary>
	public float OpponentAttackMultiplier
	{
		get { return _OpponentDamageMultiplier; }
	}

	/// <summary>
	/// How the waiting counter blow was used up: by a special or by a standard attack.
	/// </summary>
	public bool UsedOnSpecial { get; private set; }
	public bool UsedOnStandardAttack { get; private set; }

	protected override void Apply()
	{
		UsedOnSpecial = UsedOnStandardAttack = false;
		OpponentAttackMechanic.Instance._LocalCounterBlowActive = true;
	}

	public void EnemyDoingSpecialAttack()
	{
		UsedOnSpecial = true;
	}

	public void EnemyDoingStandardAttack()
	{
		UsedOnStandardAttack = true;
		Strike(WarriorType.Local, _Strength);
	}
}

/// <summary>
/// A charged warrior's shock storm weakens the opponent's next regular attack and uses the charge up.
/// </summary>
public class LocalShockStorm : Mechanic
{
	public float OpponentAttackStrengthMultiplier = 0.5f;

	public void OpponentRegularAttack()
	{
		RuntimeWarriorStats.Instance.GetActive(WarriorType.Local).Charged = false;
	}
}

public class LocalDisrupt : Mechanic
{
	public float _FirstHitDamagePercenrage;
	public float _SecondHitDamagePercentage;

	protected override void Apply()
	{
		Strike(WarriorType.Local, _FirstHitDamagePercenrage);
		Strike(WarriorType.Local, _SecondHitDamagePercentage);
	}
}

public class LocalElementalAOE : Mechanic
{
	public float _PercentageDamageDoneToCurrentOpponent;
	public float _PercentDamageDoneToOffscreenOpponent1;
	public float _PercentDamageDoneToOffscreenOpponent2;

	protected override void Apply()
	{
		AreaStrike(WarriorType.Local, _PercentageDamageDoneToCurrentOpponent, _PercentDamageDoneToOffscreenOpponent1, _PercentDamageDoneToOffscreenOpponent2);
	}
}

public class LocalElementalAttack : Mechanic
{
	public float _Strength;

	protected override void Apply()
	{
		Strike(WarriorType.Local, _Strength);
	}
}

public class LocalElementalAttackBuffEarth : ElementalBuffMechanic
{
}

public class LocalElementalAttackBuffFire : ElementalBuffMechanic
{
}

public class LocalElementalAttackBuffIce : ElementalBuffMechanic
{
}

public class LocalElementalAttackBuffWind : ElementalBuffMechanic
{
}

public abstract class LocalElementalDefenseBuff : ElementalBuffMechanic
{
	protected override bool Defence { get { return true; } }
}

public class LocalElementalDefenseBuffEarth : LocalElementalDefenseBuff
{
}

public class LocalElementalDefenseBuffFire : LocalElementalDefenseBuff
{
}

public class LocalElementalDefenseBuffIce : LocalElementalDefenseBuff
{
}

public class LocalElementalDefenseBuffWind : LocalElementalDefenseBuff
{
}

/// <summary>
/// Heals the player's front warrior each turn by a fraction of its attack.
/// </summary>
public class LocalHeal : Mechanic
{
	public float _HealPerTurn;
	public int _Turns;

	protected override void Apply()
	{
		LastFor(_Turns);
	}

	protected override void Tick()
	{
		Heal(Stats.GetActive(WarriorType.Local), _HealPerTurn * Stats.GetAttack(WarriorType.Local));
	}
}

public class LocalHealWeakest : Mechanic
{
	public float _MainHealMultiplier;
	public float _WeakestHealMultiplier;

	protected override void Apply()
	{
		HealFrontAndWeakest(WarriorType.Local, _MainHealMultiplier, _WeakestHealMultiplier);
	}
}

public class LocalHeartAttack : Mechanic
{
	public float _Strength;
	public float _PercentageOfDamageDoneAsHeal;

	protected override void Apply()
	{
		Heal(Stats.GetActive(WarriorType.Local), Strike(WarriorType.Local, _Strength) * _PercentageOfDamageDoneAsHeal);
	}
}

/// <summary>
/// Raises the side's front warrior's physical armour for its turns.
/// </summary>
public abstract class PhantomShieldMechanic : Mechanic
{
	public int _Turns;
	public float _PhysicalArmourBoostAmount;

	RuntimeWarriorStats.WarriorState _shielded;

	protected virtual WarriorType Side { get { return WarriorType.Local; } }

	protected override void Apply()
	{
		_shielded = Stats.GetActive(Side);
		_shielded.ArmourReduction += _PhysicalArmourBoostAmount;
		LastFor(_Turns);
	}

	protected override void EffectEnded()
	{
		_shielded.ArmourReduction -= _PhysicalArmourBoostAmount;
	}
}

public class LocalPhantomShield : PhantomShieldMechanic
{
}

public class LocalPoison : PoisonMechanic
{
	public float _DamagePerTurn;
	public int _Turns;

	protected override void Apply()
	{
		Poison(_DamagePerTurn, _Turns);
	}
}

public class LocalPoisonAOE : LocalPoison
{
	protected override bool AllWarriors { get { return true; } }
}

public class LocalPoisonDart : LocalPoison
{
}

public class LocalStealthStrike : Mechanic
{
	public float _Strength;

	protected override void Apply()
	{
		Strike(WarriorType.Local, _Strength);
	}
}

/// <summary>
/// Strikes with a strength for each living team mate; the striker takes a share of the damage.
/// </summary>
public class LocalTeamBerserker : Mechanic
{
	public float[] _Strength;
	public float _PercentageOfDamageDoneGivenToSelf;

	protected override void Apply()
	{
		TeamStrike(WarriorType.Local, _Strength, _PercentageOfDamageDoneGivenToSelf);
	}
}
