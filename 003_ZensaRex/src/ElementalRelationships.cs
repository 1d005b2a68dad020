using UnityEngine;

/// <summary>
/// How the elements stand to each other: each beats the next in the cycle FIRE, WIND, EARTH, ICE
/// and is beaten by the one before it; NEUTRAL stands evenly with all. The multipliers come from the
/// ElementalRelationships asset.
/// </summary>
public class ElementalRelationships : SingletonAsset<ElementalRelationships>
{
	public enum eRelativeStrength
	{
		Neutral,
		Strong,
		Weak
	}

	public float _StrongMultiplier = 1.5f;
	public float _WeakMultiplier = 0.5f;

	static readonly WarriorClan.eClan[] Cycle = { WarriorClan.eClan.FIRE, WarriorClan.eClan.WIND, WarriorClan.eClan.EARTH, WarriorClan.eClan.ICE };

	public eRelativeStrength GetRelativeStrength(WarriorClan.eClan zAttacker, WarriorClan.eClan zDefender)
	{
		int attacker = System.Array.IndexOf(Cycle, zAttacker), defender = System.Array.IndexOf(Cycle, zDefender);
		if (attacker < 0 || defender < 0 || attacker == defender)
		{
			return eRelativeStrength.Neutral;
		}
		if ((attacker + 1) % Cycle.Length == defender)
		{
			return eRelativeStrength.Strong;
		}
		return (defender + 1) % Cycle.Length == attacker ? eRelativeStrength.Weak : eRelativeStrength.Neutral;
	}

	public float GetMultiplier(WarriorClan.eClan zAttacker, WarriorClan.eClan zDefender)
	{
		switch (GetRelativeStrength(zAttacker, zDefender))
		{
			case eRelativeStrength.Strong: return _StrongMultiplier;
			case eRelativeStrength.Weak: return _WeakMultiplier;
			default: return 1f;
		}
	}
}

public static class ElementalBuffController
{
	/// <summary>
	/// The elemental part of a hit as shown over the warrior: "+12 FIRE"; empty for none.
	/// </summary>
	public static string GetElementalDamageString(WarriorClan.eClan zClan, float zElementalDamage)
	{
		return zElementalDamage > 0 && zClan != WarriorClan.eClan.NEUTRAL ? "+" + Mathf.RoundToInt(zElementalDamage) + " " + zClan : string.Empty;
	}
}

public static class RandomSkillModifier
{
	/// <summary>
	/// How well the opponent strikes: from 0.5 to 1, 1 being perfect.
	/// </summary>
	public static float Value
	{
		get { return Random.Range(0.5f, 1f); }
	}
}

/// <summary>
/// How much the opponent wants to make a regular strike, from the SpecialAISettings asset.
/// </summary>
public class SpecialAISettings : SingletonAsset<SpecialAISettings>
{
	public int _RegularStrikeKill = 10;
	public int _RegularStrikeSurvive = 1;
}
