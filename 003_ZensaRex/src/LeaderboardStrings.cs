/*
 * ScriptableObject holding the translatable leaderboard texts, loaded from the Resources asset
 * named LeaderboardStrings on first access to Instance and cached.
 */
using UnityEngine;
using P31;

public class LeaderboardStrings : ScriptableObject 
{	
	/// <summary>
	/// Indexed by prize index. In LeaderboardEntry, its length decides whether an index is a named
	/// prize or a reward tier.
	/// </summary>
	public TranslatableString[] _PrizeNames;
	
	public TranslatableString _PrizeTitleSingle;
	public TranslatableString _PrizeTitleMulti;
	
	public TranslatableString _LeaderboardNotAvailable;
	public TranslatableString _LeaderboardEnded;
	public TranslatableString _LeaderboardStarting;
	public TranslatableString _LeaderboardEmptyBoard;
	
	public TranslatableString _CountdownDay;
	public TranslatableString _CountdownDays;
	
	public TranslatableString _CountdownHour;
	public TranslatableString _CountdownHours;
	
	public TranslatableString _CountdownMinutes;
	
	public TranslatableString _SignUpNow;
	
	private static LeaderboardStrings _instance = null;
	public static LeaderboardStrings Instance
	{
		get
		{
			if (_instance == null)
			{
				// The as cast yields null if the asset is missing or of another type, and the next
				// access then tries loading again.
				_instance = Resources.Load("LeaderboardStrings", typeof(LeaderboardStrings)) as LeaderboardStrings;
			}
			return _instance;
		}
	}
}
