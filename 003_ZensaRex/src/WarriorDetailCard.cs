using UnityEngine;

/// <summary>
/// The large card of one owned warrior, shown over the warrior book.
/// </summary>
public class WarriorDetailCard : SceneSingleton<WarriorDetailCard>
{
	public UILabel _Name;

	public CollectibleWarrior Warrior { get; private set; }

	public void ShowNormal(CollectibleWarrior zWarrior)
	{
		Warrior = zWarrior;
		_Name.text = zWarrior.Stats._Visuals._Name;
		gameObject.SetActive(true);
	}
}
