using System;
using UnityEngine;

/// <summary>
/// Takes events by number, each a value of the handler's own event enum.
/// </summary>
public class GenericEventHandler : MonoBehaviour
{
	public virtual Type GetEnumType()
	{
		return null;
	}

	public virtual void TriggerGenericEvent(int zEventIndex)
	{
	}
}
