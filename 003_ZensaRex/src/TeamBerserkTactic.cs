/*
 * Team berserk special. First activation copies each team-mate attack multiplier into a new array
 * on LocalTeamBerserker and scales each by the local special multiplier. It then sets the share of
 * dealt damage that comes back to the warrior and queues the mechanic.
 */
using UnityEngine;

[System.Serializable]
public class TeamBerserkTactic : TacticType
{
    //attack multiplier against the warriors team mates
    public float[] _AttackStrengthMultiplier = null;
    //damage done out is given back to self
    public float _PercentageOfDamageDoneGivenToSelf = 0.05f;    //5%
    

    public override Tactic GetEnum()
    {
        return( Tactic.TeamBerserk );
    }
    public override void FirstActivate()
    {
        base.FirstActivate();

        LocalTeamBerserker mechanic = Mechanic as LocalTeamBerserker;
        // A new array is made on each activation, so scaling never changes the configured values.
        // _AttackStrengthMultiplier must be assigned, because a null array throws here.
        mechanic._Strength = new float[_AttackStrengthMultiplier.Length];
        for (int i = 0; i < _AttackStrengthMultiplier.Length; ++i)
        {
            mechanic._Strength[i] = _AttackStrengthMultiplier[i];
            // For example, [1.0, 0.8] with a multiplier of 1.5 becomes [1.5, 1.2].
            mechanic._Strength[i] *= RuntimeWarriorStats.Instance.GetSpecialMultiplier(WarriorType.Local);
        }
        mechanic._PercentageOfDamageDoneGivenToSelf = _PercentageOfDamageDoneGivenToSelf;

        mechanic.PriorityQueue();
    }
}
