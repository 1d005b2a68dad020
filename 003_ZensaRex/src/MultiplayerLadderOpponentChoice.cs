/// <summary>
/// Wraps an opponent in the ladder's choice list with a flag saying whether it has already been
/// fought; CompleteCurrent sets that flag. ToString needs a non-null opponent.
/// </summary>
[System.Serializable]
public class MultiplayerLadderOpponentChoice
{
    public MultiplayerLadderOpponent _Opponent;
    public bool _Used;

    public MultiplayerLadderOpponentChoice(MultiplayerLadderOpponent opponent)
    {
        _Opponent = opponent;
        _Used = false;
    }

    public MultiplayerLadderOpponentChoice()
    {
    }

    public override string ToString()
    {
        return string.Format("[MultiplayerLadderOpponentChoice ({0}) {1} ({2})]", _Used ? "used" : "available", _Opponent._Name, _Opponent._UserId);
    }
}
