using UnityEngine;

/// <summary>
/// The screen of the player's warrior collection: each time it is shown its display items show
/// what it tells them.
/// </summary>
public class WarriorCollectionScreen : MonoBehaviour
{
	/// <summary>
	/// How many of the army's kinds of warrior the player owns, out of all of them: "owned/all".
	/// </summary>
	public string CollectionSizeString
	{
		get
		{
			int owned = ArmyReference.Army._AllCollectibleWarriors.FindAll(WarriorCollectionSaveGame.Instance.IsCollected).Count;
			return owned + "/" + ArmyReference.Army._AllCollectibleWarriors.Count;
		}
	}

	void OnEnable()
	{
		foreach (WarriorBookDisplayItem item in GetComponentsInChildren<WarriorBookDisplayItem>(true))
		{
			item.Initialise(this);
		}
	}
}
