/*
 * Random special. Loading tells the LocalRandom mechanic to load the tactic at
 * FightInfo.LoadTacticIndex. First activation runs that tactic for the local warrior and has
 * TacticsMechanic reveal which tactic it was.
 */
using UnityEngine;

public class RandomTactic : TacticType
{
    /// <summary>
    /// One value per Tactic enum entry, laid out by the EnumArray attribute.
    /// </summary>
    [EnumArray(typeof(Tactic), true)]
    public float[] _SpecialModifier = null;

    public override Tactic GetEnum()
    {
        return( Tactic.Random );
    }

    public override void LoadTactic()
    {
        base.LoadTactic();

        LocalRandom mechanic = Mechanic as LocalRandom;
        mechanic.LoadRandomTactic(FightInfo.LoadTacticIndex);
    }

    public override void FirstActivate()
    {
        base.FirstActivate();

        LocalRandom mechanic = Mechanic as LocalRandom;
        mechanic.ActivateTactic(RuntimeWarriorStats.Instance.LocalWarriorIndex);
        TacticsMechanic.Instance.RevealRandom(RuntimeWarriorStats.Instance.LocalWarriorIndex);
    }
}
