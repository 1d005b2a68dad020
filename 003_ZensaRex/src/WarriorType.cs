/// <summary>
/// Which side of a fight a warrior is on: the player's, or the other side (opponent or foreign).
/// </summary>
public enum WarriorType
{
	Local,
	Opponent,
	Foreign
}
