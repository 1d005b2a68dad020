using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's friends, fetched from the game server for a player logged in with Facebook. A
/// player who isn't has no friends to fetch.
/// </summary>
public static class FriendService
{
	public static bool HasFetchedFriends { get; private set; }

	static List<Friend> _friends = new List<Friend>();
	public static List<Friend> Friends
	{
		get { return _friends; }
	}

	/// <summary>
	/// Fetches once unless forced; a player not logged in with Facebook fails at once.
	/// </summary>
	public static void FetchFriends(Action zOnSuccess, Action<ServiceReturnError> zOnFailure, bool zForce)
	{
		if (HasFetchedFriends && !zForce)
		{
			if (zOnSuccess != null) zOnSuccess();
			return;
		}
		if (!Identity.IsLoggedInWithFacebook)
		{
			Debug.Log("FriendService: not logged in with Facebook");
			if (zOnFailure != null) zOnFailure(ServiceReturnError.IdentityOffline);
			return;
		}

		new HttpServiceRequest<Friend[]>("/battle-braves/friends/", HttpMethod.GET)
		{
			SuccessCallback = friends =>
			{
				_friends = new List<Friend>(friends);
				HasFetchedFriends = true;
				if (zOnSuccess != null) zOnSuccess();
			},
			FailureCallback = zOnFailure
		}.Request();
	}
}
