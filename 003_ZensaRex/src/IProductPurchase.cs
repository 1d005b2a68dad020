/*
 * Contract for setting up and buying a shop bundle.
 */
using System;
using Blackbird;

public interface IProductPurchase
{
	void Initialise(ShopBundle bundle);
	/// <summary>
	/// The outcome comes through the callback, not a return value.
	/// </summary>
	void Purchase(Action<ShopPurchase.PURCHASE_RESPONSE> completedCallback);
}
