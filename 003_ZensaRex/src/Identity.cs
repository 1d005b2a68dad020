/// <summary>
/// Who the player is to the game's servers. There is no sign-in here, so the player stays a guest
/// with no session token.
/// </summary>
public static class Identity
{
	public static string SessionToken
	{
		get { return null; }
	}

	public static bool IsLoggedInWithFacebook
	{
		get { return false; }
	}
}
