public enum WarriorStat
{
	ATTACK,
	HEALTH,
	ELEMENTAL_ATTACK
}

public static class WarriorStatExtensions
{
	/// <summary>
	/// The stat's name as the player reads it: ELEMENTAL_ATTACK is "Elemental Attack".
	/// </summary>
	public static string ToDisplayString(this WarriorStat zStat)
	{
		return System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(zStat.ToString().Replace('_', ' ').ToLowerInvariant());
	}
}
