/*
 * Models PvP season metadata from the server and maps a points total to a reward rank.
 * PVPSeasonService.MetaData requests the season list, or builds fake seasons when asked, and
 * returns it sorted by start time. Each PVPSeasonMetaData needs Initialise before its time and
 * rank queries are meaningful: it converts startTime into startTimeObject, sorts rewardSchema by
 * rankNumber and parses the state string into an enum. GetRankIndexFromPoints runs Initialise
 * lazily, but the time properties do not. Each rank's prize dictionaries become ServerReward
 * objects through Prizes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PVPSeasonRank
{
    public int rankNumber;
    /// <summary>
    /// A null cap marks the top rank; GetRankIndexFromPoints returns it as soon as the scan reaches
    /// it.
    /// </summary>
    public int? maximumPoints;
    public Dictionary<string, object>[] prizes;

    /// <summary>
    /// Builds a fresh list on every read, converting each prize dictionary through
    /// ServerReward.FromJson.
    /// </summary>
    public List<ServerReward> Prizes { get { return prizes.Select(p => ServerReward.FromJson(p)).ToList(); } }
}

[Serializable]
public class PVPSeasonMetaData
{
    public string id; 				
    public long startTime;			
    public long? endTime;
    /// <summary>
    /// Filled only by Initialise from startTime; until then it holds default(DateTime), so
    /// HasStarted reads true and StartCountdown is hugely negative.
    /// </summary>
    public DateTime startTimeObject;
    public string baseBannerURL;
    public string banner;
    public string state;
    public PVPSeasonRank[] rewardSchema;

    private ePVPSeasonMetaState         _metaState;
    /// <summary>
    /// Set by Initialise so that GetRankIndexFromPoints sorts the schema at most once on its own.
    /// </summary>
    private bool                        _initialised;
    
    /// <summary>
    /// A season with no endTime gets TimeSpan.MaxValue here and so is always active; a season that
    /// has not started yet also counts as active.
    /// </summary>
    public bool IsActive { get { return TimeRemaining > TimeSpan.Zero; } }
    public bool HasStarted {    get { return (DateTime.UtcNow - startTimeObject) > TimeSpan.Zero; } }
    
    public bool WillEverEnd { get { return endTime != null; } }
    /// <summary>
    /// A null endTime is read as 0 milliseconds, so callers should check WillEverEnd first.
    /// </summary>
    public DateTime EndTimeObject { get { return DateTimeHelpers.MillisecondsToDateTime(endTime ?? 0); }  }
    public bool HasFinished { get { return endTime != null && DateTime.UtcNow.Subtract(EndTimeObject) > TimeSpan.Zero; } }
    public TimeSpan TimeRemaining { get { return ( endTime == null ) ? TimeSpan.MaxValue : EndTimeObject - DateTime.UtcNow; } }

    public TimeSpan StartCountdown { get { return startTimeObject - DateTime.UtcNow; } }

    public ePVPSeasonMetaState State { get { return _metaState; } set { _metaState = value; } }

    /// <summary>
    /// Runs only while the enum is still Unknown, so a state set through State, or one already
    /// parsed, is kept. Spaces become underscores, e.g. "Not Started" parses as Not_Started; any
    /// name the enum lacks sets Error and logs.
    /// </summary>
    public void ParseStateString()
    {
        // do the enum mapping here
        if (_metaState == ePVPSeasonMetaState.Unknown)
        {
            var withUnderscore = state.Replace(" ", "_");
            try { _metaState = (ePVPSeasonMetaState)Enum.Parse(typeof(ePVPSeasonMetaState), withUnderscore); }
            catch { Debug.LogError("Couldn't convert metadata state to enum!! " + state); _metaState = ePVPSeasonMetaState.Error; }
        }
    }

    public void Initialise()
    {
        startTimeObject = DateTimeHelpers.MillisecondsToDateTime(startTime);
        // Ascending rankNumber order is what the downward scan in GetRankIndexFromPoints relies
        // on.
        rewardSchema = rewardSchema.OrderBy(x => x.rankNumber).ToArray();
        ParseStateString();
        _initialised = true;
    }
    
    /// <summary>
    /// Has no empty-schema check, unlike GetRank; an empty schema gives index -1 here.
    /// </summary>
    public PVPSeasonRank GetRankFromPoints(int zPoints)
    {
        int rankIndex = GetRankIndexFromPoints(zPoints);
        return rewardSchema[rankIndex];
    }
    
    public PVPSeasonRank GetRank(int zRankIndex)
    {
        if (rewardSchema == null || rewardSchema.Length == 0) return null;
        // Out-of-range indexes are clamped to the first or last rank instead of failing.
        int rankIndex = Mathf.Clamp( zRankIndex, 0, rewardSchema.Length-1 );
        return rewardSchema[rankIndex];
    }
    
    /// <summary>
    /// Walks from the last rank toward the first and returns the first index whose cap is null or
    /// at least zPoints. With the 15-rank fake schema, 30 points skip index 14 (cap 20) and stop at
    /// index 13 (cap 40); 200000 points pass every cap and reach index 0, whose cap is null.
    /// </summary>
    public int GetRankIndexFromPoints(int zPoints)
    {
        if (!_initialised) Initialise();

        // first rank has no max
        for( int rankIndex = rewardSchema.Length-1; rankIndex >= 0 ; --rankIndex )
        {
            var rank = rewardSchema[rankIndex];
            if (rank.maximumPoints == null) return rankIndex;
            if ( zPoints <= rank.maximumPoints.Value ) 
            {
                return rankIndex;
            }
        }
        
        // Reached only when no rank has a null cap and zPoints exceeds every cap, or when the
        // schema is empty (giving -1).
        return rewardSchema.Length - 1;
    }

    /// <summary>
    /// Reads the schema in its current order and does not call Initialise. A null cap becomes
    /// int.MaxValue; e.g. index 20 on a 15-rank schema clamps to 14 and, after sorting, returns 20
    /// with the fake data.
    /// </summary>
    public int GetPointsForRankIndex(int zIndex)
	{
	  int rankIndex = Mathf.Clamp(zIndex, 0, rewardSchema.Length - 1);
	  if (rewardSchema[rankIndex].maximumPoints == null)
	  {
		return int.MaxValue;
	  }
	  return rewardSchema[rankIndex].maximumPoints.Value;
	}

    public override string ToString()
    {
        var sb = new System.Text.StringBuilder();
        
        // The end time prints as "never" when endTime is null, which avoids converting 0 ms.
        sb.Append(string.Format("Start {0}, {1} : End {2} : State {3} : Num Schemas {4}",
            startTime, startTimeObject, endTime==null ? "never" : EndTimeObject.ToString(), 
            State, rewardSchema.Length));
        return sb.ToString();
    }
}

public class PVPSeasonService
{
    public static void MetaData(
        Action<PVPSeasonMetaData[]> onSuccess, Action<ServiceReturnError> onFailure, bool useFakeData = false )
    {
        // Sorted by the start time the server sends (startTimeObject is only set once Initialise
        // has run). Failures go straight to onFailure, with no fallback data.
        new HttpServiceRequest<PVPSeasonMetaData[]>( "/warriors/pvp/season/metadata", HttpMethod.GET )
        {
            Headers = Identity.AuthHeaders,
            SuccessCallback = (PVPSeasonMetaData[] metaData) => {
                metaData = metaData.OrderBy(x => x.startTime).ToArray();
                onSuccess(metaData);
            },
            FailureCallback = onFailure,
            UseFakeDataForThisRequestOnly = useFakeData,
            FakeResponseDataObject = useFakeData ? FakeMetaData : null
        }.Request();
    }
    
    /// <summary>
    /// Two seasons relative to now: one started 30 seconds ago and ends in 20 seconds, the other
    /// starts in 25 seconds and ends in 3h25m40s. Their state strings cover both the plain and the
    /// space-replaced enum parse.
    /// </summary>
    static PVPSeasonMetaData[] FakeMetaData
    {
        get
        {
            var fake = new PVPSeasonMetaData[2];
            
            {
            var metaData1 = new PVPSeasonMetaData();

            TimeSpan time = DateTime.UtcNow - DateTimeHelpers.UnixEpoch;
            metaData1.id = "FakeID_1";
            metaData1.startTime =   (long)time.Subtract(new TimeSpan(0,0,30)).TotalMilliseconds;
            metaData1.endTime = 	(long)time.Add(new TimeSpan(0,0,20)).TotalMilliseconds;
            metaData1.baseBannerURL = "http://banners.cdn.example/banners/";
            metaData1.banner = "PVPPlaceholderBanner.png";
            metaData1.state = "Started";
            Debug.Log("Meta times " + metaData1.startTime + " : " + metaData1.endTime);

            // Fifteen ranks: rank 1 has no cap, and the caps halve from 163840 at rank 2 down to
            // 20 at rank 15.
            metaData1.rewardSchema = new PVPSeasonRank[15];

            metaData1.rewardSchema[0]   = CreateRank(1,     null,   10000,  10,     0x00000000, true);  // 1
            metaData1.rewardSchema[1]   = CreateRank(2,     163840, 1000,   9,      0x00001000, false); // 2
            metaData1.rewardSchema[2]   = CreateRank(3,     81920,  900,    8,      0x00000800, false); // 3
            metaData1.rewardSchema[3]   = CreateRank(4,     40960,  800,    7,      0x00000400, false); // 4
            metaData1.rewardSchema[4]   = CreateRank(5,     20480,  700,    6,      0x00000200, false); // 5
            metaData1.rewardSchema[5]   = CreateRank(6,     10240,  600,    5,      0x00000100, false); // 6
            metaData1.rewardSchema[6]   = CreateRank(7,     5120,   500,    4,      0x00000080, false); // 7
            metaData1.rewardSchema[7]   = CreateRank(8,     2560,   400,    3,      0x00000040, false); // 8
            metaData1.rewardSchema[8]   = CreateRank(9,     1280,   350,    2,      0x00000020, false); // 9
            metaData1.rewardSchema[9]   = CreateRank(10,    640,    300,    1,      0x00000010, false); // 10
            metaData1.rewardSchema[10]  = CreateRank(11,    320,    250,    0,      0x00000008, false); // 11
            metaData1.rewardSchema[11]  = CreateRank(12,    160,    200,    0,      0x00000004, false); // 12
            metaData1.rewardSchema[12]  = CreateRank(13,    80,     150,    0,      0x00000002, false); // 13
            metaData1.rewardSchema[13]  = CreateRank(14,    40,     100,    0,      0x00000001, false); // 14
            metaData1.rewardSchema[14]  = CreateRank(15,    20,     50,     0,      0x00000000, false); // 15
            
            fake[0] = metaData1;
            }
            
            {
            var metaData2 = new PVPSeasonMetaData();
            
            TimeSpan time = DateTime.UtcNow - DateTimeHelpers.UnixEpoch;
            metaData2.id = "FakeID_2";
            metaData2.startTime =   (long)time.Add(new TimeSpan(0,0,25)).TotalMilliseconds;
            metaData2.endTime = 	(long)time.Add(new TimeSpan(3,25,40)).TotalMilliseconds;
            metaData2.baseBannerURL = "http://banners.cdn.example/banners/";
            metaData2.banner = "PVPPlaceholderBanner.png";
            metaData2.state = "Not Started";
            Debug.Log("Meta times " + metaData2.startTime + " : " + metaData2.endTime);

            metaData2.rewardSchema = new PVPSeasonRank[6];

            metaData2.rewardSchema[0] = CreateRank(1,   null,   10000,  10,     0, true);   // 1
            metaData2.rewardSchema[1] = CreateRank(2,   163840, 10,     0x1D,   0x1000);    // 2
            metaData2.rewardSchema[2] = CreateRank(3,   81920,  9,      0x1C,   0x0800);    // 3
            metaData2.rewardSchema[3] = CreateRank(4,   40960,  8,      0x1B,   0x0400);    // 4
            metaData2.rewardSchema[4] = CreateRank(5,   20480,  7,      0x1A,   0x0200);    // 5
            metaData2.rewardSchema[5] = CreateRank(6,   10240,  6,      0x19,   0x0100);    // 6

            fake[1] = metaData2;
            }

            return fake;
        }
    }
    
    /// <summary>
    /// Adds prize dictionaries in a fixed order: RedGems, BlueGems, Warrior, then Coins, each only
    /// when positive or requested. The result is never empty, because a rank with no other prize
    /// gets coins forced to 1234.
    /// </summary>
    static PVPSeasonRank CreateRank(int rankNumber, int? maxPoints, int coins, int gems, int social, bool warrior=false)
    {
        var rank = new PVPSeasonRank();
        rank.rankNumber = rankNumber;
        rank.maximumPoints = maxPoints;
        
        var pList = new List<Dictionary<string, object>>();
        if( gems > 0 )
        {   
            var prize1 = new Dictionary<string, object>();
            prize1["RedGems"] = gems;
            pList.Add(prize1);
        }
        if( social > 0 )    
        {
            var prize2 = new Dictionary<string, object>();
            prize2["BlueGems"] = social;
            pList.Add(prize2);
        }
        if (warrior)  
        {
            var prize3 = new Dictionary<string, object>();
            prize3["Warrior"] = "DefaultCollectibleWarrior130295032064922209";
            pList.Add(prize3);
        }
        // E.g. fake rank 15 passes 0 gems, a zero social value and no warrior, so its 50 coins
        // become 1234.
        if( pList.Count == 0)
        {
            coins = 1234;
        }
        if (coins > 0)  
        {
            var prize4 = new Dictionary<string, object>();
            prize4["Coins"] = coins;
            pList.Add(prize4);
        }
        rank.prizes = pList.ToArray();
        
        return rank;
    }
    
}
