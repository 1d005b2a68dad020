using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// What the shop sells through the store: gem packs and special offers, from the ShopList asset.
/// </summary>
public class ShopList : SingletonAsset<ShopList>
{
	[Serializable]
	public class SpecialOfferIAPItem : IAPBaseItem
	{
		public Texture2D _Texture;
		public TranslatableString _Title;
		public TranslatableString _Description;
	}

	public IAPBaseItem[] _GemPacks = new IAPBaseItem[0];
	public SpecialOfferIAPItem[] _SpecialOffers = new SpecialOfferIAPItem[0];

	public IEnumerable<IAPBaseItem> AllItems
	{
		get { return _GemPacks.Concat(_SpecialOffers); }
	}

	public List<string> AllProductIDs
	{
		get { return AllItems.Select(item => item.ProductID).ToList(); }
	}
}
