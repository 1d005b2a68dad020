/*
 * Leaderboard kinds indexed 0 to 2, with NOT_VALID at -1 and NUM_BOARDS holding the count of 3.
 */
using UnityEngine;

public enum eLeaderboardType
{
    NOT_VALID = -1,
    GLOBAL = 0,
    LEAGUE = 1,
    FRIENDS = 2,
    NUM_BOARDS = 3
};
