// The mechanics of the enemies' specials. An enemy special setting pushes its values into its
// mechanic at the special's level; the fight runs it from the queue.

public class EnemyAirStrike : Mechanic
{
	public float _PercentageDamageDone;
	public float _AirStrikeDelay;
}

public class EnemyBerserker : Mechanic
{
	public float _Strength;
	public float _PercentageOfDamageDoneGivenToSelf;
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
}

public class EnemyDisrupt : Mechanic
{
	public float _FirstHitDamagePercentage;
	public float _SecondHitDamagePercentage;
}

public class EnemyElemental : Mechanic
{
	public float _Strength;
}

public class EnemyElementalAOE : Mechanic
{
	public bool _AlwaysTrigger;
	public float _PercentageDamageDoneToCurrentWarrior;
	public float _PercentDamageDoneToOffscreenWarrior1;
	public float _PercentDamageDoneToOffscreenWarrior2;
}

public class EnemyElementalAttackBuff : Mechanic
{
	public float _BuffPercentage;
	public int _NumberOfTurns;
}

public class EnemyElementalDefenseBuff : Mechanic
{
	public float _BuffPercentage;
	public int _NumberOfTurns;
}

public class EnemyHeal : Mechanic
{
	public float _HeartGainedAsPecentageOfAttack;
	public int _NumberOfTurns;
}

public class EnemyHealWeakest : Mechanic
{
	public float _MainHeartGainedAsPecentageOfAttack;
	public float _WeakestHeartGainedAsPecentageOfAttack;
}

public class EnemyHeartAttack : Mechanic
{
	public float _Strength;
	public float _PercentageOfDamageDoneGivenToHeal;
}

public class EnemyManaDrain : Mechanic
{
	public int _ManaChunksToDrain;
	public float _HealthGainedAsPecentageOfAttack;
}

public class EnemyPhantomShield : Mechanic
{
	public float _PhysicalArmourBoostAmount;
	public int _Turns;
}

public class EnemyPoison : Mechanic
{
	public int _Turns;
	public float _DamagePerTurnAsPercentOfAttack;

	/// <summary>
	/// The poison on the player's front warrior: damage each turn, and turns left.
	/// </summary>
	public float DamagePerTurn { get; private set; }
	public int TurnsLeft { get; private set; }

	/// <summary>
	/// Poisons the player's front warrior for _Turns turns, each a fraction of the opponent's attack
	/// as struck with zSkill.
	/// </summary>
	public void ApplyPoison(float zSkill)
	{
		DamagePerTurn = zSkill * RuntimeWarriorStats.Instance.GetAttack(WarriorType.Opponent) * _DamagePerTurnAsPercentOfAttack;
		TurnsLeft = _Turns;
	}
}

public class EnemyPoisonAOE : Mechanic
{
	public int _Turns;
	public float _DamagePerTurnAsPercentOfAttack;
}

public class EnemyPoisonDart : Mechanic
{
	public int _Turns;
	public float _DamagePerTurnAsPercentOfAttack;
}

public class EnemyResurrection : Mechanic
{
	public float _AmountOfHealthToRestore;
}

public class EnemyStealth : Mechanic
{
	public float _Strength;
}

public class EnemyTeamBerserker : Mechanic
{
	public float[] _Strength;
	public float _PercentageOfDamageDoneGivenToSelf;
}
