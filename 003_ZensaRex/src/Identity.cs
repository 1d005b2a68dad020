using System.Collections.Generic;

/// <summary>
/// Who the player is to the game's servers. There is no sign-in here, so the player stays a guest
/// with no session token.
/// </summary>
public static class Identity
{
	public const string GuestUserId = "guest";

	/// <summary>
	/// The player's id on the game's servers.
	/// </summary>
	public static string GameUserId
	{
		get { return GuestUserId; }
	}

	/// <summary>
	/// The headers that say who is asking, a new dictionary each time; empty for a guest.
	/// </summary>
	public static Dictionary<string, string> AuthHeaders
	{
		get
		{
			Dictionary<string, string> headers = new Dictionary<string, string>();
			if (SessionToken != null)
			{
				headers["X-Identity-Session-Token"] = SessionToken;
			}
			return headers;
		}
	}

	static readonly Dictionary<System.Type, object> _providers = new Dictionary<System.Type, object>();

	/// <summary>
	/// The sign-in provider of that kind.
	/// </summary>
	public static T GetProvider<T>() where T : class, new()
	{
		object provider;
		if (!_providers.TryGetValue(typeof(T), out provider))
		{
			_providers[typeof(T)] = provider = new T();
		}
		return (T)provider;
	}

	public static string SessionToken
	{
		get { return null; }
	}

	public static bool IsLoggedInWithFacebook
	{
		get { return false; }
	}
}
