/// <summary>
/// One rung of the ladder: the gold and battle points it awards and whether it has been won. The
/// parameterless constructor lets serializers create it.
/// </summary>
[System.Serializable]
public class MultiplayerLadderEntry
{
    public bool _Complete;
    public int _Gold;
    public int _BattlePoints;

    public MultiplayerLadderEntry(int gold, int battlePoints)
    {
        _Gold = gold;
        _BattlePoints = battlePoints;
    }

    public MultiplayerLadderEntry()
    {
    }

    public override string ToString()
    {
        return string.Format("[MultiplayerLadderEntry ({0}) gold {1} bp {2}]", _Complete ? "complete" : "incomplete", _Gold, _BattlePoints);
    }
}
