/*
 * Stealth strike special: first activation sets LocalStealthStrike's strength to the attack
 * multiplier times the local special multiplier (1.0 × 1.5 gives 1.5), then queues it.
 */
using UnityEngine;

[System.Serializable]
public class StealthStrikeTactic : TacticType
{
    public float _AttackStrengthMultiplier = 1.0f;
    
    public override Tactic GetEnum()
    {
        return( Tactic.StealthStrike );
    }

    public override void FirstActivate()
    {
        base.FirstActivate();

        LocalStealthStrike mechanic = Mechanic as LocalStealthStrike;
        mechanic._Strength = _AttackStrengthMultiplier * RuntimeWarriorStats.Instance.GetSpecialMultiplier(WarriorType.Local);

        mechanic.PriorityQueue();
    }
}
