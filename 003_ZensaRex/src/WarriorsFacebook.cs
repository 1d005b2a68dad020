/// <summary>
/// The game's side of Facebook.
/// </summary>
public class WarriorsFacebook : SelfInstantiatingSingleton<WarriorsFacebook>
{
	public bool IsLoggedIn()
	{
		return FB.IsLoggedIn;
	}

	/// <summary>
	/// Posts a story to the player's Facebook feed; a player not logged in posts nothing.
	/// </summary>
	public void Feed(string zToId, string zLink, string zName, string zCaption, string zDescription, string zPicture, string zMediaSource, string zActionName, string zActionLink, string zReference)
	{
		if (!IsLoggedIn())
		{
			UnityEngine.Debug.Log("WarriorsFacebook: not logged in, nothing posted");
			return;
		}
		FB.API("me/feed", Facebook.HttpMethod.POST, result => { });
	}
}
