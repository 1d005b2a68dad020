using System;
using System.Diagnostics;

using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

/// <summary>
/// This class contains helper functions used to aid the economy in game stuff
/// </summary>
public class EconomyHelpers
{
	/// <summary>
	/// Scales the gold of award index 1 in the highest unlocked map's grind match; the product is
	/// truncated toward zero.
	/// </summary>
	public static int SoftCurrencyAtCurrentMapProgression( float multiplier )
	{
		// Ok, right here the "multiplier" is actually the maximum currency for the world progression but I've put it in currency multiple 
		// as it's only a tool for working out crop progression times
		return (int)(World.Instance._Maps[MapSaveGame.Instance.HighestMapUnlocked]._GrindMatchData._Awards[ 1 ]._Gold * multiplier);
	}

	public static int SoftCurrencyAtHighestMapProgression( float multiplier )
	{
		// Ok, right here the "multiplier" is actually the maximum currency for the world progression but I've put it in currency multiple 
		// as it's only a tool for working out crop progression times
		return (int)(World.Instance._Maps[World.Instance._Maps.Length -1 ]._GrindMatchData._Awards[ 1 ]._Gold * multiplier);
	}

	public static int XPAtCurrentMapProgression( float multiplier )
	{
		// Ok, right here the "multiplier" is actually the maximum XP for the world progression but I've put it in currency multiple 
		// as it's only a tool for working out crop progression times
		return (int)(World.Instance._Maps[MapSaveGame.Instance.HighestMapUnlocked]._GrindMatchData._Awards[ 1 ]._XP * multiplier);
	}

	/// <summary>
	/// Prices coins in tiers: 50 at 0.02 each, the next 500 at 0.01, the next 5000 at 0.005, each
	/// full tier costing five times the last.
	/// </summary>
	static public int HardCurrencyCostOfCoins( int coins, float multiplier )
	{
		float coinsPerGem = 0.02f;
		float maxCoinsAtThisCost = 50.0f;
		float cost = 0.0f;

		while( coins > 0 )
		{
			int useCoins = UnityEngine.Mathf.Min( (int)maxCoinsAtThisCost, coins );
			cost += useCoins * coinsPerGem;

			coins -= useCoins;
			coinsPerGem *= 0.5f;
			maxCoinsAtThisCost *= 10;
		}

		// now we have the 1st gem cost at various levels of cost
		// set the minimum result
		if( cost < 1.0f )
		{
			cost = 1.0f;
		}

		// Zero or negative coins still cost 1 before the multiplier. Example: 120 coins give 1.0 +
		// 0.7 = 1.7, rounded to 2 at multiplier 1.
		return (int)( cost * multiplier + 0.5f );
	}
}

[Serializable]
public class ScalingSoftCurrency
{
	public float _CurrencyMultiple = 1.0f;

	public int Value
	{
		get { return EconomyHelpers.SoftCurrencyAtCurrentMapProgression( _CurrencyMultiple ); }
	}
	public int MaxValue
	{
		get { return EconomyHelpers.SoftCurrencyAtHighestMapProgression( _CurrencyMultiple ); }
	}
}

[Serializable]
public class ScalingXP
{
	public float _XPMultiple = 1.0f;
	public int Value
	{
		get { return EconomyHelpers.XPAtCurrentMapProgression( _XPMultiple ); }
	}
}
