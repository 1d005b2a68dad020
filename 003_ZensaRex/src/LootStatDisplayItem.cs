/*
 * Base for loot stat displays; both overloads do nothing unless a subclass overrides them.
 */
using UnityEngine;

public abstract class LootStatDisplayItem : MonoBehaviour 
{
	public virtual void InitialiseForLootItem(LootItem lootItem)
	{
	}

	public virtual void InitialiseForLootItem(CraftingMaterialLootItem lootItem)
	{
	}
}
