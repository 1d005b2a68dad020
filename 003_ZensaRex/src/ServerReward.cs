using System.Collections.Generic;
using System.Linq;

public enum RewardType
{
	Invalid,
	Gems,
	Social,
	Coins,
	Warrior,
	Talisman,
	TalismanRecipe,
	Ingredient,
	Consumable
}

/// <summary>
/// A prize the server gives, read from its JSON: one key naming the kind and its value the amount
/// or the item.
/// </summary>
public class ServerReward
{
	public string _Key;
	public object _Value;

	/// <summary>
	/// The reward the JSON describes (a consumable reward for PerfectStrike or ManaChunk); an unknown
	/// kind gives a reward that isn't valid.
	/// </summary>
	public static ServerReward FromJson(Dictionary<string, object> zJson)
	{
		KeyValuePair<string, object> entry = zJson.FirstOrDefault();
		if (entry.Key == "PerfectStrike" || entry.Key == "ManaChunk")
		{
			int count = System.Convert.ToInt32(entry.Value);
			return new ConsumableReward { _Key = entry.Key, _Value = entry.Value, PerfectStrike = entry.Key == "PerfectStrike" ? count : 0, ManaChunk = entry.Key == "ManaChunk" ? count : 0 };
		}
		return new ServerReward { _Key = entry.Key, _Value = entry.Value };
	}

	public virtual RewardType Type
	{
		get
		{
			switch (_Key)
			{
				case "RedGems": return RewardType.Gems;
				case "BlueGems": return RewardType.Social;
				case "Coins": return RewardType.Coins;
				case "Warrior": return RewardType.Warrior;
				case "Talisman": return RewardType.Talisman;
				case "TalismanRecipe": return RewardType.TalismanRecipe;
				case "Ingredient": return RewardType.Ingredient;
				default: return RewardType.Invalid;
			}
		}
	}

	public virtual bool IsValid
	{
		get { return Type != RewardType.Invalid; }
	}

	int Amount
	{
		get { return System.Convert.ToInt32(_Value); }
	}

	/// <summary>
	/// Gives the currencies to the player; items are given by their own systems.
	/// </summary>
	public virtual void ApplyToSaveGame(string serverReceipt)
	{
		switch (Type)
		{
			case RewardType.Gems: PlayerStats.Instance.AddGems(Amount, "server_reward", serverReceipt, false); break;
			case RewardType.Social: PlayerStats.Instance.AddSocialCurrency(Amount, "server_reward", serverReceipt, false); break;
			case RewardType.Coins: PlayerStats.Instance.AddCoins(Amount, "server_reward", serverReceipt, false); break;
		}
	}

	public virtual string ShortRewardMessage
	{
		get
		{
			switch (Type)
			{
				case RewardType.Gems: return Amount + " gems";
				case RewardType.Social: return Amount + " blue gems";
				case RewardType.Coins: return Amount + " coins";
				case RewardType.Invalid: return string.Empty;
				default: return _Value + "";
			}
		}
	}

	public virtual string RewardMessage
	{
		get { return "You won " + ShortRewardMessage; }
	}
}
