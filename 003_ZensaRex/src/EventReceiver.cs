using UnityEngine;

/// <summary>
/// A component that something in the scene, such as a timeline, triggers.
/// </summary>
public class EventReceiver : MonoBehaviour
{
	public virtual void Trigger()
	{
	}
}
