/*
 * A scrolling grid of daily reward entries built on ClippedUIGrid. Start measures one cell from
 * the item template plus padding, collects a RewardsEntry for each grid item, sizes the grid to
 * the daily rewards list and draws it. OnEnable redraws only once Start has run, because the entry
 * list and cell width exist only after that. A highlight is moved from its starting position by
 * whole cells to mark the current reward day.
 */
using UnityEngine;

using System.Collections.Generic;


public class RewardsWidget : ClippedUIGrid
{
	public UIFolder _HighlightFolder;
	Vector3 _originalHighlightPosition = Vector3.zero;

	bool _started = false;
	


	void Awake()
	{
		_started = false;
	}

	void Start()
	{
		_started = true;
	   
		_GridItemTemplate.gameObject.SetActive(true);
		// The template is activated first so that its bounds can be measured.
		cellWidth = NGUIMath.CalculateRelativeWidgetBounds(_GridItemTemplate.transform).size.x;

		cellWidth += _ItemPadding;	   
		_DraggablePanel.gameObject.SetActive(true);
	   
	   
		 Init();

		_entryList = new List<RewardsEntry>();
		foreach(var item in _gridItems)
		{
			var entry = item.gameObject.GetComponent<RewardsEntry>();
			_entryList.Add(entry);
		}			 

		_originalHighlightPosition = _HighlightFolder.transform.localPosition;
		SetHighlight();

		Debug.Log("setting number of items: " + DailyRewards.Instance._Rewards.Length);
		SetNumberOfItems(DailyRewards.Instance._Rewards.Length);

		ClearCache();
		RefreshGrid();
	}

	void OnEnable()
	{
		if(_started)
		{
			ClearCache();
			RefreshGrid();
			SetHighlight();
		}
	}
	
	void SetHighlight()
	{
		int index = -1;
		if(DailyRewards.Instance.CanClaimReward()){
			index = PlayerStats.Instance.DailyRewardIndex;
	   
		}else{
			// When nothing can be claimed, the highlight marks the last claimed day, wrapping to
			// the final reward when the index is 0. For example, index 3 highlights cell 2, and
			// index 0 with seven rewards highlights cell 6.
			index = (PlayerStats.Instance.DailyRewardIndex > 0 ) ?(PlayerStats.Instance.DailyRewardIndex-1): (DailyRewards.Instance._Rewards.Length-1);
		}
		var offsetPosition = _originalHighlightPosition;
		offsetPosition.x += cellWidth * index;	
		
		_HighlightFolder.transform.localPosition = offsetPosition;
	}
	



	List<RewardsEntry> _entryList;
	protected override bool FillSlot(int slotIndex, int itemIndex)
	{		

		if(itemIndex >= 0 && itemIndex < DailyRewards.Instance._Rewards.Length)
		{
			var hasBeenClaimed = DailyRewards.Instance.HasRewardBeenClaimed(itemIndex);
			
			_entryList[slotIndex].SetAlpha(1.0f);
			_entryList[slotIndex].ShowReward(itemIndex, hasBeenClaimed);
			return true;
		}
		else
		{
			// Slots beyond the reward list are hidden by setting their alpha to zero rather than
			// by deactivating them.
			_entryList[slotIndex].SetAlpha(0.0f);
			return false;
		}
	}


	
	public void ClaimReward(int zRewardIndex)
	{
		var slotIndex = GetSlotIndexForItem(zRewardIndex);

		// A slot index of -1 means the reward is not in any visible slot, so no claim animation
		// plays.
		if(slotIndex != -1)
		{
			_entryList[slotIndex]._ClaimRewardTimeline.Play(true);
		}
	   
	}
}
