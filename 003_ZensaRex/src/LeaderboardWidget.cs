using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a board: one LeaderboardEntry row below it for each entry, top entries first, and only
/// the rows with an entry.
/// </summary>
public class LeaderboardWidget : MonoBehaviour
{
	List<LeaderboardService.RankedLeaderboardEntry> _topEntries, _entries;

	/// <summary>
	/// The board's entries; the rows show them as they arrive.
	/// </summary>
	public List<LeaderboardService.RankedLeaderboardEntry> TopLeaderboardEntries { get { return _topEntries; } set { _topEntries = value; ShowBoard(); } }
	public List<LeaderboardService.RankedLeaderboardEntry> LeaderboardEntries { get { return _entries; } set { _entries = value; ShowBoard(); } }

	/// <summary>
	/// The player's rank on the board around them; 0 when they aren't on it.
	/// </summary>
	public int PlayerRank
	{
		get
		{
			LeaderboardService.RankedLeaderboardEntry mine = LeaderboardEntries == null ? null : LeaderboardEntries.Find(entry => entry.IsLocalUser);
			return mine == null ? 0 : mine.rank;
		}
	}

	public bool IsVisible
	{
		get { return gameObject.activeSelf; }
		set { gameObject.SetActive(value); }
	}

	public void ShowBoard()
	{
		List<LeaderboardService.RankedLeaderboardEntry> entries = new List<LeaderboardService.RankedLeaderboardEntry>();
		if (TopLeaderboardEntries != null) entries.AddRange(TopLeaderboardEntries);
		if (LeaderboardEntries != null) entries.AddRange(LeaderboardEntries.FindAll(entry => !entries.Exists(shown => shown.rank == entry.rank)));

		LeaderboardEntry[] rows = GetComponentsInChildren<LeaderboardEntry>(true);
		for (int i = 0; i < rows.Length; i++)
		{
			rows[i].gameObject.SetActive(i < entries.Count);
			if (i < entries.Count)
			{
				rows[i].SetUIElements(entries[i], Leaderboards.Instance.GetCurrentMetaData());
				rows[i]._RankLabel.text = entries[i].rank.ToString();
				rows[i]._NameLabel.text = entries[i].user == null ? string.Empty : entries[i].user.username;
				rows[i]._ScoreLabel.text = entries[i].score.ToString();
				foreach (LeaderboardDisplayItem item in rows[i].GetComponentsInChildren<LeaderboardDisplayItem>(true))
				{
					item.InitialiseForEntry(entries[i]);
				}
			}
		}
	}
}
