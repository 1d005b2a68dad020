/*
 * Side bar for the daily reward location that, when initialised, picks the current match and fills
 * the static FightInfo with map, opponent, coins, heart setup and environment for the fight the
 * navbar button starts. The map comes from a seed built from the day of the year plus the
 * completed daily match count, so the same day and count give the same map.
 */
using System;
using UnityEngine;

public class DailyRewardMapLocationSideBar : MapLocationSideBar 
{
   public UISprite _WarriorSprite;

   public DailyRewardMapLocationData _DailyRewardData;
   
   DailyRewardMapLocation _mapLocation;
   
   DailyRewardMapLocationData.MatchData _matchData;

   public override void Initialise(MapLocation location, bool skipToVisibleState = false) {
		// The skip flag is ignored; the base always runs with false.
		base.Initialise(location, false);
        gameObject.SetActive(true);
	   _mapLocation = location as DailyRewardMapLocation;
	   // Today's matches, taken in turn as they are completed.
	   DailyRewardMapLocationData.MatchData[] matches = _DailyRewardData._DailyMatches[(int)DateTimeHelpers.VerifiedDayOfWeek]._MatchesForTheDay;
	   // E.g. 5 completed with 3 matches today gives index 2; each day's array must be non-empty,
	   // since its length is the divisor.
	   _matchData = matches[MapSaveGame.Instance.NumberOfCompletedDailyRewardMatches % matches.Length];
	   
       SceneSingleton<MapNavbarButton>.Instance.SetEnabled(true);
       SceneSingleton<MapNavbarButton>.Instance.SetTargetsWhenClicked(null, null, _mapLocation.MapScreen.FightTriggered);

       int previousSeed = UnityEngine.Random.seed;
       
	   UnityEngine.Random.seed = DateTime.Now.DayOfYear + MapSaveGame.Instance.NumberOfCompletedDailyRewardMatches;
	   // Integer Range excludes the upper bound, so the map index lies below HighestMapUnlocked;
	   // the old seed is restored next so later random draws are not tied to this one.
	   int mapForDailyReward = UnityEngine.Random.Range(0, MapSaveGame.Instance.HighestMapUnlocked);
	   UnityEngine.Random.seed = previousSeed;
	   
       FightInfo.MapIndex = mapForDailyReward;
	   OpponentWarrior opponentWarrior = new OpponentWarrior();
	   opponentWarrior._Visuals = _matchData._DebugWarriorVisuals;
       opponentWarrior._OpponentFightSettings = OpponentFightSettings.FromMapStats(World.Instance.SampleOpponentStats(mapForDailyReward, _matchData._Difficulty));
	   
	   FightInfo.OpponentWarriors = new System.Collections.Generic.List<OpponentWarrior>();
	   FightInfo.OpponentWarriors.Add(opponentWarrior);

	   FightInfo.CoinsForWin = _matchData._CoinsForWin;
	   FightInfo.HeartCollectionSetup = World.Instance.SampleHeartCollectionSetup(FightInfo.MapIndex, _matchData._Difficulty);
       FightInfo.Environment = _RandomLocation ? World.Instance.RandomEnvironment(location._EnvironmentName) : location._EnvironmentName;
	}
}
