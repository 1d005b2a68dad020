using UnityEngine;

/// <summary>
/// An opponent warrior's special: an enemy special setting at a strength.
/// </summary>
public class SpecialSettings : ScriptableObject
{
	public int _ManaCost;
	public EnemySpecialSetting _EnemySpecial;
	public float _SpecialLevel = 1f;

	public T GetMechanic<T>(WarriorType zType) where T : Mechanic
	{
		return _EnemySpecial == null ? null : _EnemySpecial.Mechanic as T;
	}

	public Mechanic GetMechanic(WarriorType zType)
	{
		return GetMechanic<Mechanic>(zType);
	}

	/// <summary>
	/// Sets the special's mechanic up for opponent zWarriorIndex, at the special's level times the
	/// warrior's special strength.
	/// </summary>
	public void PushSettingsToMechanic(WarriorType zType, int zWarriorIndex)
	{
		_EnemySpecial.LoadMechanic();
		_EnemySpecial.SetupMechanicWithSettings(_SpecialLevel * RuntimeWarriorStats.Instance.GetWarriors(zType)[zWarriorIndex].SpecialMultiplier);
	}

	/// <summary>
	/// Shows the special's icon for warrior zWarriorIndex of the side.
	/// </summary>
	public void SetUpTexture(UITexture zTexture, WarriorType zType, int zWarriorIndex)
	{
		_EnemySpecial.SetUpTexture(zTexture);
	}

	public string NameDuringBattle(WarriorType zType)
	{
		return _EnemySpecial._Name.Translate();
	}
}

/// <summary>
/// An opponent warrior with no special.
/// </summary>
public class NoSpecialSettings : SpecialSettings
{
}
