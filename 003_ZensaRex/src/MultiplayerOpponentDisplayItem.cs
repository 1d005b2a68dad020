/*
 * Base for UI parts that fill themselves in from a multiplayer ladder opponent.
 */
using UnityEngine;

public abstract class MultiplayerOpponentDisplayItem : MonoBehaviour
{
    public abstract void InitialiseForOpponent( MultiplayerLadderOpponent opponent );
}
