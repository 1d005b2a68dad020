/*
 * Popup listing up to three rewards of one tier. Awake creates three icon slots from the template
 * and wires the button to Hide. Show moves the popup to a given position, plays the on timeline,
 * fills the slots with the tier's prizes and hides unused slots.
 */
using System.Collections.Generic;
using P31;
using UnityEngine;

public class LeaderboardPrizeInfo : MonoBehaviour
{
	public UIFolder _Folder;
	
	public NGUIButton _Button;
	
	public Timeline _OnTimeline;
	public Timeline _OffTimeline;
	
	public UIGrid _Grid;

    public GameObject _PrizeTemplate;
    private List<GameObject> _prizes;
	
	void Awake()
	{
		_Button.Trigger.Triggered = Hide;
		
		// The template is active while slots are cloned so they start active, then it is hidden.
		_PrizeTemplate.SetActive(true);
		_prizes = new List<GameObject>();
		// they shouldn't be able to unlock more than 3 things via leaderboards
		for(int i = 0; i < 3; i++)
		{
			GameObject itemIcon = GameObjectUtils.InstantiateAndAttach(_PrizeTemplate, _Grid.gameObject, false);
		
			itemIcon.name = "Prize Icon " + (i);
            _prizes.Add(itemIcon);
		}
		_PrizeTemplate.SetActive(false);

		_Grid.Reposition();
	}
	
	public void Show(LeaderboardRewardTier zSchema, Vector3 zPosition)
	{
		_Folder.transform.position = zPosition;
		
		_OffTimeline.Stop();
		_OnTimeline.Play(true);
		
		// i carries over into the second loop. With two prizes, slots 0 and 1 are filled and slot
		// 2 is hidden; with five prizes, only the first three are shown.
		int i = 0;
		for (; i < zSchema.Prizes.Count; i++)
        {
            // too many items need to be shown
            if(i >= 3)
            {
                break;
            }

            _prizes[i].SetActive(true);
            ServerRewardDisplayItem[] displays = _prizes[i].GetComponentsInChildren<ServerRewardDisplayItem>(true);
            foreach(ServerRewardDisplayItem display in displays)
            {
                display.ShowReward(zSchema.Prizes[i]);
            }
        }
		
		for (; i < 3; i++)
		{
			_prizes[i].SetActive(false);
		}
		
		_Grid.Reposition();
	}
	
	void Hide()
	{
		// Hiding only swaps the timelines; the slots keep their last contents until the next Show.
		_OnTimeline.Stop();
		_OffTimeline.Play(true);
	}
}
