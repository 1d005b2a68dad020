/*
 * Event receiver that starts the ladder screen's win or loss effects when its flag is set.
 */
using UnityEngine;

public class MultiplayerLadderUIEvents : EventReceiver
{
	public bool _TriggerLadderEffects;

	public override void Trigger()
	{
		if(_TriggerLadderEffects)
		{
			SceneSingleton<MultiplayerLadderUI>.Instance.ShowLadderEffects();
		}
	}
}
