using System;
using UnityEngine;

/// <summary>
/// How a warrior looks: its name and its outfits, one for each outfit upgrade.
/// </summary>
public class WarriorVisuals : ScriptableObject
{
	public string _Name;
	public WarriorOutfit[] _Outfits = new WarriorOutfit[0];

	/// <summary>
	/// Past the last outfit the last one is worn; null when there are none.
	/// </summary>
	public WarriorOutfit Outfit(int zIndex)
	{
		return _Outfits.Length == 0 ? null : _Outfits[Mathf.Clamp(zIndex, 0, _Outfits.Length - 1)];
	}
}

[Serializable]
public class WarriorOutfit
{
	/// <summary>
	/// The Resources path of the outfit's HUD picture.
	/// </summary>
	public string HUDTexturePath;
}
