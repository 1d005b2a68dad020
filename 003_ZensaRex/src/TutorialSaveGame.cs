/*
 * Tracks tutorial progress for the save system: which linear sequence is started or complete,
 * which part of it the player is on, which one-off tutorials were seen, and whether tutorials are
 * switched off. Persistent state lives in the nested Data object, which SaveGameData hands over
 * and LoadGameData takes back. The current part of each sequence is kept separately in
 * _partProgression and is not saved, so loading restarts a started sequence at its first part.
 * Starting, advancing and completing go through SequenceStarted, PartSeen and SequenceComplete,
 * which notify listeners of each new part and chain into the next TopLevelTutorial sequence,
 * skipping any the player cannot finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TutorialSaveGame : ISaveable {
    #region Serialized Data
    [Serializable]
    public class Data {
        public int _numberVisitsToTraining;
        public Dictionary<string, int> _sequenceStates = new Dictionary<string, int>();
        public HashSet<string> _oneOffStates = new HashSet<string>();
        public bool _disableAllTutorials;

        public bool IsSequenceComplete(string sequence) {
            return _sequenceStates.ContainsKey(sequence) && _sequenceStates[sequence] == (int)SEQUENCE_STATE.COMPLETE;
        }

        public void SequenceComplete(string sequence) {
            WA.linear_tutorial_part_seen(sequence, "Completed");
            _sequenceStates[sequence] = (int)SEQUENCE_STATE.COMPLETE;
        }

        public bool IsSequenceStarted(string sequence) {
            return _sequenceStates.ContainsKey(sequence) && _sequenceStates[sequence] == (int)SEQUENCE_STATE.STARTED;
        }

        public void SequenceStarted(string sequence) {
            WA.linear_tutorial_part_seen(sequence, "Started");
            // Clearing first leaves the started sequence as the only entry, so earlier completed
            // entries are dropped and IsSequenceComplete reports false for them afterwards.
            _sequenceStates.Clear();
            _sequenceStates[sequence] = (int)SEQUENCE_STATE.STARTED;
        }

        public bool AnySequenceStarted {
            get {
                foreach (var state in _sequenceStates) {
                    if (state.Value == (int)SEQUENCE_STATE.STARTED) {
                        return true;
                    }
                }

                return false;
            }
        }
    }
    #endregion

    /// <summary>
    /// Listeners stay registered for the life of this object and are called in registration order;
    /// registering the same callback twice calls it twice.
    /// </summary>
    public void AddPartStartedCallback(PartStartedCallback callback) {
        _PartStartedListeners.Add(callback);
    }

    /// <summary>
    /// Null data counts as not started rather than throwing.
    /// </summary>
    public bool IsSequenceStarted(string sequence) {
        return _data != null && _data.IsSequenceStarted(sequence);
    }

    public bool IsSequenceComplete(string sequence) {
        return _data != null && _data.IsSequenceComplete(sequence);
    }

    public void SequenceStarted(string sequence, bool shouldSave = true) {
        SequenceStarted(TopLevelTutorial.Instance.GetSequence(sequence), shouldSave);
    }

    /// <summary>
    /// Marks the data changed even when the sequence is skipped. If the player can finish it, the
    /// start is recorded, progression is put on the first part, listeners are told and the game is
    /// optionally saved; otherwise the search moves on to the next eligible sequence.
    /// </summary>
    public void SequenceStarted(TutorialSequence sequence, bool shouldSave = true) {
        Debug.Log("<color=green>Tutorial Sequence '" + sequence._TutorialName + "' started now on part " + sequence._Parts[0] + "</color>");
        if (_data == null) {
            _data = new Data();
        }
        GameDataChanged = true;

        if (UserAbleToCompleteTutorial(sequence)) {
            _data.SequenceStarted(sequence._TutorialName);
            // _Parts must be non-empty, as its first element is read here and in the log above.
            _partProgression[sequence._TutorialName] = sequence._Parts[0];
            NotifyPartStarted(sequence._TutorialName, sequence._Parts[0]);
            if (shouldSave) {
                SaveGame.Instance.SaveAllGameData(true, true);
            }
        } else {
            StartNextSequence(sequence);
        }
    }

    public void SequenceComplete(string sequence) {
        SequenceComplete(TopLevelTutorial.Instance.GetSequence(sequence));
    }

    public void SequenceComplete(TutorialSequence sequence) {
        if (_data == null) {
            _data = new Data();
        }
        GameDataChanged = true;

        _data.SequenceComplete(sequence._TutorialName);
        _partProgression.Remove(sequence._TutorialName);
        Debug.Log("<color=green>Tutorial Sequence '" + sequence._TutorialName + "' completed and removed from part progression</color>");

        // With _ProgressWhenComplete, the save comes from starting the next sequence, which saves
        // by default; if the list ends there, nothing is saved here.
        if (sequence._ProgressWhenComplete) {
            StartNextSequence(sequence);
        } else {
            SaveGame.Instance.SaveAllGameData(true, true);
        }
    }

    private void StartNextSequence(TutorialSequence sequence) {
        // IndexOf gives -1 for a sequence not in the list, so the search then begins at index 0.
        // Example with five sequences: completing index 2 tries index 3, then index 4 if the
        // player cannot do 3; past index 4 only the finish message is logged.
        int sequenceIndex = Array.IndexOf(TopLevelTutorial.Instance._Sequence, sequence) + 1;
        if (sequenceIndex < TopLevelTutorial.Instance._Sequence.Length) {
            var nextSequence = TopLevelTutorial.Instance._Sequence[sequenceIndex];
            if (UserAbleToCompleteTutorial(nextSequence)) {
                SequenceStarted(nextSequence);
            } else {
                StartNextSequence(nextSequence);
            }
        } else {
            Debug.Log("<color=green>Top Level Tutorial Finished when sequence index reached " + sequenceIndex + "</color>");
        }
    }

    //Checks to ensure the user is able to complete the tutorial e.g. the user has the ability to level up if tutorial is
    //explaining how to use XP Potions in the Level Up tutorial. Will then check the next sequence if this is not the case.
    private bool UserAbleToCompleteTutorial(TutorialSequence sequence) {
        // Only the XP potion sequences have a condition: some warrior must be free (not ready to
        // train, not upgrading, no finished upgrade waiting, not at max XP) and at level 4 or
        // lower, since level + 1 must not exceed 5. A level 4 warrior passes; a level 5 one does
        // not.
        switch (sequence._TutorialName) {
            case "XP_POTIONS_BATTLE":
            case "XP_POTIONS":
                List<CollectibleWarrior> warriors = WarriorCollectionSaveGame.Instance.GetWarriors();
                foreach (CollectibleWarrior warrior in warriors) {
                    if (!warrior.ReadyToTrain && !warrior.IsUpgrading && !warrior.IsUpgradeComplete && !warrior.IsAtMaxXpLevel && warrior._XpLevel + 1 <= 5) {
                        return true;
                    }
                }

                //No warriors found able to level up, return false
                return false;
            default:
                return true;
        }
    }

    public void DisableTutorials() {
        _data._disableAllTutorials = true;
    }

    public void SetTutorialPart(TutorialSequence sequence, string part) {
        // part must be one of the sequence's parts, since IndexOf returns -1 otherwise and the
        // array read then throws. The log shows a 1-based part number.
        int partIndex = Array.IndexOf(sequence._Parts, part);

        _partProgression[sequence._TutorialName] = sequence._Parts[partIndex];
        NotifyPartStarted(sequence._TutorialName, sequence._Parts[partIndex]);
        Debug.Log("<color=green>Tutorial " + sequence._TutorialName + " now set to part " + (partIndex + 1) + " ('" + _partProgression[sequence._TutorialName] + "')</color>");
    }

    public void PartSeen(string sequence, string part) {
        PartSeen(TopLevelTutorial.Instance.GetSequence(sequence), part);
    }

    /// <summary>
    /// Removes both the saved state and the current part, so the sequence reads as neither started
    /// nor complete; nothing is saved and GameDataChanged is left as it was.
    /// </summary>
    public void CancelSequence(string sequence) {
        _data._sequenceStates.Remove(sequence);
        _partProgression.Remove(sequence);
    }

    /// <summary>
    /// Needs _data to be non-null, as DisableTutorials does.
    /// </summary>
    public int NumberOfVisitsToTraining {
        get { return _data._numberVisitsToTraining; }
        set { _data._numberVisitsToTraining = value; }
    }
    
    public void PartSeen(TutorialSequence sequence, string part) {
        // Example with parts A, B, C: seeing B (index 1) moves progression to C; seeing C (index
        // 2) gives 3, equal to the length, and completes the sequence. A part not in the list
        // gives index -1, which moves progression to the first part.
        int partIndex = Array.IndexOf(sequence._Parts, part);
        if (partIndex + 1 == sequence._Parts.Length) {
            SequenceComplete(sequence);
            return;
        }
        _partProgression[sequence._TutorialName] = sequence._Parts[partIndex + 1];
        NotifyPartStarted(sequence._TutorialName, sequence._Parts[partIndex + 1]);
        Debug.Log("<color=green>Tutorial " + sequence._TutorialName + " part " + partIndex + " ('" + part + "') seen, now on part " + (partIndex + 1) + " ('" + _partProgression[sequence._TutorialName] + "')</color>");
    }

    private void NotifyPartStarted(string sequence, string part) {
        foreach (var callback in _PartStartedListeners) {
            callback(sequence, part);
        }
    }

    public bool DisabledAllTutorials {
        // True if either the in-memory flag or the saved flag is set; while it holds, every query
        // below gives its no-tutorial answer.
        get { return _disableAllTutorials || _data._disableAllTutorials; }
    }
    public bool IsOnTutorialSequence(string sequence) {
        if (DisabledAllTutorials) {
            return false;
        }

        // Needs both a STARTED state and a progression entry; after CancelSequence or completion
        // the entry is gone and this is false.
        return IsSequenceStarted(sequence) && _partProgression.ContainsKey(sequence);
    }

    public bool IsOnTutorialSequence(TutorialSequence sequence) {
        if (DisabledAllTutorials) {
            return false;
        }

        if (sequence == null) {
            return false;
        }

        return IsOnTutorialSequence(sequence._TutorialName);
    }

    public bool IsOnTutorialPart(string sequence, string part) {
        return IsOnTutorialPart(TopLevelTutorial.Instance.GetSequence(sequence), part);
    }

    public bool IsOnTutorialPart(TutorialSequence sequence, string part) {
        if (DisabledAllTutorials) {
            return false;
        }

        if (sequence == null) {
            return false;
        }

        return IsSequenceStarted(sequence._TutorialName) && _partProgression.ContainsKey(sequence._TutorialName) && _partProgression[sequence._TutorialName] == part;
    }

    public bool HasSeenOneOffTutorial(string name) {
        if (DisabledAllTutorials) {
            // With tutorials disabled every one-off counts as seen, so OneOffTutorialSeen records
            // nothing then.
            return true;
        }

        return _data._oneOffStates.Contains(name);
    }

    public void OneOffTutorialSeen(string name) {
        // Only the first sighting of a name is stored and saved; repeats do nothing.
        if (!HasSeenOneOffTutorial(name)) {
            _data._oneOffStates.Add(name);
            GameDataChanged = true;
            SaveGame.Instance.SaveAllGameData();
        }
    }

    public void OneOffTutorialUnSeen(string name) {
        if (HasSeenOneOffTutorial(name)) {
            _data._oneOffStates.Remove(name);
            // Unlike OneOffTutorialSeen, this only marks the data changed and does not save.
            GameDataChanged = true;
        }
    }

    public bool AnySequenceStarted {
        get {
            if (DisabledAllTutorials) {
                return false;
            }

            return _data.AnySequenceStarted;
        }
    }

    public void MigrateSaveGame() { }

    #region Singleton
    private static TutorialSaveGame _instance;
    /// <summary>
    /// Created lazily on first access as a plain object, not a Unity component.
    /// </summary>
    public static TutorialSaveGame Instance {
        get {
            if (_instance == null) {
                _instance = new TutorialSaveGame();
            }
            return _instance;
        }
    }
    #endregion

    /// <summary>
    /// Stored as ints in Data; LoadGameData compares with 0, the STARTED value.
    /// </summary>
    public enum SEQUENCE_STATE {
        STARTED = 0,
        COMPLETE = 1,
    }

    #region ISaveable

    public void InitialiseSaveable() { }

    public bool LoadGameData(SaveGameData loadedData) {
        // Takes the loaded object as is; a null is kept and makes the method return false.
        _data = loadedData.tutorial;

        // Only the first entry is checked, which is the only one when SequenceStarted wrote the
        // data; a started sequence is restarted at its first part without saving, rebuilding the
        // unsaved progression.
        if (_data != null && _data._sequenceStates.Count > 0) {
            if (_data._sequenceStates.First().Value == 0) {
                SequenceStarted(_data._sequenceStates.First().Key, false);
            }
        }
        // Runs after loading so debug settings override the loaded state.
        DebugTutorialUpdate();

        return _data != null;
    }

    private void DebugTutorialUpdate() {
        // With the debug flag set, all sequence states are wiped; then either the last top-level
        // sequence is completed, or the chosen sequence is started without saving and its
        // progression forced to the chosen part.
        if (_debugTutorial == true) {
            if (_data == null) {
                _data = new Data();
            }
            _data._sequenceStates = new Dictionary<string, int>();

            if (_debugCompleteTutorial) {
                SequenceComplete(TopLevelTutorial.Instance._Sequence[TopLevelTutorial.Instance._Sequence.Length - 1]);
            } else {
                SequenceStarted(TopLevelTutorial.Instance.GetSequence(_debugStartTutorial._TutorialName), false);
                _partProgression[_debugStartTutorial._TutorialName] = _debugStartPart;
            }
        }
    }

    public void SaveGameData(SaveGameData dataToSave) {
        Debug.Log("<color=green>Saving Tutorial...</color>");
        // Hands over the live Data reference, so later changes to it are visible through
        // dataToSave.
        dataToSave.tutorial = _data;
    }

    #endregion

    #region Data
    /// <summary>
    /// Starts non-null, but LoadGameData can replace it with null; members that read it without a
    /// check assume it is set.
    /// </summary>
    private Data _data = new Data();
    private bool _debugTutorial = false;
    private TutorialSequence _debugStartTutorial = null;
    private string _debugStartPart = null;
    private bool _debugCompleteTutorial = false;
    public bool _DebugPhysicalElemental = false;

    private bool _disableAllTutorials;

    public delegate void PartStartedCallback(string sequence, string part);
    /// <summary>
    /// Current part name per sequence name; not part of Data, so it is not saved.
    /// </summary>
    private Dictionary<string, string> _partProgression = new Dictionary<string, string>();
    private List<PartStartedCallback> _PartStartedListeners = new List<PartStartedCallback>();
    #endregion

    public void ResetGameData() {
        // Fresh data, then the first top-level sequence is started without saving.
        _data = new Data();
        SequenceStarted(TopLevelTutorial.Instance.GetSequence(0), false);
        GameDataChanged = true;
        DebugTutorialUpdate();
    }

    public bool GameDataChanged { get; set; }
}
