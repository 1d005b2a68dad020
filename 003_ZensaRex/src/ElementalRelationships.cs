using UnityEngine;

/// <summary>
/// How the elements stand to each other: each beats the next in the cycle FIRE, WIND, EARTH, ICE
/// and is beaten by the one before it. The multipliers come from the ElementalRelationships asset,
/// and for NEUTRAL from the World asset.
/// </summary>
public class ElementalRelationships : SingletonAsset<ElementalRelationships>
{
	/// <summary>
	/// An attack's element against the receiver's: NEUTRAL when either has none.
	/// </summary>
	public enum eRelativeStrength
	{
		NEUTRAL,
		SAME,
		STRONGER,
		WEAKER
	}

	public float _StrongMultiplier = 1.5f;
	public float _WeakMultiplier = 0.5f;

	static readonly WarriorClan.eClan[] Cycle = { WarriorClan.eClan.FIRE, WarriorClan.eClan.WIND, WarriorClan.eClan.EARTH, WarriorClan.eClan.ICE };

	public eRelativeStrength GetRelativeStrength(WarriorClan.eClan zReceiver, WarriorClan.eClan zAttacker)
	{
		int attacker = System.Array.IndexOf(Cycle, zAttacker), receiver = System.Array.IndexOf(Cycle, zReceiver);
		if (attacker < 0 || receiver < 0)
		{
			return eRelativeStrength.NEUTRAL;
		}
		if (attacker == receiver)
		{
			return eRelativeStrength.SAME;
		}
		if ((attacker + 1) % Cycle.Length == receiver)
		{
			return eRelativeStrength.STRONGER;
		}
		return (receiver + 1) % Cycle.Length == attacker ? eRelativeStrength.WEAKER : eRelativeStrength.SAME;
	}

	/// <summary>
	/// What an attack's elemental damage is multiplied by against the receiver: the world's neutral
	/// multiplier when either has no element.
	/// </summary>
	public float GetAlignmentModifier(WarriorClan.eClan zReceiver, WarriorClan.eClan zAttacker)
	{
		switch (GetRelativeStrength(zReceiver, zAttacker))
		{
			case eRelativeStrength.STRONGER: return _StrongMultiplier;
			case eRelativeStrength.WEAKER: return _WeakMultiplier;
			case eRelativeStrength.NEUTRAL: return World.Instance._NeutralElementalAlignmentMultiplier;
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
