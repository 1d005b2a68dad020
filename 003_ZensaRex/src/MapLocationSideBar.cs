using UnityEngine;

/// <summary>
/// The panel that a selected map location opens, showing the location and what can be done there.
/// </summary>
public class MapLocationSideBar : MonoBehaviour
{
	/// <summary>
	/// The fight is in a random environment instead of the location's own.
	/// </summary>
	public bool _RandomLocation;

	/// <summary>
	/// Its show timeline plays, or with skipToVisibleState jumps to its end.
	/// </summary>
	public Timeline _ShowTimeline;

	public virtual void Initialise(MapLocation location, bool skipToVisibleState = false)
	{
		gameObject.SetActive(true);
		if (_ShowTimeline != null)
		{
			_ShowTimeline.Play();
			if (skipToVisibleState)
			{
				_ShowTimeline.GoToEnd();
			}
		}
	}
}
