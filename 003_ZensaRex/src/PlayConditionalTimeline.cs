/*
 * Plays a timeline only when a chosen game-state condition holds, or only when it does not if
 * _Inverse is set. Trigger asks ShouldTrigger, which either returns the debug answer or combines
 * ConditionTrue with _Inverse. ConditionTrue reads fight results, player stats, saves and the PVP
 * response from BattleController and other singletons. Subclasses replace ConditionTrue with their
 * own test and keep the same trigger path.
 */
using ZensaRex.DataModel.Bespoke;
using ZensaRex.Warriors;

using System.Linq;
using UnityEngine;

public class PlayConditionalTimeline : PlayTimeline
{
	/// <summary>
	/// Unity stores enum fields as numbers, so the explicit 8 and 19 fix the values chosen in
	/// scenes; 7 and 18 are skipped. Inserting or reordering members would change what saved
	/// selections mean.
	/// </summary>
	public enum Condition
	{
		CollectedWarrior,
		CollectedRune,
		LocalPlayerDead,
		LocalPlayerNeedsName,
		NewForgeItemsAvailable,
		WonAnyGold,
		CollectedAnyGold,
		MapTutorialSeen = 8,
		ArmyTutorialSeen,
		ForgeTutorialSeen,
		MultiplayerTutorialSeen,
		LostLastFight,
		WonLastFight,
		NormalMatch,
		LadderMatch, 
		None,
		WonOrCollectedAnyGold,
		UpgradesTutorialSeen = 19,
		NewWarrior,
		BossFight,
		Warrior2RequiresCountup,
		Warrior3RequiresCountup,
		Warrior1LevelUp,
		Warrior2LevelUp,
		Warrior3LevelUp,
		TimeBonus,
		LootDrop,
		HasEnoughStamina,
		Warrior1RequiresCountup,
		PlayerCanLevelUp,
		ShowFakePlayerXPVisuals,
		AnyWarriorsReadyToTrain,
		EnoughHCForGacha,
		HasLoggedInToFacebook,
		HasFetchedFriends,
		WonNormalFight,
		LostNormalFight,
		WonTowerFight,
		LostTowerFight,
		IsTowerMatch,
		IsLoggedInToWarriors,
		HasPVPBonusPoints,
		CanLosePVPPoints,
		IsPVPHomeFight, 
		PVPHasRankedUp,
		PVPHasRankedDown,
		CanShowRankUpLootChest,
		ShouldHideRestartButton,
		WonNormalFightAndShouldAllowDoublingXpWithAd,
		WonNormalFightAndShouldNotAllowDoublingXpWithAd,
	}
	
	public Condition _Condition;
	public bool _Inverse = false;
	
	// Debug stuff
	public bool _Debug = false;
	public bool _DebugShouldTrigger = false;

    public override void Trigger()
    {
        if(ShouldTrigger)
        {
            base.Trigger();
        }
    }
	
	public virtual bool ConditionTrue
	{
		get
		{
			bool bResult = false;
			
			// Members with no case here, such as the tutorial-seen ones and IsLoggedInToWarriors,
			// leave the result false.
			switch(_Condition)
			{
			case Condition.CollectedWarrior:
				bResult = FightStats.WonCollectible;
				break;
				
			case Condition.CollectedRune:
				bResult = FightStats.WonRune;
				break;
				
			case Condition.LocalPlayerDead:
				bResult = LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.IsLocalWarriorDead();
				break;
				
			case Condition.LocalPlayerNeedsName:
				bResult = string.IsNullOrEmpty(PlayerStats.Instance.Username);
				break;
				
			case Condition.NewForgeItemsAvailable:
				bResult = FightStats.HasNewItemsInForge;
				break;
				
			case Condition.WonAnyGold:
				bResult = BattleController.Instance.FightWon && (int)FightStats.WinningCoins > 0;
				break;
				
			case Condition.CollectedAnyGold:
				bResult = (int)FightStats.IntCoins > 0;
				break;
				
			case Condition.WonOrCollectedAnyGold:
				// Collected coins count even after a loss; winning coins still need a win.
				bResult = ((int)FightStats.IntCoins > 0) || (BattleController.Instance.FightWon && ((int)FightStats.WinningCoins > 0));
				break;

            case Condition.TimeBonus:
                bResult = (int)FightStats.TimeBonus > 0;
                break;
				
			case Condition.LostLastFight:
				bResult = FightStats.LostLastFight;
				break;
				
			case Condition.WonLastFight:
				bResult = FightStats.WonFight;
				break;
				
			// NormalMatch and None are always true, and LadderMatch and NewWarrior are always
			// false, whatever the fight.
			case Condition.NormalMatch:
				bResult = true;
				break;
				
			case Condition.LadderMatch:
				bResult = false;
				break;
				
			case Condition.None:
				bResult = true;
				break;
				
			case Condition.NewWarrior:
				bResult = false;
				break;

            case Condition.BossFight:
                bResult = FightInfo.LocationType == MapLocation.LocationType.Boss;
                break;
			
			// True only if the warrior started the fight below the XP needed for its next level;
			// 450 XP against 500 required gives true. A lost tower fight leaves it false. At least
			// one local warrior is needed, as index 0 is read without a check.
			case Condition.Warrior1RequiresCountup:
				if(!JustLostTowerBattle())
				{
					bResult = FightStats.TotalXpAtStartOfFight[0] < WarriorTrainingProgressionData.Instance.XPRequired(FightInfo.YourWarriors[0]._XpLevel+1);
				}
				break;
			
			case Condition.Warrior2RequiresCountup:
				if(!JustLostTowerBattle())
				{
					bResult = FightInfo.YourWarriors != null && FightInfo.YourWarriors.Count > 1 && FightStats.TotalXpAtStartOfFight[1] < WarriorTrainingProgressionData.Instance.XPRequired(FightInfo.YourWarriors[1]._XpLevel+1);
				}
				break;
				
			case Condition.Warrior3RequiresCountup:
				if(!JustLostTowerBattle())
				{
					bResult = FightInfo.YourWarriors != null && FightInfo.YourWarriors.Count > 2 && FightStats.TotalXpAtStartOfFight[2] < WarriorTrainingProgressionData.Instance.XPRequired(FightInfo.YourWarriors[2]._XpLevel+1);
				}
				break;
				
			// HasWarriorLeveledUp returns false for every index, so these three cases are always
			// false.
			case Condition.Warrior1LevelUp:
				bResult = HasWarriorLeveledUp(0);
				break;
				
			case Condition.Warrior2LevelUp:
				bResult = HasWarriorLeveledUp(1);
				break;
				
			case Condition.Warrior3LevelUp:
				bResult = HasWarriorLeveledUp(2);
				break;
				
			case Condition.LootDrop:
				bResult = FightInfo.LootDropTable != null && FightInfo.LootDropTable.PrizeAwarded;
				break;
				
			case Condition.HasEnoughStamina:
				bResult = PlayerStats.Instance.Stamina >= FightInfo.StaminaCost;
				break;
			
			case Condition.PlayerCanLevelUp:
				bResult = PlayerStats.Instance.LevelUpToBeShown;
				break;
				
			case Condition.ShowFakePlayerXPVisuals:
				bResult = PlayerStats.Instance.ShowFakeXPVisuals;
				break;
				
			case Condition.AnyWarriorsReadyToTrain:
                // True if any saved warrior already holds the XP needed for its next level.
                bResult = WarriorCollectionSaveGame.Instance.GetWarriors().Any(w => w._Xp >= WarriorTrainingProgressionData.Instance.XPRequired(w._XpLevel + 1));
				break;
				
			case Condition.EnoughHCForGacha:
				bResult =  PlayerStats.Instance.VisualGems >= GachaData.Instance._PremiumPrizes._Cost;
				break;
				
			case Condition.HasLoggedInToFacebook:
				bResult = Identity.IsLoggedInWithFacebook;
				break;
				
			case Condition.HasFetchedFriends:
				bResult = FriendService.HasFetchedFriends;
				break;
				
			case Condition.WonNormalFight:
				bResult = FightStats.WonFight && (FightInfo.LocationType != MapLocation.LocationType.Tower);
				break;
				
			case Condition.LostNormalFight:
				bResult = FightStats.LostLastFight && (FightInfo.LocationType != MapLocation.LocationType.Tower);
				break;
				
			case Condition.WonTowerFight:
				bResult = FightStats.WonFight && FightInfo.LocationType == MapLocation.LocationType.Tower;
				break;
				
			case Condition.LostTowerFight:
				bResult = JustLostTowerBattle();
				break;
				
				
			case Condition.IsTowerMatch:
				bResult = FightInfo.LocationType == MapLocation.LocationType.Tower;
				break;
			case Condition.HasPVPBonusPoints:
				bResult = (BattleController.Instance._PVPResponse.YourPointCalc.PostFightReward.CrowdSpecialBonus > 0);
				break;
			case Condition.CanLosePVPPoints:
				// Stays false when the season has no current metadata.
				if(PVPSeason.Instance.GetCurrentMetaData() != null)
				{
					int pointsBefore = BattleController.Instance._PVPResponse.YourScore.Before.Points;
					var rankData = PVPSeason.Instance.GetCurrentMetaData().GetRankFromPoints(pointsBefore);
					// True while the pre-fight rank number is below the configured threshold.
					bResult = rankData.rankNumber < PVPSessionData.DynamicConfig.HighestRankAtWhichYouCantLosePoints;
				}
				break;
			case Condition.IsPVPHomeFight:
				bResult = FightInfo.HomeOrAwayLocation == FightInfo.HomeOrAway.HOME;
				break;
			case Condition.PVPHasRankedUp:
				// Ranking up is read as the rank number falling, for example from 5 to 4.
				bResult = (BattleController.Instance._PVPResponse.YourScore.After.Rank < BattleController.Instance._PVPResponse.YourScore.Before.Rank);
				break;
			case Condition.PVPHasRankedDown:
				bResult = (BattleController.Instance._PVPResponse.YourScore.After.Rank > BattleController.Instance._PVPResponse.YourScore.Before.Rank);
				break;
			case Condition.CanShowRankUpLootChest:
				// After a rank-up from 5 to 4, the chest shows only if HighestRankAchieved is
				// above 3, which is the new rank minus one.
				if(BattleController.Instance._PVPResponse.YourScore.After.Rank < BattleController.Instance._PVPResponse.YourScore.Before.Rank)
				{
					int newRank = BattleController.Instance._PVPResponse.YourScore.After.Rank-1;
					if(PVPSave.Instance.HighestRankAchieved > newRank)
					{
						bResult = true;
					}
				}
				break;

			case Condition.ShouldHideRestartButton:
				bResult = FightInfo.LocationType == MapLocation.LocationType.Tower ||
						FightInfo.LocationType == MapLocation.LocationType.PVP;
				break;

			case Condition.WonNormalFightAndShouldAllowDoublingXpWithAd:
				// Unlike its counterpart below, this case leaves the tower check to CanDoubleXp.
				bResult = FightStats.WonFight && CanDoubleXp();
				break;

			case Condition.WonNormalFightAndShouldNotAllowDoublingXpWithAd:
				bResult = FightStats.WonFight && FightInfo.LocationType != MapLocation.LocationType.Tower && !CanDoubleXp();
				break;
			}

			return bResult;
		}
	}

	/// <summary>
	/// True only outside tower, PVP and weekday fights, and only when some warrior can still gain
	/// XP, an offer is available and no tutorial sequence has started.
	/// </summary>
	private bool CanDoubleXp()
	{
		return FightInfo.LocationType != MapLocation.LocationType.Tower &&
					FightInfo.LocationType != MapLocation.LocationType.PVP &&
					FightInfo.LocationType != MapLocation.LocationType.WeekdayFight &&
					CanAnyWarriorEarnMoreXp() &&
					SceneSingleton<FyberManager>.Instance.OfferAvailable &&
					!TutorialSaveGame.Instance.AnySequenceStarted;
	}
	
	/// <summary>
	/// Uses the same test as the countup cases; warrior 0 is read without a null or length check.
	/// </summary>
	private bool CanAnyWarriorEarnMoreXp()
	{
		return FightStats.TotalXpAtStartOfFight[0] < WarriorTrainingProgressionData.Instance.XPRequired(FightInfo.YourWarriors[0]._XpLevel+1) ||
				(FightInfo.YourWarriors != null && FightInfo.YourWarriors.Count > 1 && FightStats.TotalXpAtStartOfFight[1] < WarriorTrainingProgressionData.Instance.XPRequired(FightInfo.YourWarriors[1]._XpLevel+1)) ||
				(FightInfo.YourWarriors != null && FightInfo.YourWarriors.Count > 2 && FightStats.TotalXpAtStartOfFight[2] < WarriorTrainingProgressionData.Instance.XPRequired(FightInfo.YourWarriors[2]._XpLevel+1));
	}
	
	bool JustLostTowerBattle()
	{
		return FightInfo.LocationType == MapLocation.LocationType.Tower && FightStats.LostLastFight;
	}
	
	bool HasWarriorLeveledUp(int warriorIndex)
	{
		return false;
	}

	/// <summary>
	/// With _Debug set, the condition is ignored. Otherwise the result is ConditionTrue XOR
	/// _Inverse: a true condition without inverse, or a false one with inverse, plays; the other
	/// two pairings do not.
	/// </summary>
	public bool ShouldTrigger
	{
		get
		{
			if(_Debug)
			{
				return _DebugShouldTrigger;
			}
			
			bool conditionTrue = ConditionTrue;
			if(conditionTrue && !_Inverse)
			{
				return true;
			}
			else if(_Inverse && !conditionTrue)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
