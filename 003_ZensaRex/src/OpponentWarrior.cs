/*
 * Describes one fight opponent and builds it in one of three ways. It can come from an
 * OpponentTemplate, from collectible warrior stats with random rank rewards, or from warrior stats
 * with recorded skill choices and trinkets. The first two scale health and attack through
 * GlobalGrindMatchSettings.GetOpponentStats, and the third uses the warrior's own stats at its
 * level. The stat, special, elemental and armour accessors all read _OpponentFightSettings, so
 * that must be set first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class OpponentWarrior
{
	public string				_Name;
	
	public string 				_StatsID = "None";
	
	[InlineObject( true, typeof( WarriorVisuals ) )]
	public WarriorVisuals		_Visuals;
	public int 					_OutfitIndex;		// Count the number of rank-ups

	public int					_XPLevel;
	public OpponentFightSettings _OpponentFightSettings;
	
	public int 					_NumberOfTalismanSlots;
	
	[Resource( "Settings/Army/Resources/TrinketData", "TrinketData", typeof( Trinket ) )]
	public List<string>			_TrinketAssetNames = new List<string>();
	
	[Resource( "Settings/Army/Resources/TrinketData", "TrinketData", typeof( Trinket ) )]
	public List<string>			_WarriorSkills = new List<string>();
	public List<int>			_WarriorSkillStrengths = new List<int>();
	
	
	public int 					_XP;

	public bool 				_Warrior;
	
	public int					_RankIndex;

	public WarriorStatModifiers _WarriorStatModifiers = new WarriorStatModifiers();
	
	public int 					_SpecialStrength; // Overridden by enemy profiles
	public string				_LeaderSkill; // Not used by player

	/// <summary>
	/// The result is the base value plus the modifier, so a base of 40 with a modifier of 5 gives
	/// 45.
	/// </summary>
	public float GetStat( WarriorStat stat )
	{
		float unmodifiedStat 	= GetUnmodifiedStat( stat );
		float modification		= _WarriorStatModifiers.GetStatModifier( stat, this );
		return unmodifiedStat + modification;
	}
	
	/// <summary>
	/// Only attack, health and elemental attack are mapped; any other stat throws a UnityException.
	/// </summary>
	public float GetUnmodifiedStat( WarriorStat stat )
	{
		switch( stat )
		{
		case WarriorStat.ATTACK:
			return _OpponentFightSettings._StrikeStrength;
		case WarriorStat.HEALTH:
			return _OpponentFightSettings._NumHearts;
		case WarriorStat.ELEMENTAL_ATTACK:
			return _OpponentFightSettings._ElementalAttack;
		default:
			throw new UnityException( "Stat " + stat + " not defined" );
		}
	}
	
	public virtual SpecialSettings Special
	{
		get { return _OpponentFightSettings._Special; }
	}
	
	public virtual WarriorClan.eClan Elemental
	{
		get { return _OpponentFightSettings._Elemental; }
	}
	
	/// <summary>
	/// A modifier of zero keeps the settings' own armour level. Otherwise the army raises that
	/// level, identified by its unique key, by the modifier.
	/// </summary>
	public WarriorCollection.ArmourLevel GetArmourLevel()
	{
		int armourLevelModification = _WarriorStatModifiers.GetArmourLevelModifier( this );
		return ( armourLevelModification == 0 )? 
					_OpponentFightSettings._ArmourLevel.Level : 
					ArmyReference.Army.IncreaseArmourLevel( _OpponentFightSettings._ArmourLevel.Level._UniqueKey, armourLevelModification );
	}
	
	/// <summary>
	/// The global:: prefix is needed because, inside this class, the name WarriorRank refers to
	/// this property rather than the type.
	/// </summary>
	public WarriorRank 			WarriorRank { get { return global::WarriorRank.GetRank( WarriorRankIndex ); } }
	
	public int 					WarriorRankIndex { get { return _RankIndex; } }

	public Trinket GetTrinket( int slotIndex )
	{
		// An index past the list or an empty name returns null, so an unfilled slot reads as no
		// trinket.
		if( slotIndex >= _TrinketAssetNames.Count || string.IsNullOrEmpty( _TrinketAssetNames[ slotIndex ] ) )
		{
			return null;
		}
		return TrinketReference.Instance.GetTrinket( _TrinketAssetNames[ slotIndex ] );
	}

	public string GetTrinketAssetName( int slotIndex )
	{
		if( slotIndex >= _TrinketAssetNames.Count || string.IsNullOrEmpty( _TrinketAssetNames[ slotIndex ] ) )
		{
			return null;
		}
		return _TrinketAssetNames[ slotIndex ];
	}

	public Trinket GetWarriorSkill( int slotIndex )
	{
		if( slotIndex < _WarriorSkills.Count )
		{
			return TrinketReference.Instance.GetTrinket( _WarriorSkills[ slotIndex ] );
		}	
		return null;
	}

	/// <summary>
	/// Strength 1 maps to 0 and the top configured level maps to 1. With five levels, strength 3
	/// gives (3-1)/(5-1) = 0.5. A skill the opponent lacks falls back to slot 0.
	/// </summary>
	public float GetNormalisedWarriorSkillStrength( string zSkillName )
	{
		int slotIndex = GetSlotOfWarriorSkill( zSkillName );
		int max = PlayerStats.Instance.PlayerStatsSettings._WarriorSkillStrengthLevels - 1;
		int s = GetWarriorSkillStrength( slotIndex ) - 1;
		return (float)s / (float)max;
	}

	/// <summary>
	/// Pads the strengths list with 1 until there is one entry per skill, and writes 1 back over
	/// any stored value below 1. An index past the list also returns 1, so every result is at least
	/// 1.
	/// </summary>
	public int GetWarriorSkillStrength( int slotIndex )
	{
		if( _WarriorSkillStrengths == null )
		{
			_WarriorSkillStrengths = new List<int>();
		}
		while( _WarriorSkillStrengths.Count < _WarriorSkills.Count )
		{
			_WarriorSkillStrengths.Add( 1 );
		}
		if( slotIndex >= _WarriorSkillStrengths.Count )
		{
			return 1;
		}
		else if( _WarriorSkillStrengths[ slotIndex ] < 1 )
		{
			_WarriorSkillStrengths[ slotIndex ] = 1;
		}
		return _WarriorSkillStrengths[ slotIndex ];
	}

	public int GetSlotOfWarriorSkill( string zSkillName )
	{
		// When the name is missing, this logs an error and every skill the opponent has, then
		// returns 0 rather than -1.
		int index = _WarriorSkills.IndexOf( zSkillName );
		if( index == -1 )
		{
			Debug.LogError( "Trying to get the index of a warrior skill that this opponent doesn't have! " + zSkillName );	
			foreach (string skillName in _WarriorSkills)
			{
				Debug.Log( "  Skill : " + skillName );
			}
			index = 0;
		}
		return index;
	}

	public Trinket LeaderSkill
	{
		get
		{
			if( !string.IsNullOrEmpty( _LeaderSkill ) )
			{
				return TrinketReference.Instance.GetTrinket( _LeaderSkill );
			}	

			return null;
		}
	}

	/// <summary>
	/// The trinket list assigned here is the template's own list object, so a change to either list
	/// shows in the other.
	/// </summary>
	public void InitialiseFromOpponentTemplate( OpponentTemplate opponentTemplate, int targetLevel, float difficulty, GlobalGrindMatchSettings.MinMaxSettings minMaxSettings )
	{
		_Visuals = opponentTemplate.Visuals;
		_TrinketAssetNames = opponentTemplate._TrinketAssetNames;
		
		_XPLevel = targetLevel;

		float maxHealth;
		float maxAttack;
		GlobalGrindMatchSettings.GetOpponentStats( targetLevel, difficulty, minMaxSettings, out maxHealth, out maxAttack );
		
		_NumberOfTalismanSlots = 3;
		
		_OpponentFightSettings = new OpponentFightSettings();
		// Attack is split by the elemental ratio, then both parts are scaled by the variance.
		// Attack 100, ratio 0.25 and variance 1.2 give strike 90 and elemental 30.
		_OpponentFightSettings._StrikeStrength 			= maxAttack * ( 1 - opponentTemplate._ElementalRatio );
		_OpponentFightSettings._ElementalAttack 		= maxAttack * opponentTemplate._ElementalRatio;
		_OpponentFightSettings._StrikeStrength			*= opponentTemplate._AttackVariance;
		_OpponentFightSettings._ElementalAttack			*= opponentTemplate._AttackVariance;
		_OpponentFightSettings._NumHearts 				= maxHealth * opponentTemplate._HealthVariance;
		_OpponentFightSettings._ArmourLevel 			= opponentTemplate.ArmourLevel;
		_OpponentFightSettings._Elemental 				= ( opponentTemplate._OverrideElemental )? opponentTemplate._OverriddenElemental : WarriorClan.RandomElement();
		_OpponentFightSettings._OverrideManaEarnRate 	= opponentTemplate._OverrideManaEarnRate;
		_OpponentFightSettings._ManaEarnRate 			= opponentTemplate._ManaEarnRate;
		_OpponentFightSettings._Special 				= opponentTemplate.Special;
		_OpponentFightSettings._SpecialAttack 			= opponentTemplate._SpecialDeviation;
		// Unity's integer Random.Range excludes its maximum, so XP lands between 0 and one less
		// than the XP required for the next level.
		_XP = UnityEngine.Random.Range( 0, WarriorTrainingProgressionData.Instance.XPRequired( _XPLevel + 1 ) );
	}
	
	/// <summary>
	/// Skills, trinket names, the outfit index and talisman slots are added to whatever these
	/// fields already hold.
	/// </summary>
	public void InitialiseFromWarriorStats( CollectibleWarriorStats warrior, int targetLevel, float difficulty, GlobalGrindMatchSettings.MinMaxSettings minMaxSettings, GachaData.eRarity[] _TalismanRarity )
	{
		_StatsID = warrior.Id;
		
		_Warrior = true;
		
		_Visuals = warrior._Visuals;
		_LeaderSkill = warrior._LeaderSkill;
		_XPLevel = targetLevel;
		// The rank never drops below the warrior's own rank. A base rank 2 warrior at a level that
		// maps to rank 4 gets rank 4.
		_RankIndex = Mathf.Max( warrior._WarriorRank, global::WarriorRank.GetRankForLevel( targetLevel ) );
		_SpecialStrength = warrior._SpecialStrength;
		WarriorSkillTree.WarriorChoice[] currentChoices = WarriorSkillTree.Instance._InitialChoices;
		
		// The loop starts at 1 and includes _RankIndex, so every rank from 1 up to the current one
		// grants its reward. Outfits advance only for ranks above the warrior's base rank.
		for( int i = 1; i <= _RankIndex; ++i )
		{
			if( i > warrior._WarriorRank && ArmyReference.Army._WarriorRanks[ i ]._UpgradeOutfit )
			{
				++_OutfitIndex;
			}
			
			switch( ArmyReference.Army._WarriorRanks[ i ]._Reward )
			{
			case WarriorRank.EvolutionReward.TalismanSlot:
				++_NumberOfTalismanSlots;
				break;
			case WarriorRank.EvolutionReward.WarriorSkill:
				// Each skill reward walks one step down the skill tree. The choice from
				// RandomGenerators.RandomOne supplies the skill, and its branches become the
				// options for the next reward.
				WarriorSkillTree.WarriorChoice chosenSkill = RandomGenerators.RandomOne( currentChoices );
				currentChoices = chosenSkill._Branches;
				_WarriorSkills.Add( chosenSkill._Skill );
				break;
			}
		}

		// The maximum is excluded, so 3 slots give 2 or 3 trinkets and 0 slots give 0.
		int num_trinkets = UnityEngine.Random.Range( Mathf.Max( _NumberOfTalismanSlots - 1, 0 ), _NumberOfTalismanSlots + 1 );
		List<Trinket> trinkets = new List<Trinket>();
		// The pool holds the warrior trinkets whose rarity matches any allowed rarity. The break
		// adds each trinket once, even if a rarity is listed twice.
		for( int i = 0; i < TrinketReference.Instance.WarriorTrinkets.Count; ++i )
		{
			for( int r = 0; r < _TalismanRarity.Length; r++ )
			{
				if( TrinketReference.Instance.WarriorTrinkets[ i ]._Rarity == _TalismanRarity[ r ] )
				{
					trinkets.Add( TrinketReference.Instance.WarriorTrinkets[ i ] );
					break;
				}
			}
		}
		if( trinkets.Count > 0 )
		{
			for( int i = 0; i < num_trinkets && trinkets.Count > 0; ++i )
			{
				// Removing each pick from the pool stops it being drawn again, so at most the pool's
				// size is drawn; names are appended to the existing list.
				_TrinketAssetNames.Add( trinkets.RandomOneAndRemove().GetAssetName() );
			}
		}
		
		float health;
		float attack;
		GlobalGrindMatchSettings.GetOpponentStats( targetLevel, difficulty, minMaxSettings, out health, out attack );

		_OpponentFightSettings = new OpponentFightSettings();
		// This uses the same split as the template path, with the warrior's elemental ratio and
		// deviations in place of the template's.
		_OpponentFightSettings._StrikeStrength 			= attack * ( 1 - warrior._ElementalRatio ); 
		_OpponentFightSettings._ElementalAttack 		= attack * warrior._ElementalRatio; 
		_OpponentFightSettings._StrikeStrength			*= warrior._AttackDeviation;
		_OpponentFightSettings._ElementalAttack			*= warrior._AttackDeviation;
		_OpponentFightSettings._NumHearts 				= health * warrior._HealthDeviation; 
		_OpponentFightSettings._SpecialAttack 			= warrior._SpecialDeviation;
		_OpponentFightSettings._ArmourLevel 			= warrior.ArmourLevel;
		_OpponentFightSettings._Elemental 				= warrior._Clan;
		_OpponentFightSettings._OverrideManaEarnRate 	= false;
		_OpponentFightSettings._Special 				= warrior.Special; 
		_XP = UnityEngine.Random.Range( 0, WarriorTrainingProgressionData.Instance.XPRequired( _XPLevel + 1 ) );
	}

	/// <summary>
	/// Rebuilds a recorded warrior: XP, trinkets and skills come from the arguments instead of
	/// random picks. Its stats are the warrior's own at that level, without scaling.
	/// </summary>
	public void InitialiseFromWarriorStats( CollectibleWarriorStats warrior, int xpLevel, int xp, List< int > skillChoiceIndices, List< int > skillLevels, List< string > trinketAssetNames )
	{
		_StatsID = warrior.Id;
		
		_Warrior = true;
		
		_Visuals = warrior._Visuals;
		_LeaderSkill = warrior._LeaderSkill;
		_XPLevel = xpLevel;
		_XP = xp;
		_RankIndex = Mathf.Max( warrior._WarriorRank, global::WarriorRank.GetRankForLevel( xpLevel ) );
		_SpecialStrength = warrior._SpecialStrength;

		for( int i = 1; i <= _RankIndex; ++i )
		{
			if( i > warrior._WarriorRank && ArmyReference.Army._WarriorRanks[ i ]._UpgradeOutfit )
			{
				++_OutfitIndex;
			}
			
			// Only talisman slot rewards count here; skills come from skillChoiceIndices instead.
			switch( ArmyReference.Army._WarriorRanks[ i ]._Reward )
			{
			case WarriorRank.EvolutionReward.TalismanSlot:
				++_NumberOfTalismanSlots;
				break;
			default:
				break;
			}
		}

		// Copies the caller's list, so later changes to either list do not affect the other.
		_TrinketAssetNames = new List< string >( trinketAssetNames );

		// skill choices
		WarriorSkillTree.WarriorChoice[] currentChoices = WarriorSkillTree.Instance._InitialChoices;
		for( int i = 0; i < skillChoiceIndices.Count; ++i )
		{
			int index = skillChoiceIndices[ i ];
			// An index past the options is clamped to the last one, so index 5 with 3 options
			// picks option 2.
			index = Mathf.Min( index, currentChoices.Length - 1 );
			WarriorSkillTree.WarriorChoice chosenSkill = currentChoices[ index ];
			currentChoices = chosenSkill._Branches;
			_WarriorSkills.Add( chosenSkill._Skill );
			// skillLevels is read in step with skillChoiceIndices, so it needs at least as many
			// entries.
			_WarriorSkillStrengths.Add( skillLevels[ i ] );
		}
		
		CollectibleWarriorStats.WarriorStats stats = warrior.StatsAtUpgradeLevel( _XPLevel );
		
		_OpponentFightSettings = new OpponentFightSettings();
		_OpponentFightSettings._StrikeStrength 			= stats._PhysicalAttack; 
		_OpponentFightSettings._ElementalAttack 		= stats._ElementalAttack; 
		_OpponentFightSettings._NumHearts 				= stats._Health;
		_OpponentFightSettings._ArmourLevel 			= warrior.ArmourLevel;
		_OpponentFightSettings._Elemental 				= warrior._Clan;
		_OpponentFightSettings._SpecialAttack 			= warrior._SpecialDeviation;
		_OpponentFightSettings._OverrideManaEarnRate 	= false;
		_OpponentFightSettings._Special 				= warrior.Special;
	}

	/// <summary>
	/// Uses _OutfitIndex, which the warrior initialisers advance once per outfit-changing rank
	/// above the base rank.
	/// </summary>
	public WarriorOutfit Outfit
	{
		get
		{
			return _Visuals.Outfit( _OutfitIndex );
		}
	}
}
