using UnityEngine;

/// <summary>
/// A timeline effect whose keyframes are relative to a reference transform: its object follows
/// the reference while one is set.
/// </summary>
public class TL_KeyframeEffect : TimelineEffect
{
	public Transform _ReferenceTransform;

	void LateUpdate()
	{
		if (_ReferenceTransform != null)
		{
			transform.position = _ReferenceTransform.position;
		}
	}
}
