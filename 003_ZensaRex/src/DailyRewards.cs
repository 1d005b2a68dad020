using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily rewards, from the DailyRewards asset: one may be claimed each day (UTC), in turn, each
/// written as the server writes a prize. After the last, the turn starts again at the first.
/// </summary>
public class DailyRewards : SingletonAsset<DailyRewards>
{
	public Dictionary<string, object>[] _Rewards = new Dictionary<string, object>[0];

	public bool CanClaimReward()
	{
		return PlayerStats.Instance.LastDailyRewardClaimed.Date < DateTime.UtcNow.Date;
	}

	/// <summary>
	/// Claimed in the current turn through the rewards.
	/// </summary>
	public bool HasRewardBeenClaimed(int zIndex)
	{
		return zIndex < PlayerStats.Instance.DailyRewardIndex;
	}

	public ServerReward GetReward(int zIndex)
	{
		return ServerReward.FromJson(_Rewards[zIndex]);
	}

	/// <summary>
	/// Gives the player the next reward and saves.
	/// </summary>
	public void ClaimReward()
	{
		int index = PlayerStats.Instance.DailyRewardIndex;
		GetReward(index).ApplyToSaveGame("daily_reward_" + index);
		PlayerStats.Instance.DailyRewardIndex = (index + 1) % _Rewards.Length;
		PlayerStats.Instance.LastDailyRewardClaimed = DateTime.UtcNow;
		SaveGame.Instance.SaveAllGameData();
	}
}

/// <summary>
/// One daily reward in the rewards widget: its day, what it gives and whether it was claimed.
/// </summary>
[RequireComponent(typeof(UIFolder))]
public class RewardsEntry : MonoBehaviour
{
	public UILabel _Day;
	public UILabel _Reward;
	public GameObject _Claimed;
	public Timeline _ClaimRewardTimeline;

	public void SetAlpha(float zAlpha)
	{
		GetComponent<UIFolder>().Alpha = zAlpha;
	}

	public void ShowReward(int zIndex, bool zClaimed)
	{
		_Day.text = "Day " + (zIndex + 1);
		_Reward.text = DailyRewards.Instance.GetReward(zIndex).ShortRewardMessage;
		_Claimed.SetActive(zClaimed);
	}
}
