using UnityEngine;

/// <summary>
/// The panel that a selected map location opens, showing the location and what can be done there.
/// It has no show animation of its own, so it is at once fully visible whether or not
/// skipToVisibleState asks for it.
/// </summary>
public class MapLocationSideBar : MonoBehaviour
{
	/// <summary>
	/// The fight is in a random environment instead of the location's own.
	/// </summary>
	public bool _RandomLocation;

	public virtual void Initialise(MapLocation location, bool skipToVisibleState = false)
	{
		gameObject.SetActive(true);
	}
}
