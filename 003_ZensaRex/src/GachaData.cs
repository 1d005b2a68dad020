public class GachaData : SingletonAsset<GachaData>
{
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
