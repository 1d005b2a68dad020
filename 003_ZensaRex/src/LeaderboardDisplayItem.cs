/*
 * Base for row components that set themselves up from one ranked leaderboard entry.
 */
using P31;
using UnityEngine;

public abstract class LeaderboardDisplayItem : MonoBehaviour
{
	public abstract void InitialiseForEntry(LeaderboardService.RankedLeaderboardEntry entry);
}
