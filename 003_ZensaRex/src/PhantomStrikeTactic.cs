/*
 * Sets up the area damage special. On first activation it copies the three damage fractions into
 * the LocalElementalAOE mechanic, scales each one by the local warrior's special multiplier, then
 * queues the mechanic.
 */
using UnityEngine;

[System.Serializable]
public class PhantomStrikeTactic : TacticType
{
    //for 3 opponent fights
    //percentage of damage done to current opponent
    public float _PercentageDamageDoneToCurrentOpponent = 1.0f;
    //percentage of damage done to offscreen opponents
    public float _PercentDamageDoneToOffscreenOpponent1 = 0.5f;
    /// <summary>
    /// Values are fractions of the damage dealt: 1.0 is full damage and 0.5 is half.
    /// </summary>
    public float _PercentDamageDoneToOffscreenOpponent2 = 0.5f;
    
    public override Tactic GetEnum()
    {
        return( Tactic.PhantomStrike );
    }
    public override void FirstActivate()
    {
        base.FirstActivate();

        LocalElementalAOE mechanic = Mechanic as LocalElementalAOE;

        mechanic._PercentageDamageDoneToCurrentOpponent = _PercentageDamageDoneToCurrentOpponent;
        // With a special multiplier of 1.2, the current opponent's share becomes 1.0 × 1.2 = 1.2,
        // and each offscreen share becomes 0.5 × 1.2 = 0.6.
        mechanic._PercentageDamageDoneToCurrentOpponent *= RuntimeWarriorStats.Instance.GetSpecialMultiplier(WarriorType.Local);
        mechanic._PercentDamageDoneToOffscreenOpponent1 = _PercentDamageDoneToOffscreenOpponent1;
        mechanic._PercentDamageDoneToOffscreenOpponent1 *= RuntimeWarriorStats.Instance.GetSpecialMultiplier(WarriorType.Local);
        mechanic._PercentDamageDoneToOffscreenOpponent2 = _PercentDamageDoneToOffscreenOpponent2;
        mechanic._PercentDamageDoneToOffscreenOpponent2 *= RuntimeWarriorStats.Instance.GetSpecialMultiplier(WarriorType.Local);

        mechanic.PriorityQueue();
    }
}
