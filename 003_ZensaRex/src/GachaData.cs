public class GachaData : SingletonAsset<GachaData>
{
	/// <summary>
	/// A gacha's prizes and what a draw costs.
	/// </summary>
	[System.Serializable]
	public class PrizeTable
	{
		public int _Cost;
	}

	/// <summary>
	/// Draws paid in gems, and in the social (blue gem) currency.
	/// </summary>
	public PrizeTable _PremiumPrizes = new PrizeTable();
	public PrizeTable _SocialPrizes = new PrizeTable();

	public enum eRarity
	{
		Common,
		Uncommon,
		Rare,
		Epic,
		Legendary
	}
}

/// <summary>
/// A fight's loot drop table.
/// </summary>
public class GachaTable
{
	/// <summary>
	/// A prize from this table was given in the fight.
	/// </summary>
	public bool PrizeAwarded { get; set; }
}
