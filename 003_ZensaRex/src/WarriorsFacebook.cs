/// <summary>
/// The game's side of Facebook.
/// </summary>
public class WarriorsFacebook : SelfInstantiatingSingleton<WarriorsFacebook>
{
	public bool IsLoggedIn()
	{
		return FB.IsLoggedIn;
	}
}
