using UnityEngine;

/// <summary>
/// A warrior's element. NEUTRAL has none.
/// </summary>
public class WarriorClan
{
	public enum eClan
	{
		NEUTRAL,
		FIRE,
		EARTH,
		ICE,
		WIND
	}

	/// <summary>
	/// One of the elements, never NEUTRAL, each as likely.
	/// </summary>
	public static eClan RandomElement()
	{
		return (eClan)Random.Range((int)eClan.FIRE, (int)eClan.WIND + 1);
	}
}
