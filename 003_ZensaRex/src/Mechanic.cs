using System;
using UnityEngine;

/// <summary>
/// One step of a fight (a strike, a special, a consumable), on its own game object named after it.
/// Queued mechanics wait in the battle's priority queue and become active one at a time: the
/// battle starts the active one, which ends its turn with FinishedMechanic.
/// </summary>
public class Mechanic : MonoBehaviour
{
	public virtual string MechanicName
	{
		get { return gameObject.name; }
	}

	/// <summary>
	/// The mechanic on the game object of that name, active or not; null when there is none.
	/// </summary>
	public static Mechanic GetMechanic(string zName)
	{
		return Array.Find((Mechanic[])Resources.FindObjectsOfTypeAll(typeof(Mechanic)), mechanic => mechanic.gameObject.name == zName && mechanic.gameObject.activeInHierarchy);
	}

	public static bool DoesMechanicExist(string zName)
	{
		return GetMechanic(zName) != null;
	}

	protected virtual void Awake()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	public void PriorityQueue()
	{
		BattleController.Instance.QueueMechanic(this);
	}

	/// <summary>
	/// Runs the mechanic's turn, which lasts until something (its timeline's events) calls
	/// FinishedMechanic.
	/// </summary>
	public virtual void StartMechanic()
	{
	}

	public virtual void FinishedMechanic()
	{
		BattleController.Instance.MechanicFinished(this);
	}

	public virtual void ApplyDamage()
	{
	}

	public virtual void SpawnHearts()
	{
	}

	/// <summary>
	/// How much the opponent wants to use this special with its warrior zWarriorIndex; 0 never.
	/// </summary>
	public virtual int SpecialRating(int zWarriorIndex)
	{
		return 1;
	}
}
