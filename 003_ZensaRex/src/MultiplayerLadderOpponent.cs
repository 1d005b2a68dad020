/*
 * Serializable description of a ladder opponent: identity, the warrior they fight with and upgrade
 * progress values. Stats finds the warrior by _WarriorId in the army list the first time it is
 * read, then reuses the cached result.
 */
using System;
using System.Linq;

[Serializable]
public class MultiplayerLadderOpponent
{
    public string _UserId;
    public string _Name;
    public string _WarriorId;
    
    public float _NormalisedFightStrength;

    public float _AttackUpgradeProgress;
    public float _DefenseUpgradeProgress;
    public float _HealthUpgradeProgress;
    public float _Special1UpgradeProgress;
    public float _Special2UpgradeProgress;

    CollectibleWarriorStats _stats;

    public CollectibleWarriorStats Stats
    {
        get
        {
            if(_stats == null)
            {
                // First throws if no warrior in the army matches the id.
                _stats = ArmyReference.Army._AllCollectibleWarriors.First(warrior => warrior.Id == _WarriorId);
            }

            return _stats;
        }
    }

    public WarriorVisuals Visuals
    {
        get
        {
            return Stats._Visuals;
        }
    }
}
