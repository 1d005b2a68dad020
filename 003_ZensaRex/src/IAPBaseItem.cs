using System;

/// <summary>
/// A product sold through the store, known by its store product id; a purchase that went through
/// gives the player what it holds.
/// </summary>
[Serializable]
public class IAPBaseItem
{
	public string ProductID;
	public int _GemAmount;

	public virtual void PurchaseSucessful()
	{
		PlayerStats.Instance.AddGems(_GemAmount, "shop_purchase", ProductID, true);
	}
}
