/*
 * A serializable shop entry whose price is looked up by rarity, not stored.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class TalismanShopItem
{
	public bool _IsTalisman;
	public string _ItemReference;
	public GachaData.eRarity _Rarity;
	public bool _Purchased;

	public ObscuredInt Cost
	{
		get
		{
			if (_IsTalisman)
			{
				return ((ObscuredInt)TrinketReference.Instance.ShopCost(_Rarity));
			}
			// Any item that is not a talisman is priced from the recipe table.
			return ((ObscuredInt) TrinketReference.Instance.RecipeShopCost(_Rarity));
		}
	}
}
