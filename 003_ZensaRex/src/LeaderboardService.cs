using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardService
{
	[Serializable]
	public class LeaderboardEntry
	{
		public User user;
		public double score;
		
		public bool IsLocalUser { get { return user!=null && user.IsLocalUser; } }
	}
	
	
	[Serializable]
	public class RankedLeaderboardEntry : LeaderboardEntry
	{
		public int rank;
		
		public RankedLeaderboardEntry(LeaderboardEntry e)
		{
			this.user = e.user;
			this.score = e.score;
			this.rank = -1;
		}
		
		public string Prize { get; set; }
	}
	
	[Serializable]
	public class LeaderboardWindow
	{
		public LeaderboardEntry[] window;
		public int rank;
	}
	
	
	[Serializable]
	public class PVPAllTimeBoard
	{
		public LeaderboardEntry[] window;
		public LeaderboardEntry myScore;
		public int totalSize;
		public int myRank;
	}
	
	[Serializable]
	public class UpdatedLeaderboardScore
	{
		public int score;
	}
	
	public static void Update(string leaderboardKey, int score, Action<UpdatedLeaderboardScore> onSuccess, Action<ServiceReturnError> onFailure)
	{
		new HttpServiceRequest<UpdatedLeaderboardScore>
		    (string.Format ("/battle-braves/leaderboard/{0}/{1}", leaderboardKey, score), HttpMethod.POST) {
			Headers = 		Identity.AuthHeaders, 
			SuccessCallback = 	onSuccess,
			FailureCallback = 	onFailure
		}.Request ();
	}

  public static void Top(string leaderboardKey, int windowSize, Action<List<RankedLeaderboardEntry>> onSuccess, Action<ServiceReturnError> onFailure)
  {
    var urlBit = string.Format("/battle-braves/leaderboard/{0}?count={1}", leaderboardKey, windowSize);
    
    new HttpServiceRequest<LeaderboardEntry[]>(urlBit, HttpMethod.GET) {
			Headers = 			Identity.AuthHeaders, 
			SuccessCallback = 	(entries) => {onSuccess(RankLeaderboardEntries(entries, 1));},
			FailureCallback = 	onFailure
		}.Request ();
  }
  
  public static void AroundMe(string leaderboardKey, int windowSize, Action<List<RankedLeaderboardEntry>> onSuccess, Action<ServiceReturnError> onFailure)
  {
    var urlBit = string.Format("/battle-braves/leaderboard/{0}/aroundme/{1}", leaderboardKey, windowSize);

    new HttpServiceRequest<LeaderboardWindow>(urlBit, HttpMethod.GET) {
			Headers = 			Identity.AuthHeaders, 
			SuccessCallback = 
			    (window) => {
					var localUserIndex = window.rank - window.window.ToList().FindIndex(entry => entry.user.userId == Identity.GameUserId);
	                onSuccess(RankLeaderboardEntries(window.window, localUserIndex + 1));
	            },
			FailureCallback = 	onFailure,

#if !UNITY_WEBPLAYER && !NATIVE_HTTP_TESTING_GROUNDS
			FakeResponseDataObject = FakeAroundMeData
#endif
		}.Request ();
  }
	
	public static void Friends(string leaderboardKey, Action<List<RankedLeaderboardEntry>> onSuccess, Action<ServiceReturnError> onFailure)
	{
	  var urlBit = string.Format("/battle-braves/leaderboard/{0}/friends", leaderboardKey);
      var headers = Identity.AuthHeaders;
      headers["FacebookAccessToken"] = Identity.GetProvider<FacebookIdentityProvider>().FacebookAccessToken;
	  
	  new HttpServiceRequest<LeaderboardEntry[]>
		    (urlBit, HttpMethod.GET) {
			Headers = 			headers,
			SuccessCallback = 	(entries) => { onSuccess(RankLeaderboardEntries(entries, 1)); },
			FailureCallback = 	onFailure, 
		    TimeoutMillis = 15000
		}.Request ();
	}

    // All time PVP leaderboard.
    public static void PVPAllTimeGlobal(int windowSize, Action<PVPAllTimeBoard> onSuccess, Action<ServiceReturnError> onFailure)
    {
        var urlBit = string.Format("/battle-braves/leaderboard/PVPAllTime?count={0}", windowSize);
    
        new HttpServiceRequest<PVPAllTimeBoard>(urlBit, HttpMethod.GET) 
        {
            Headers = 			Identity.AuthHeaders, 
            SuccessCallback = 	onSuccess,
            FailureCallback = 	onFailure
        }.Request ();
    }

	// a helper for many of the leaderboard services
  private static List<RankedLeaderboardEntry> RankLeaderboardEntries(LeaderboardEntry[] entries, int firstRank)
  {
    var rankedEntries = entries.Select(e => new RankedLeaderboardEntry(e)).ToList();
    for (var i = 0; i < rankedEntries.Count; i++)
    {
      rankedEntries[i].rank = i + firstRank;
    }
    return rankedEntries;
  }
    
   static LeaderboardWindow FakeAroundMeData
    {
         get
        {
			var fake = new LeaderboardWindow();
			var entries = new List<LeaderboardEntry>();
			entries.Add(CreateFakeUser("Alpha",		      "-1",  "100000000000001", 700)); 
			entries.Add(CreateFakeUser("Bravo",		      "-1",	 "100000000000002", 600)); 
			entries.Add(CreateFakeUser("Charlie",		  "-1",  "100000000000003", 500)); 
			entries.Add(CreateFakeUser("Delta",		      "-1",  "100000000000004", 456)); 
			entries.Add(CreateFakeUser("Echo",		      "-1",  "100000000000005", 400)); 
			entries.Add(CreateFakeUser("Foxtrot",		  "-1",	 "100000000000006", 345)); 
			entries.Add(CreateFakeUser("Golf",	          "-1",  "100000000000007", 333)); 
			entries.Add(CreateFakeUser("Hotel",	          "-1",  "100000000000008", 311)); 
			entries.Add(CreateFakeUser("LocalUser",       Identity.GameUserId, 	    "100000000000009",  300)); 
			entries.Add(CreateFakeUser("India",			  "-1",	 "100000000000010", 234)); 
			entries.Add(CreateFakeUser("Juliett",		  "-1",  "100000000000011", 123)); 
			entries.Add(CreateFakeUser("Kilo",		      "-1",  "100000000000012", 50)); 
			entries.Add(CreateFakeUser("Lima",		      "-1",  "100000000000013", 30)); 
			entries.Add(CreateFakeUser("Mike",		      "-1",  "100000000000014", 20)); 
			entries.Add(CreateFakeUser("November",        "-1",  "100000000000015", 10));
			fake.rank = 10;
			fake.window = entries.ToArray();
			return fake;
		}
    }
	
	static LeaderboardEntry CreateFakeUser(string zName, string zUserId, string zFacebookId, double zScore)
	{
		var user = new User();
		user.username = zName;
		user.userId = zUserId;
		user.facebookId = zFacebookId;
		
		// half chance of FB avatar, half chance of random collectible
		if( UnityEngine.Random.value < 0.5f)
		{
			user.avatar_id = string.Format("facebook,{0}", zFacebookId);
		}
		else
		{
			user.avatar_id = string.Format("warrior,{0},0", RandomGenerators.RandomOne(ArmyReference.Army._AllCollectibleWarriors).Id);
		}
		
		return new LeaderboardEntry() { 
			score = zScore,
			user = user
		};
	}

    public static void MetaData(string leaderboardKey, 
         Action<LeaderboardMetaData[]> onSuccess, Action<ServiceReturnError> onFailure, bool useFakeData = false)
    {
        LeaderboardMetaData[] fakeMetaData = ( leaderboardKey=="pvp" ) ? FakePVPMetaData : FakeMetaData;
        var urlBit = string.Format("/battle-braves/leaderboard/{0}/metadata", leaderboardKey);
        new HttpServiceRequest<LeaderboardMetaData[]>(urlBit, HttpMethod.GET)
        {
            Headers = Identity.AuthHeaders,
            SuccessCallback = (LeaderboardMetaData[] metaData) => {
                metaData = metaData.OrderBy(x => x.startTimeObject).ToArray();
                onSuccess(metaData);
            },
			FailureCallback = ( ServiceReturnError error ) => {
				// Fake metadata stands in for a failed request only where fake data was asked for.
				if( !useFakeData ) { onFailure( error ); return; }
	            Debug.Log("Error occurred, using fake meta data...");
	            onSuccess(fakeMetaData);
			},
            UseFakeDataForThisRequestOnly = useFakeData, 
            FakeResponseDataObject = fakeMetaData
        }.Request();
    }

    static LeaderboardMetaData[] FakeMetaData
    {
        get
        {
            var fake = new LeaderboardMetaData[1];
            var metaData1 = new LeaderboardMetaData();

            TimeSpan time = DateTime.UtcNow - DateTimeHelpers.UnixEpoch;
            metaData1.startTime =   (long)time.Subtract(new TimeSpan(0,0,30)).TotalMilliseconds;
            metaData1.endTime = 	(long)time.Add(new TimeSpan(0,45,40)).TotalMilliseconds;
            metaData1.state = "Started";
			Debug.Log("Meta times " + metaData1.startTime + " : " + metaData1.endTime);

            metaData1.rewardSchema = new LeaderboardRewardTier[10];

            var reward = new LeaderboardRewardTier();
            reward.startRank = 1;
            reward.rankCount = 1;
            reward.prizes = new Dictionary<string, object>[3];
            var prize = new Dictionary<string, object>();
            prize["Warrior"] = "DefaultCollectibleWarrior130154380766734180";
            reward.prizes[0] = prize;
			prize = new Dictionary<string, object>();
            prize["Talisman"] = "TrinketData/AngelRing2Trinket";
            reward.prizes[1] = prize;
			prize = new Dictionary<string, object>();
            prize["TalismanRecipe"] = "TrinketData/AngelRing3Trinket";
            reward.prizes[2] = prize;

            metaData1.rewardSchema[0] = reward; // 1

            reward = new LeaderboardRewardTier();
            reward.startRank = 2;
            reward.rankCount = 1;
            reward.prizes = new Dictionary<string, object>[1];
            prize = new Dictionary<string, object>();
            prize["RedGems"] = 10;
            reward.prizes[0] = prize;

            metaData1.rewardSchema[1] = reward; // 2

            reward = new LeaderboardRewardTier();
            reward.startRank = 3;
            reward.rankCount = 1;
            reward.prizes = new Dictionary<string, object>[1];
            prize = new Dictionary<string, object>();
            prize["Coins"] = 500;
            reward.prizes[0] = prize;

            metaData1.rewardSchema[2] = reward; // 3

            reward = new LeaderboardRewardTier();
            reward.startRank = 4;
            reward.rankCount = 1;
            reward.prizes = new Dictionary<string, object>[1];
            prize = new Dictionary<string, object>();
            prize["Coins"] = 50;
            reward.prizes[0] = prize;

            metaData1.rewardSchema[3] = reward; // 4

            reward = new LeaderboardRewardTier();
            reward.startRank = 5;
            reward.rankCount = 1;
            reward.prizes = new Dictionary<string, object>[1];
            prize = new Dictionary<string, object>();
            prize["RedGems"] = 50;
            reward.prizes[0] = prize;

            metaData1.rewardSchema[4] = reward; // 5

            reward = new LeaderboardRewardTier();
            reward.startRank = 6;
            reward.rankCount = 1;
            reward.prizes = new Dictionary<string, object>[1];
            prize = new Dictionary<string, object>();
            prize["BlueGems"] = 50;
            reward.prizes[0] = prize;

            metaData1.rewardSchema[5] = reward; // 6

            reward = new LeaderboardRewardTier();
            reward.startRank = 7;
            reward.rankCount = 1;
            reward.prizes = new Dictionary<string, object>[1];
            prize = new Dictionary<string, object>();
            prize["Warrior"] = "DefaultCollectibleWarrior130154380766734180";
            reward.prizes[0] = prize;

            metaData1.rewardSchema[6] = reward; // 7

            reward = new LeaderboardRewardTier();
            reward.startRank = 8;
            reward.rankCount = 1;
            reward.prizes = new Dictionary<string, object>[1];
            prize = new Dictionary<string, object>();
            prize["Talisman"] = "TrinketData/AngelRing2Trinket";
            reward.prizes[0] = prize;

            metaData1.rewardSchema[7] = reward; // 8

            reward = new LeaderboardRewardTier();
            reward.startRank = 9;
            reward.rankCount = 1;
            reward.prizes = new Dictionary<string, object>[1];
            prize = new Dictionary<string, object>();
            prize["Ingredient"] = "Material_Earth_1";
            reward.prizes[0] = prize;

            metaData1.rewardSchema[8] = reward; // 9		
			
            reward = new LeaderboardRewardTier();
            reward.startRank = 10;
            reward.rankCount = 1;
            reward.prizes = new Dictionary<string, object>[1];
            prize = new Dictionary<string, object>();
            prize["PerfectStrike"] = 5;
            reward.prizes[0] = prize;

            metaData1.rewardSchema[9] = reward; // 10	
            
            fake[0] = metaData1;

            return fake;
        }
    }

    static LeaderboardMetaData[] FakePVPMetaData
    {
        get
        {
            var fake = new LeaderboardMetaData[1];
            var metaData1 = new LeaderboardMetaData();

            TimeSpan time = DateTime.UtcNow - DateTimeHelpers.UnixEpoch;
            metaData1.startTime =   (long)time.Subtract(new TimeSpan(0,0,30)).TotalMilliseconds;
            metaData1.endTime = 	(long)time.Add(new TimeSpan(0,45,40)).TotalMilliseconds;
            metaData1.state = "Started";
            Debug.Log("Meta times " + metaData1.startTime + " : " + metaData1.endTime);

            metaData1.rewardSchema = new LeaderboardRewardTier[1];

            var reward = new LeaderboardRewardTier();
            reward.startRank = 1;
            reward.rankCount = 999;
            reward.prizes = new Dictionary<string, object>[1];
            var prize = new Dictionary<string, object>();
            prize["Warrior"] = "DefaultCollectibleWarrior130154380766734180";
            reward.prizes[0] = prize;

            metaData1.rewardSchema[0] = reward; // 1

            fake[0] = metaData1;

            return fake;
        }
    }
}
