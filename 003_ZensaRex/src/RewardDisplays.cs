using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Shows the messages of a list of rewards on its label, one a line.
/// </summary>
public class RewardMessageDisplayer : MonoBehaviour
{
	public UILabel _Label;

	public void DisplayMessage(List<ServerReward> zRewards)
	{
		_Label.text = string.Join("\n", zRewards.Where(reward => reward.IsValid).Select(reward => reward.ShortRewardMessage).ToArray());
	}
}

/// <summary>
/// Shows one reward's short message on its label.
/// </summary>
public class ServerRewardDisplayItem : MonoBehaviour
{
	public UILabel _Label;

	public void ShowReward(ServerReward zReward)
	{
		_Label.text = zReward.ShortRewardMessage;
	}
}
