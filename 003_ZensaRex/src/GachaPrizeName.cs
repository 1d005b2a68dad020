/*
 * Enumerates the kinds of prize, from currencies to warriors and recipes.
 */
using UnityEngine;

public enum GachaPrizeName
{
	Coins,
	RedGems,
	BlueGems,
	Ingredient,
	Talisman,
	TalismanRecipe,
	Warrior,
	XPPotion,
	XPPotionRecipe,
	PerfectStrike,
	ManaChunk,
	WarriorStones
}
