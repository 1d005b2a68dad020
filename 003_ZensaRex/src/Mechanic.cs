using System;
using UnityEngine;

/// <summary>
/// One step of a fight (a strike, a special, a consumable), on its own game object named after it.
/// Queued mechanics wait in the battle's priority queue and become active one at a time.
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
		return Array.Find((Mechanic[])Resources.FindObjectsOfTypeAll(typeof(Mechanic)), mechanic => mechanic.gameObject.name == zName);
	}

	public static bool DoesMechanicExist(string zName)
	{
		return GetMechanic(zName) != null;
	}

	public void PriorityQueue()
	{
		BattleController.Instance.QueueMechanic(this);
	}
}
