using UnityEngine;

/// <summary>
/// Members take implicit values from 0; reordering renumbers them.
/// </summary>
public enum eReceiptType {
	Gacha,
	Reward,
	AppleIAP,
	GoogleIAP,
	Sacrifice
};

/// <summary>
/// An enumeration containing all of the shop tabs
/// </summary>
public enum eShopTabType
{
	Gold,
	Gems,
	Consumables,
	Talisman,
	Stamina,
	SpecialOffers,
};
