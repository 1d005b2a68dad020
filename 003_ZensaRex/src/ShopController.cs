using UnityEngine;

/// <summary>
/// Runs the shop's tabs: which one is showing, and passing purchases on to the grids.
/// </summary>
public class ShopController : MonoBehaviour
{
	public eShopTabType _CurrentTab = eShopTabType.SpecialOffers;

	/// <summary>
	/// Where the shop was opened from, for analytics.
	/// </summary>
	public string Mode = "main_menu";

	public string CurrentScreen
	{
		get { return _CurrentTab.ToString(); }
	}

	public void RefreshCurrentTab()
	{
		foreach (ShopGrid grid in GetComponentsInChildren<ShopGrid>())
		{
			grid.Refresh();
		}
	}

	public void PurchaseCompleted(string zProductID)
	{
		foreach (ShopGrid grid in GetComponentsInChildren<ShopGrid>(true))
		{
			grid.PurchaseCompleted(zProductID);
		}
	}
}
