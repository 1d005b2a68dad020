/*
 * Saves all game data through the SaveGame singleton when triggered.
 */
using UnityEngine;

public class DebugWinFightEvent : EventReceiver
{
	public override void Trigger()
	{
		SaveGame.Instance.SaveAllGameData();
	}
}
