/// <summary>
/// One of the player's Facebook friends who plays the game.
/// </summary>
public class Friend
{
	public string facebookId;
	public string name;
}
