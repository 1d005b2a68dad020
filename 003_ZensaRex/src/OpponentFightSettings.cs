/*
 * Holds one opponent warrior's fight stats: attack split, armour, element, special, hearts and
 * mana earn rate.
 */
using UnityEngine;
using System;

[Serializable]
public class OpponentFightSettings
{
    public float _ElementalAttack;
    public float _SpecialAttack;
    public WarriorCollection.ArmourLevel.ArmourLevelReference _ArmourLevel;
    public WarriorClan.eClan _Elemental;
    public SpecialSettings _Special;
    //Set from MapStats
    public float _NumHearts = 3.0f;
    public float _StrikeStrength = 0.3f;
    [HideInInspector]
    public float _ManaEarnRate = 1.5f;
    [HideInInspector]
    public bool _OverrideManaEarnRate;

    /// <summary>
    /// Splits the total attack by elementalRatio. For example, a TotalAttack of 10 with ratio 0.3
    /// gives a strike of 7 and an elemental attack of 3. The element is always FIRE, and special,
    /// armour and mana fields keep their defaults.
    /// </summary>
    public static OpponentFightSettings FromMapStats(MapStats.OpponentStats stats, float elementalRatio = 0f)
    {
        return new OpponentFightSettings
        {
            _NumHearts = stats._Health,
            _StrikeStrength = stats.TotalAttack * (1.0f - elementalRatio),
            _ElementalAttack = stats.TotalAttack * elementalRatio,
            _Elemental = WarriorClan.eClan.FIRE,
        };
    }
}
