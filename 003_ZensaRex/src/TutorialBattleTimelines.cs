/*
 * Maps string keys to scene timelines so other code can play or stop a tutorial timeline by name.
 * Awake copies the inspector pairs into a dictionary, and keys must be unique, since
 * Dictionary.Add throws on a duplicate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TutorialBattleTimelines : SceneSingleton<TutorialBattleTimelines> {
    [Serializable]
    public class TimelineKeyPair {
        public Timeline _Timeline;
        public string _Key = string.Empty;
    }

    public TimelineKeyPair[] _Timelines;

    private Dictionary<string, Timeline> _timelineLookup;

    protected override void Awake() {
        base.Awake();
        _timelineLookup = new Dictionary<string, Timeline>();
        for (int i = 0, iLen = _Timelines.Length; i < iLen; ++i) {
            _timelineLookup.Add(_Timelines[i]._Key, _Timelines[i]._Timeline);
        }
    }

    public void PlayTimeline(string key) {
        Debug.Log("Playing Timeline: " + key);
        // A key missing from the lookup throws KeyNotFoundException.
        _timelineLookup[key].Play();
    }

    public void StopTimeline(string key) {
        _timelineLookup[key].Stop();
    }
}
