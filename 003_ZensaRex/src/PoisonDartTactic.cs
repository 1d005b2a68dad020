/*
 * Poison dart special. Loading makes sure a LocalPoison mechanic object exists. First activation
 * sets the dart mechanic's damage per turn, scaled by the local special multiplier, and its turn
 * count, then queues the mechanic.
 */
using UnityEngine;

public class PoisonDartTactic : TacticType
{
    public int _Turns = 3;
    public float _DamagePerTurn = 0.6f;
    public override Tactic GetEnum()
    {
        return( Tactic.PoisonDart );
    }
    public override void LoadTactic()
    {
        base.LoadTactic();

        // The check stops a second copy being spawned. The new object is renamed because
        // Instantiate adds "(Clone)" to the name, and later checks look it up by the exact name
        // "LocalPoison".
        if (Mechanic.DoesMechanicExist("LocalPoison") == false)
        {
            GameObject go = Instantiate(Resources.Load("Mechanics/LocalSpecials/LocalPoison")) as GameObject;
            go.name = "LocalPoison";
        }
    }

    public override void FirstActivate()
    {
        base.FirstActivate();

        LocalPoisonDart mechanic = Mechanic as LocalPoisonDart;
        mechanic._DamagePerTurn = _DamagePerTurn;
        mechanic._DamagePerTurn *= RuntimeWarriorStats.Instance.GetSpecialMultiplier(WarriorType.Local);
        mechanic._Turns = _Turns;

        mechanic.PriorityQueue();
    }
}
