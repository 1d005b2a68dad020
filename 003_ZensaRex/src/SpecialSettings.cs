using UnityEngine;

/// <summary>
/// An opponent warrior's special.
/// </summary>
public class SpecialSettings : ScriptableObject
{
	public int _ManaCost;
}

/// <summary>
/// An opponent warrior with no special.
/// </summary>
public class NoSpecialSettings : SpecialSettings
{
}
