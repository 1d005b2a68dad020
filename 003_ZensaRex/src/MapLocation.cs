using UnityEngine;

/// <summary>
/// A place on the world map.
/// </summary>
public class MapLocation : MonoBehaviour
{
	public enum LocationType
	{
		Story,
		Boss,
		Gate,
		Gacha,
		Gifting,
		Events,
		Tower,
		PVP,
		WeekdayFight
	}
}
