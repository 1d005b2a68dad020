using UnityEngine;

/// <summary>
/// An effect on a timeline, lasting duration seconds.
/// </summary>
public class TimelineEffect : MonoBehaviour
{
	public float duration = 1f;
}
