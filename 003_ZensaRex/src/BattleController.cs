using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a fight: queued mechanics become active one at a time, in the order queued.
/// </summary>
public class BattleController : SceneSingleton<BattleController>
{
	[Serializable]
	public class BattlePointsData
	{
		public int _BattlePoints;
	}

	readonly List<Mechanic> _queue = new List<Mechanic>();

	public Mechanic ActiveMechanic { get; private set; }

	public bool FightWon { get; set; }

	/// <summary>
	/// The server's account of the last player-versus-player fight.
	/// </summary>
	public ZensaRex.Warriors.PVPFightResponseDTO _PVPResponse = new ZensaRex.Warriors.PVPFightResponseDTO();

	public void QueueMechanic(Mechanic zMechanic)
	{
		_queue.Add(zMechanic);
	}

	/// <summary>
	/// The active mechanic calls this when it is done; the next queued one becomes active.
	/// </summary>
	public void MechanicFinished()
	{
		ActiveMechanic = null;
	}

	void Update()
	{
		if (ActiveMechanic == null && _queue.Count > 0)
		{
			ActiveMechanic = _queue[0];
			_queue.RemoveAt(0);
		}
	}
}
