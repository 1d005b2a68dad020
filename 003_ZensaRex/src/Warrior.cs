using UnityEngine;

/// <summary>
/// A warrior on the battlefield: which side it stands for.
/// </summary>
public class Warrior : MonoBehaviour
{
	/// <summary>
	/// First is the player's side, Second the other.
	/// </summary>
	public enum WarriorType
	{
		First,
		Second
	}

	public WarriorType _WhoAmI;
}
