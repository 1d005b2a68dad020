/*
 * Serializable ladder state: an ordered list of reward entries climbed from first to last, plus
 * the opponents the player may pick, each usable once. Progress is derived rather than stored: the
 * current entry is the first incomplete one and the winnings come from the last complete one.
 * CompleteCurrent records each won fight.
 */
using System;
using System.Linq;
using System.Collections.Generic;

[Serializable]
public class MultiplayerLadder
{
    public List<MultiplayerLadderEntry> _Entries = new List<MultiplayerLadderEntry>();
    public List<MultiplayerLadderOpponentChoice> _Opponents = new List<MultiplayerLadderOpponentChoice>();

    /// <summary>
    /// Opponent passed to the latest CompleteCurrent; opponent items compare against it by
    /// reference to play the just-used animation.
    /// </summary>
    public MultiplayerLadderOpponent _LastBeatenOpponent;

    public MultiplayerLadder()
    {
    }

    public MultiplayerLadder(IEnumerable<MultiplayerLadderEntry> entries, IEnumerable<MultiplayerLadderOpponentChoice> opponents)
    {
        _Entries = entries.ToList();
        _Opponents = opponents.ToList();
    }

    public int GoldWon
    {
        get
        {
            // Rewards aren't summed: only the highest completed entry counts, and 0 before any
            // win. E.g. entries of 10, 25 and 50 gold with two complete give 25.
            return HighestCompleteEntry != null ? HighestCompleteEntry._Gold : 0;
        }
    }
    
    public int BattlePointsWon
    {
        get
        {
            return HighestCompleteEntry != null ? HighestCompleteEntry._BattlePoints : 0;
        }
    }

    public bool IsComplete
    {
        get
        {
            // True for an empty list, since All holds when there is nothing to check.
            return _Entries.All(entry => entry._Complete);
        }
    }

    public MultiplayerLadderEntry HighestCompleteEntry
    {
        get
        {
            return _Entries.LastOrDefault(entry => entry._Complete);
        }
    }

    public int HighestCompleteEntryIndex
    {
        get
        {
            // Gives -1 when no entry is complete, as long as the list holds no null entries.
            return _Entries.IndexOf(HighestCompleteEntry);
        }
    }

    public MultiplayerLadderEntry CurrentEntry
    {
        get
        {
            // Null once every entry is complete, which makes CurrentEntryIndex -1.
            return _Entries.FirstOrDefault(entry => !entry._Complete);
        }
    }

    public int CurrentEntryIndex
    {
        get
        {
            return _Entries.IndexOf(CurrentEntry);
        }
    }

    public void CompleteCurrent(MultiplayerLadderOpponent usedOpponent)
    {
        // Preconditions: an incomplete entry must remain, and usedOpponent must be the same object
        // as one in _Opponents, or First throws.
        CurrentEntry._Complete = true;

        _Opponents.First(o => o._Opponent == usedOpponent)._Used = true;

        _LastBeatenOpponent = usedOpponent;
    }

    public static MultiplayerLadder FromUserList(IEnumerable<MultiplayerLadderOpponent> opponentListFromServer)
    {
        List<MultiplayerLadderEntry> entries = new List<MultiplayerLadderEntry>();

        CollectibleWarrior playerWarrior = WarriorCollectionSaveGame.Instance.GetWarriors().First();

        IEnumerable<MultiplayerLadderOpponentChoice> opponents = new List<MultiplayerLadderOpponentChoice>();

        return new MultiplayerLadder(entries, opponents);
    }
}
