/*
 * Resets the reward display, writes the amount and moves the icon timeline to the time given by
 * the type.
 */
using UnityEngine;

public class GateReward : MonoBehaviour 
{
	public UILabel _Amount;

	public Timeline _IconTimeline;
	public Timeline _ResetTimeline;
		
	public void ShowReward(int amount, float type)
	{
		_ResetTimeline.GotoAndStop(0);
		_Amount.text = amount.ToString();
		if(_IconTimeline != null)
			_IconTimeline.GotoTime(type);
	}
}
