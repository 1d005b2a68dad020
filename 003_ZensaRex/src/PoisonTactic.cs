using UnityEngine;

[System.Serializable]
public class PoisonTactic : TacticType
{
    //----- EDIT IN PREFAB -----
    
    public int _Turns = 10;

    public float _DamagePerTurnAsPercentOfAttack = 0.5f;

    public override Tactic GetEnum()
    {
        return(Tactic.Poison);
    }

    public override void FirstActivate()
    {
        base.FirstActivate();

        LocalPoison mechanic = Mechanic as LocalPoison;
        mechanic._DamagePerTurn = _DamagePerTurnAsPercentOfAttack;
        mechanic._DamagePerTurn *= RuntimeWarriorStats.Instance.GetSpecialMultiplier(WarriorType.Local);
        mechanic._Turns = _Turns;
        //write this data into the mechanic and have the mechanic "apply" and activate it work on its own
        mechanic.PriorityQueue();
    }

    public override void Simulate(FightSimState state, float swordSkill, float afterTouchSkill)
    {
    }
}
