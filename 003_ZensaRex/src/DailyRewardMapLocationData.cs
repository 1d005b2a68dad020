/*
 * Config data listing, for each day, the matches offered at the daily reward location, each with
 * difficulty, stamina cost and coin reward, serialised to JSON under short key names.
 */
using System;
using UnityEngine;

public class DailyRewardMapLocationData : ConfigDiffObject<DailyRewardMapLocationData>
{
	[Serializable]
	public class MatchData
    {
		[JsonFx.Json.JsonIgnore]
		public WarriorVisuals _DebugWarriorVisuals;

		[JsonFx.Json.JsonName("Diff")]
		[Percentage]
		public float _Difficulty;

		[JsonFx.Json.JsonName("Stam")]
		public int _StaminaRequired = 1;

		[JsonFx.Json.JsonName("Coins")]
		public int _CoinsForWin = 1000;
	}

	[Serializable]
	public class DailyMatches
    {
		public MatchData[] _MatchesForTheDay;
	}

	public DailyMatches[] _DailyMatches;
}
