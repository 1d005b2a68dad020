/*
 * Event receiver that, when triggered, banks the current multiplayer ladder's winnings.
 */
using UnityEngine;


public class BankCurrentLadder : EventReceiver
{
	public override void Trigger()
	{
		MultiplayerLadderSaveGame.Instance.Bank();
	}
}
