/*
 * Ladder screen that shows progress and plays the result of the last fight. Start gathers the rung
 * items sorted by _LadderIndex, rewinds the current rung and shows every lower rung as won.
 * ShowLadderEffects then plays the win or loss on the current rung.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class MultiplayerLadderUI : SceneSingleton<MultiplayerLadderUI>
{
    private List<MultiplayerLadderUIItem> _multiplayerUIItems = new List<MultiplayerLadderUIItem>();

	public Timeline _LostTimeline;

    public int _DebugIndex;

    void Start()
    {
        _multiplayerUIItems.AddRange(GetComponentsInChildren<MultiplayerLadderUIItem>());
        _multiplayerUIItems.Sort((x, y) => { return x._LadderIndex.CompareTo(y._LadderIndex); } );

        // _DebugIndex is used when FightInfo.FrontEndInitialised is false; otherwise the saved
        // ladder gives the index.
        int currentEntryIdx = _DebugIndex;

        if(FightInfo.FrontEndInitialised)
        {
            currentEntryIdx = MultiplayerLadderSaveGame.Instance.CurrentLadder.CurrentEntryIndex;
        }

        _multiplayerUIItems[currentEntryIdx].PreWon();

        for(int i = 0; i < currentEntryIdx; i++)
        {
            _multiplayerUIItems[i].AlreadyWon();
        }
    }

    public void ShowLadderEffects()
    {
        int currentEntryIdx = _DebugIndex;
        if(FightInfo.FrontEndInitialised)
        {
            currentEntryIdx = MultiplayerLadderSaveGame.Instance.CurrentLadder.CurrentEntryIndex;
        }

        if(FightStats.WonFight)
        {
            // A win chains the next rung's UpNext animation after its own; the top rung has
            // nothing to chain. E.g. with 5 rungs and index 4, Won gets null.
            if(currentEntryIdx < _multiplayerUIItems.Count - 1)
            {
                _multiplayerUIItems[currentEntryIdx].Won(_multiplayerUIItems[currentEntryIdx + 1].UpNext);
            }
            else
            {
                _multiplayerUIItems[currentEntryIdx].Won(null);
            }
        }
        else
        {
            _multiplayerUIItems[currentEntryIdx].Lost(Lost);
        }
    }
    
    private void Lost()
	{
		_LostTimeline.Play();
	}
}
