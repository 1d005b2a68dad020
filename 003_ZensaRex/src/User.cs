using System;

/// <summary>
/// A player as the leaderboards show them.
/// </summary>
[Serializable]
public class User
{
	public string username;
	public string userId;
	public string facebookId;
	/// <summary>
	/// "facebook,ID" for a Facebook picture, or "warrior,ID,OUTFIT" for a warrior's.
	/// </summary>
	public string avatar_id;

	public bool IsLocalUser
	{
		get { return userId == Identity.GameUserId; }
	}
}
