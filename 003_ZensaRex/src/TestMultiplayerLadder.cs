/*
 * Debug buttons for stepping through a multiplayer ladder. Each instance performs one action,
 * chosen by what. Every live instance sits in a static list, so after any action all buttons
 * refresh their visibility and label from the current ladder state. The chosen opponent is static
 * and shared between buttons: one button picks it and another completes the entry against it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TestMultiplayerLadder : EventReceiver
{
    public enum What
    {
        NEW_LADDER,
        CHOOSE_A_FREE_OPPONENT,
        COMPLETE_OPPONENT,
        BANK,
	};
	public What what;

	public static MultiplayerLadderOpponentChoice _ChosenOpponent = null;

    /// <summary>
    /// Filled in Awake and emptied in OnDestroy, so only live buttons are refreshed.
    /// </summary>
    static List<TestMultiplayerLadder> _testers = new List<TestMultiplayerLadder>();

    void Awake()
    {
        _testers.Add(this);
        Refresh();
    }

    void OnDestroy()
    {
        _testers.Remove(this);
    }
	
	public override void Trigger()
	{
		switch(what)
		{
			case What.NEW_LADDER:
                break;

			case What.CHOOSE_A_FREE_OPPONENT:
                // Picks the first unused opponent in list order, or null when all are used.
                _ChosenOpponent = MultiplayerLadderSaveGame.Instance.CurrentLadder._Opponents.FirstOrDefault(opponentChoice => !opponentChoice._Used);
				break;

			case What.COMPLETE_OPPONENT:
                // Needs an opponent chosen first; clearing it afterwards brings the choose button
                // back.
                MultiplayerLadderSaveGame.Instance.CompleteEntry(_ChosenOpponent._Opponent);
                _ChosenOpponent = null;
                break;

            case What.BANK:
                Debug.Log("Banking " + MultiplayerLadderSaveGame.Instance.CurrentLadder.GoldWon + " gold and " + MultiplayerLadderSaveGame.Instance.CurrentLadder.BattlePointsWon + " battle points");
                MultiplayerLadderSaveGame.Instance.Bank();

                break;
        }

        foreach(TestMultiplayerLadder tester in _testers)
        {
            tester.Refresh();
        }
    }

    void Refresh()
    {
        // The button is searched for in parents, so the tester must sit on or under an NGUIButton.
        NGUIButton button = NGUITools.FindInParents<NGUIButton>(gameObject);
        bool display = true;
        string message = string.Empty;

        switch(what)
        {
            case What.NEW_LADDER:
                display = MultiplayerLadderSaveGame.Instance.CurrentLadder == null;
                message = "New Ladder";
                break;
            case What.CHOOSE_A_FREE_OPPONENT:
                // Choose shows only while a ladder exists and nothing is picked; complete shows
                // only once something is picked.
                display = MultiplayerLadderSaveGame.Instance.CurrentLadder != null && _ChosenOpponent == null;
                Debug.LogWarning("current ladder null? " + (MultiplayerLadderSaveGame.Instance.CurrentLadder == null) + " chosen opponent == null? " + (_ChosenOpponent == null));
                message = "Choose Opponent";
                break;
            case What.COMPLETE_OPPONENT:
                display = _ChosenOpponent != null;
                message = "Complete Opponent";
                break;
            case What.BANK:
                // Bank appears once at least one rung is won, since before that there is nothing
                // to pay out.
                display = MultiplayerLadderSaveGame.Instance.CurrentLadder != null && MultiplayerLadderSaveGame.Instance.CurrentLadder.HighestCompleteEntry != null;
                if (display)
                 {
                    message = "Bank\n(" + MultiplayerLadderSaveGame.Instance.CurrentLadder.BattlePointsWon + " BP";
                }
                break;
        }

        button.gameObject.SetActive(display);
        button.Label = message;
    }

    void OnOpponentsLoaded(MultiplayerLadderOpponent[] opponents)
    {
        // The new ladder is stored through the setter, which saves it, and then every button
        // refreshes.
        MultiplayerLadder newLadder = MultiplayerLadder.FromUserList(opponents);

        Debug.Log("Got ladder with " + newLadder._Entries.Count + " entries:");

        foreach(MultiplayerLadderEntry entry in newLadder._Entries)
        {
            Debug.Log("\t" + entry);
        }

        MultiplayerLadderSaveGame.Instance.CurrentLadder = newLadder;

        foreach(TestMultiplayerLadder tester in _testers)
        {
            tester.Refresh();
        }
    }
}
