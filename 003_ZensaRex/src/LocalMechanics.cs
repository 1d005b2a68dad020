// The mechanics of the player's specials. A tactic sets a mechanic's values when it is first
// activated and queues it; the fight runs it from the queue.

public class LocalAirStrike : Mechanic
{
	public float _PercentageDamageDone;
	public float _AirStrikeDelay;
}

public class LocalBerserker : Mechanic
{
	public float _Strength;
	public float _PercentageOfDamageDoneGivenToSelf;
}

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

	public void EnemyDoingSpecialAttack()
	{
		UsedOnSpecial = true;
	}

	public void EnemyDoingStandardAttack()
	{
		UsedOnStandardAttack = true;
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
}

public class LocalElementalAOE : Mechanic
{
	public float _PercentageDamageDoneToCurrentOpponent;
	public float _PercentDamageDoneToOffscreenOpponent1;
	public float _PercentDamageDoneToOffscreenOpponent2;
}

public class LocalElementalAttack : Mechanic
{
	public float _Strength;
}

public class LocalElementalAttackBuffEarth : Mechanic
{
	public float _BuffPercentage;
	public int _NumberOfTurns;
}

public class LocalElementalAttackBuffFire : Mechanic
{
	public float _BuffPercentage;
	public int _NumberOfTurns;
}

public class LocalElementalAttackBuffIce : Mechanic
{
	public float _BuffPercentage;
	public int _NumberOfTurns;
}

public class LocalElementalAttackBuffWind : Mechanic
{
	public float _BuffPercentage;
	public int _NumberOfTurns;
}

public class LocalElementalDefenseBuffEarth : Mechanic
{
	public float _BuffPercentage;
	public int _NumberOfTurns;
}

public class LocalElementalDefenseBuffFire : Mechanic
{
	public float _BuffPercentage;
	public int _NumberOfTurns;
}

public class LocalElementalDefenseBuffIce : Mechanic
{
	public float _BuffPercentage;
	public int _NumberOfTurns;
}

public class LocalElementalDefenseBuffWind : Mechanic
{
	public float _BuffPercentage;
	public int _NumberOfTurns;
}

public class LocalHeal : Mechanic
{
	public float _HealPerTurn;
	public int _Turns;
}

public class LocalHealWeakest : Mechanic
{
	public float _MainHealMultiplier;
	public float _WeakestHealMultiplier;
}

public class LocalHeartAttack : Mechanic
{
	public float _Strength;
	public float _PercentageOfDamageDoneAsHeal;
}

public class LocalPhantomShield : Mechanic
{
	public int _Turns;
	public float _PhysicalArmourBoostAmount;
}

public class LocalPoison : Mechanic
{
	public float _DamagePerTurn;
	public int _Turns;
}

public class LocalPoisonAOE : Mechanic
{
	public float _DamagePerTurn;
	public int _Turns;
}

public class LocalPoisonDart : Mechanic
{
	public float _DamagePerTurn;
	public int _Turns;
}

public class LocalStealthStrike : Mechanic
{
	public float _Strength;
}

public class LocalTeamBerserker : Mechanic
{
	public float[] _Strength;
	public float _PercentageOfDamageDoneGivenToSelf;
}
