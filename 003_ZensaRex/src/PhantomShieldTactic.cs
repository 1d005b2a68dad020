using UnityEngine;

public class PhantomShieldTactic : TacticType
{
    //physical armour boost amount is a multiplier by this value (low value highly resistant)
    public int _Turns = 3;
    public float _PhysicalArmourBoostAmount = 0.5f;
    
    public override Tactic GetEnum()
    {
        return (Tactic.PhantomShield);
    }

    public override void FirstActivate()
    {
        base.FirstActivate();

        LocalPhantomShield mechanic = Mechanic as LocalPhantomShield;
        mechanic._Turns = _Turns;
        mechanic._PhysicalArmourBoostAmount = _PhysicalArmourBoostAmount;

        mechanic.PriorityQueue();
    }
}
