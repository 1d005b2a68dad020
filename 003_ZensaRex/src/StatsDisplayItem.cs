/*
 * Fills the title, stat type and value labels of a loot display from a loot item, choosing the
 * update by the item's runtime type.
 */
using UnityEngine;

public class StatsDisplayItem : LootStatDisplayItem 
{
	[SerializeField]
	private NGUILabel _TitleText;

	[SerializeField]
	private NGUILabel _StatTypeText;

	[SerializeField]
	private NGUILabel _StatValueText;

	public override void InitialiseForLootItem( LootItem lootItem )
	{
		// The type checks run in order and the first match wins. An item of none of the three
		// types leaves the labels unchanged.
		WarriorStatBoostLootItem wsbLootItem = lootItem as WarriorStatBoostLootItem;
		if( wsbLootItem != null )
		{
			UpdateUIForWarriorStatBoostLootItem( wsbLootItem );
			return;
		}

		TrinketLootItem trinketLootItem = lootItem as TrinketLootItem;
		if( trinketLootItem != null )
		{
			UpdateUIForTrinketLootItem( trinketLootItem );
			return;
		}
		
		StatsBoostLootItem statsBoostLootItem = lootItem as StatsBoostLootItem;
		if( statsBoostLootItem != null )
		{
			UpdateUIForPlayerStatsBoostLootItem( statsBoostLootItem );
			return;
		}
	}

	/// <summary>
	/// Crafting material items leave every label as it is.
	/// </summary>
	public override void InitialiseForLootItem( CraftingMaterialLootItem lootItem )
	{
	}
	
	private void UpdateUIForWarriorStatBoostLootItem( WarriorStatBoostLootItem lootItem )
	{
		// The stat type and value labels are null-checked, but _TitleText is written without a
		// check, so it must be assigned.
		if( _StatTypeText != null )
		{
			// Any count but one shows "Stat Boost"; a single one shows that stat's name.
			_StatTypeText.Text = lootItem._StatModifiers._StatModifications.Count != 1 ? "Stat Boost" : lootItem._StatModifiers._StatModifications[ 0 ]._Stat.ToDisplayString();
		}

		int numModifiers = lootItem._StatModifiers._StatModifications.Count;
		// With no modifiers the title is left untouched, though the stat type label has already
		// been set to "Stat Boost".
		if( numModifiers == 0 )
		{
			Debug.LogWarning( "+++ no stat modifications" );
			return;
		}

		// stat boost, for now assume +10%
		Debug.LogWarning( "+++ Assuming its a +10 stat boost, and uses first stat modifier " + lootItem._StatModifiers._StatModifications[ 0 ]._Stat.ToDisplayString() );
		_TitleText.Text = "+10 " + lootItem._StatModifiers._StatModifications[ 0 ]._Stat.ToDisplayString();
	}

	private void UpdateUIForTrinketLootItem( TrinketLootItem lootItem )
	{
		_TitleText.Text = ( !string.IsNullOrEmpty( lootItem._TrinketAssetName ) ? lootItem._TrinketAssetName : "Unknown" ).AddSpacesToCamelCaseString();
	}
	
	private void UpdateUIForPlayerStatsBoostLootItem( StatsBoostLootItem lootItem )
	{
		// The title is the score stat's ToString text, and the value label is blanked.
		_TitleText.Text = lootItem._ScoreStat.ToString();

		if( _StatValueText != null )
		{
			_StatValueText.Text = "";
		}
	}
}
