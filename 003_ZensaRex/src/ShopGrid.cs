using UnityEngine;

/// <summary>
/// A tab of the shop: its entries show the items, one each.
/// </summary>
public class ShopGrid : MonoBehaviour
{
	protected virtual void Awake()
	{
		Refresh();
	}

	public void Refresh()
	{
		ShopEntry[] entries = GetComponentsInChildren<ShopEntry>(true);
		for (int i = 0; i < entries.Length; i++)
		{
			entries[i].Show(i);
		}
	}

	/// <summary>
	/// The store took payment for the product; the grid gives what it sells.
	/// </summary>
	public virtual void PurchaseCompleted(string productID)
	{
	}
}
