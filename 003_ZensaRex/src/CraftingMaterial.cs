using UnityEngine;

/// <summary>
/// A crafting material that fights can drop.
/// </summary>
public class CraftingMaterial : ScriptableObject
{
	public GachaData.eRarity _Rarity;
}
