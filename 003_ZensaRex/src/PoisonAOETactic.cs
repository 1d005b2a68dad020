using UnityEngine;

[System.Serializable]
public class PoisonAOETactic : TacticType
{
    
    //----- EDIT IN PREFAB -----
    
    public int _Turns = 3;

    public float _DamagePerTurnAsPercentOfAttack = 0.5f;
    public override Tactic GetEnum()
    {
        return (Tactic.PoisonAOE);
    }
    public override void LoadTactic()
    {
        base.LoadTactic();

        if (Mechanic.DoesMechanicExist("LocalPoison") == false)
        {
            GameObject go = Instantiate(Resources.Load("Mechanics/LocalSpecials/LocalPoison")) as GameObject;
            go.name = "LocalPoison";
        }
    }

    public override void FirstActivate()
    {
        base.FirstActivate();

        LocalPoisonAOE mechanic = Mechanic as LocalPoisonAOE;
        mechanic._DamagePerTurn = _DamagePerTurnAsPercentOfAttack;
        mechanic._DamagePerTurn *= RuntimeWarriorStats.Instance.GetSpecialMultiplier(WarriorType.Local);
        mechanic._Turns = _Turns;
        //write this data into the mechanic and have the mechanic "apply" and activate it work on its own
        mechanic.PriorityQueue();
    }
}
