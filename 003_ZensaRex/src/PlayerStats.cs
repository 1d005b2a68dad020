using System.Collections.Generic;
using UnityEngine;
using ZensaRex.Warriors;

/// <summary>
/// The player's standing with the game server.
/// </summary>
public class PlayerStats
{
	static PlayerStats _instance;
	public static PlayerStats Instance
	{
		get { return _instance ?? (_instance = new PlayerStats()); }
	}

	/// <summary>
	/// What the server has recorded of the player's activity; null until it has answered.
	/// </summary>
	public List<string> Activity { get; private set; }

	public void CheckAndPopulateActivity()
	{
		new HttpServiceRequest<PlayerActivityResponseDTO>(new PlayerActivityRequestDTO())
		{
			SuccessCallback = response => Activity = response.Activity ?? new List<string>(),
			FailureCallback = error => Debug.Log("PlayerStats: activity not fetched: " + error)
		}.Request();
	}
}
