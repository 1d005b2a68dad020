using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a fight: queued mechanics become active one at a time, in the order queued, each started
/// when it becomes active and replaced by the next when it finishes.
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
	/// No fight is under way.
	/// </summary>
	public bool NotFighting { get; set; }

	/// <summary>
	/// Whose turn it is.
	/// </summary>
	public WarriorType TurnWarriorType { get; set; }

	/// <summary>
	/// The hit being made will kill the player's last standing warrior.
	/// </summary>
	public bool AboutToLose { get; set; }

	/// <summary>
	/// The server's account of the last player-versus-player fight.
	/// </summary>
	public ZensaRex.Warriors.PVPFightResponseDTO _PVPResponse = new ZensaRex.Warriors.PVPFightResponseDTO();

	public void QueueMechanic(Mechanic zMechanic)
	{
		_queue.Add(zMechanic);
	}

	/// <summary>
	/// The active mechanic calls this when its turn is over; the next queued one becomes active.
	/// </summary>
	public void MechanicFinished(Mechanic zMechanic)
	{
		if (ActiveMechanic == zMechanic)
		{
			ActiveMechanic = null;
		}
	}

	void Update()
	{
		if (ActiveMechanic == null && _queue.Count > 0)
		{
			ActiveMechanic = _queue[0];
			_queue.RemoveAt(0);
			ActiveMechanic.StartMechanic();
		}
	}
}
