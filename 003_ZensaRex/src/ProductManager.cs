using System.Linq;

/// <summary>
/// The store products, as the shop list names them.
/// </summary>
public static class ProductManager
{
	public static string[] ProductStrings
	{
		get { return ShopList.Instance.AllProductIDs.ToArray(); }
	}

	/// <summary>
	/// Null for an id the shop doesn't sell.
	/// </summary>
	public static IAPBaseItem GetProduct(string zProductID)
	{
		return ShopList.Instance.AllItems.FirstOrDefault(item => item.ProductID == zProductID);
	}
}
