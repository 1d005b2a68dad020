/*
 * Wind elemental special: first activation sets LocalElementalAttack's strength to the configured
 * multiplier times the local special multiplier (1.0 × 1.3 gives 1.3), then queues the mechanic.
 */
using UnityEngine;

[System.Serializable]
public class WindElementalTactic : TacticType
{
    public float _AttackStrengthMultiplier = 1.0f;
    
    public override Tactic GetEnum()
    {
        return( Tactic.WindElemental );
    }
    public override void FirstActivate()
    {
        base.FirstActivate();

        LocalElementalAttack mechanic = Mechanic as LocalElementalAttack;
        mechanic._Strength = _AttackStrengthMultiplier * RuntimeWarriorStats.Instance.GetSpecialMultiplier(WarriorType.Local);

        mechanic.PriorityQueue();
    }
}
