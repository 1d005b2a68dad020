using UnityEngine;

/// <summary>
/// The experience each level needs, from level 1 up.
/// </summary>
public class WarriorTrainingProgressionData : SingletonAsset<WarriorTrainingProgressionData>
{
	public int[] _XPRequired = new int[0];

	/// <summary>
	/// Past the last listed level the last amount holds.
	/// </summary>
	public int XPRequired(int zLevel)
	{
		return _XPRequired.Length == 0 ? 0 : _XPRequired[Mathf.Clamp(zLevel - 1, 0, _XPRequired.Length - 1)];
	}
}
