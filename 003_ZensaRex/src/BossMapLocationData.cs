/*
 * Asset describing one boss fight: whether the opponent is a collectible warrior or a minion with
 * given visuals, its difficulty, the stamina cost, the coin reward and whether winning unlocks
 * multiplayer battles.
 */
using System;
using UnityEngine;

public class BossMapLocationData : ScriptableObject
{
    public enum Type { COLLECTIBLE, MINION };
    public Type _FightType;

    public bool _UnlocksMultiplayerBattles;

    public CollectibleWarriorStats _CollectibleWarrior;
    
    [InlineObject(true, typeof(WarriorVisuals))]
    public WarriorVisuals _MinionOpponent;
    
    [Percentage]
    public float _Difficulty;

    public int _StaminaRequired = 1;
    public int _CoinsForWin = 1000;

    public CollectibleWarriorStats GetBucketedCollectibleOpponent()
    {
        Debug.LogError("TODO: (refactor) need to fix this up to support buckets after refactoring the game");
        return _CollectibleWarrior;
    }
}
