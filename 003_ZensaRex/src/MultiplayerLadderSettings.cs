/*
 * Ladder reward table stored as an asset, loaded from Resources by the name
 * MultiplayerLadderSettings on first access and cached. Each level pairs a gold reward with a
 * battle point reward.
 */
using UnityEngine;

public class MultiplayerLadderSettings : ScriptableObject
{
    private static MultiplayerLadderSettings _instance = null;
    public static MultiplayerLadderSettings Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = Resources.Load("MultiplayerLadderSettings") as MultiplayerLadderSettings;
            }

            return _instance;
        }
    }
    
    [System.Serializable]
    public class MultiplayerLadderLevel
    {
        public int _Gold;
        public int _BattlePoints;
    }

    public MultiplayerLadderSettings.MultiplayerLadderLevel[] _Levels;
}
