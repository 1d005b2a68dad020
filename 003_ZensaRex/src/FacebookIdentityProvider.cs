/// <summary>
/// Signing in with Facebook; the player never is here, so there is no access token.
/// </summary>
public class FacebookIdentityProvider
{
	public string FacebookAccessToken
	{
		get { return null; }
	}
}
