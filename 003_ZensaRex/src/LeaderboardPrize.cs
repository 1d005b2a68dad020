/*
 * Shows one reward tier as a tile: a rank-range title and the tier's prizes passed to every child
 * RewardMessageDisplayer, including inactive ones.
 */
using UnityEngine;
using P31;

public class LeaderboardPrize : MonoBehaviour
{	
	public NGUIButton _Button;
	public UILabel _RanksLabel;
	public UIGrid _ItemGrid;
	
	private bool _isAwake = false;
	
	void Awake()
	{
		// The guard lets OnEnable and SetupPrize call Awake early while its body runs once.
		if (_isAwake) return;
		_isAwake = true;
	}
	
	void OnEnable()
	{
		if (!_isAwake) Awake();
		
		_ItemGrid.Reposition();
	}
	
	public void SetupPrize(LeaderboardRewardTier schema, string prizeName)
	{
		if (!_isAwake) Awake();
		
		int startRank = schema.startRank;
		if (startRank < 1)
			startRank = 1;
		// The end rank is start plus count minus one, with both ends clamped to at least 1. For
		// example, start 4 with count 3 gives "4 to 6" in the multi format, while count 1 gives
		// the single format with 4.
		int endRank = startRank + schema.rankCount - 1;
		if (endRank < 1)
			endRank = 1;
		
		if (startRank == endRank)
		{
			_RanksLabel.text = string.Format(LeaderboardStrings.Instance._PrizeTitleSingle.Translate(), prizeName, startRank);		
		}
		else
		{	
			_RanksLabel.text = string.Format(LeaderboardStrings.Instance._PrizeTitleMulti.Translate(), prizeName, startRank, endRank);
		}
		
		RewardMessageDisplayer[] itemDisplays = GetComponentsInChildren<RewardMessageDisplayer>(true);
		foreach(RewardMessageDisplayer itemDisplay in itemDisplays)
		{
			itemDisplay.DisplayMessage(schema.Prizes);
		}
	}
	
}
