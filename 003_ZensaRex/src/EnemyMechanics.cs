// The mechanics of the enemies' specials. An enemy special setting pushes its values into its
// mechanic at the special's level; the fight runs it from the queue, and it applies them to the
// warriors.

public class EnemyAirStrike : Mechanic
{
	public float _PercentageDamageDone;
	public float _AirStrikeDelay;

	protected override void Apply()
	{
		Strike(WarriorType.Opponent, _PercentageDamageDone);
	}
}

public class EnemyBerserker : Mechanic
{
	public float _Strength;
	public float _PercentageOfDamageDoneGivenToSelf;

	protected override void Apply()
	{
		Hurt(Stats.GetActive(WarriorType.Opponent), Strike(WarriorType.Opponent, _Strength) * _PercentageOfDamageDoneGivenToSelf);
	}
}

public class EnemyCounterBlow : Mechanic
{
	public enum eMode
	{
		Part1,
		Part2
	}

	public float _Strength;
	public float _PlayerDamageMultiplier;
	public eMode _Mode;

	protected override void Apply()
	{
		Strike(WarriorType.Opponent, _Strength);
	}
}

public class EnemyDisrupt : Mechanic
{
	public float _FirstHitDamagePercentage;
	public float _SecondHitDamagePercentage;

	protected override void Apply()
	{
		Strike(WarriorType.Opponent, _FirstHitDamagePercentage);
		Strike(WarriorType.Opponent, _SecondHitDamagePercentage);
	}
}

public class EnemyElemental : Mechanic
{
	public float _Strength;

	protected override void Apply()
	{
		Strike(WarriorType.Opponent, _Strength);
	}
}

public class EnemyElementalAOE : Mechanic
{
	public bool _AlwaysTrigger;
	public float _PercentageDamageDoneToCurrentWarrior;
	public float _PercentDamageDoneToOffscreenWarrior1;
	public float _PercentDamageDoneToOffscreenWarrior2;

	protected override void Apply()
	{
		AreaStrike(WarriorType.Opponent, _PercentageDamageDoneToCurrentWarrior, _PercentDamageDoneToOffscreenWarrior1, _PercentDamageDoneToOffscreenWarrior2);
	}
}

public class EnemyElementalAttackBuff : ElementalBuffMechanic
{
	protected override WarriorType Side { get { return WarriorType.Opponent; } }
}

public class EnemyElementalDefenseBuff : ElementalBuffMechanic
{
	protected override WarriorType Side { get { return WarriorType.Opponent; } }
	protected override bool Defence { get { return true; } }
}

/// <summary>
/// Heals the opponent's front warrior each turn by a fraction of its attack.
/// </summary>
public class EnemyHeal : Mechanic
{
	public float _HeartGainedAsPecentageOfAttack;
	public int _NumberOfTurns;

	protected override void Apply()
	{
		LastFor(_NumberOfTurns);
	}

	protected override void Tick()
	{
		Heal(Stats.GetActive(WarriorType.Opponent), _HeartGainedAsPecentageOfAttack * Stats.GetAttack(WarriorType.Opponent));
	}
}

public class EnemyHealWeakest : Mechanic
{
	public float _MainHeartGainedAsPecentageOfAttack;
	public float _WeakestHeartGainedAsPecentageOfAttack;

	protected override void Apply()
	{
		HealFrontAndWeakest(WarriorType.Opponent, _MainHeartGainedAsPecentageOfAttack, _WeakestHeartGainedAsPecentageOfAttack);
	}
}

public class EnemyHeartAttack : Mechanic
{
	public float _Strength;
	public float _PercentageOfDamageDoneGivenToHeal;

	protected override void Apply()
	{
		Heal(Stats.GetActive(WarriorType.Opponent), Strike(WarriorType.Opponent, _Strength) * _PercentageOfDamageDoneGivenToHeal);
	}
}

/// <summary>
/// Drains the player's mana, and heals the opponent's front warrior by a fraction of its attack.
/// </summary>
public class EnemyManaDrain : Mechanic
{
	public int _ManaChunksToDrain;
	public float _HealthGainedAsPecentageOfAttack;

	protected override void Apply()
	{
		TacticsMechanic.Instance.RemoveMana(_ManaChunksToDrain);
		Heal(Stats.GetActive(WarriorType.Opponent), _HealthGainedAsPecentageOfAttack * Stats.GetAttack(WarriorType.Opponent));
	}
}

public class EnemyPhantomShield : PhantomShieldMechanic
{
	protected override WarriorType Side { get { return WarriorType.Opponent; } }
}

public class EnemyPoison : PoisonMechanic
{
	public int _Turns;
	public float _DamagePerTurnAsPercentOfAttack;

	protected override WarriorType Side { get { return WarriorType.Opponent; } }

	/// <summary>
	/// Poisons the player's front warrior for _Turns turns, each a fraction of the opponent's attack
	/// as struck with zSkill.
	/// </summary>
	public void ApplyPoison(float zSkill)
	{
		Poison(zSkill * _DamagePerTurnAsPercentOfAttack, _Turns);
	}

	protected override void Apply()
	{
		ApplyPoison(1f);
	}
}

public class EnemyPoisonAOE : EnemyPoison
{
	protected override bool AllWarriors { get { return true; } }
}

public class EnemyPoisonDart : EnemyPoison
{
}

/// <summary>
/// Brings the opponent's first fallen warrior back with a share of its health.
/// </summary>
public class EnemyResurrection : Mechanic
{
	public float _AmountOfHealthToRestore;

	protected override void Apply()
	{
		RuntimeWarriorStats.WarriorState fallen = Stats.GetWarriors(WarriorType.Opponent).Find(w => w.Health <= 0f);
		if (fallen != null)
		{
			fallen.Health = fallen.MaxHealth * _AmountOfHealthToRestore;
		}
	}
}

public class EnemyStealth : Mechanic
{
	public float _Strength;

	protected override void Apply()
	{
		Strike(WarriorType.Opponent, _Strength);
	}
}

/// <summary>
/// Strikes with a strength for each living team mate; the striker takes a share of the damage.
/// </summary>
public class EnemyTeamBerserker : Mechanic
{
	public float[] _Strength;
	public float _PercentageOfDamageDoneGivenToSelf;

	protected override void Apply()
	{
		TeamStrike(WarriorType.Opponent, _Strength, _PercentageOfDamageDoneGivenToSelf);
	}
}
