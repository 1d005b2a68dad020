using System;

/// <summary>
/// A bundle on sale in the shop, by its product id.
/// </summary>
[Serializable]
public class ShopBundle
{
	public string _ProductID;
}
