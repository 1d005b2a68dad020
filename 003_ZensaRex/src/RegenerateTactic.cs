/*
 * Heal-over-time special. On first activation the configured heal per turn is scaled by the local
 * special multiplier and written, with the turn count, into LocalHeal, then queued.
 */
using UnityEngine;


[System.Serializable]
public class RegenerateTactic : TacticType
{
    public int _TurnsActive = 3;
    public float _HeartGainedAsPecentageOfAttack = 0.5f;
    
    public override Tactic GetEnum()
    {
        return( Tactic.Regenerate );
    }
    public override void FirstActivate()
    {
        base.FirstActivate();

        LocalHeal mechanic = Mechanic as LocalHeal;
        mechanic._HealPerTurn = _HeartGainedAsPecentageOfAttack;
        // For example, 0.5 with a multiplier of 2 gives _HealPerTurn 1.0.
        mechanic._HealPerTurn *= RuntimeWarriorStats.Instance.GetSpecialMultiplier(WarriorType.Local);
        mechanic._Turns = _TurnsActive;

        mechanic.PriorityQueue();
    }
}
